// Stand-in for Acr.UserDialogs: alerts and loading are printed; confirms and action sheets wait for the host's answer.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        void ShowLoading();
        void HideLoading();
    }

    // An open confirm or action sheet; the host answers it by button text.
    public class PendingDialog
    {
        private readonly Action<string> _complete;

        public PendingDialog(string title, string message, IReadOnlyList<string> buttons, Action<string> complete)
        {
            Title = title;
            Message = message;
            Buttons = buttons;
            _complete = complete;
        }

        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }

        public bool Answer(string buttonText)
        {
            foreach (var button in Buttons)
            {
                if (string.Equals(button, buttonText, StringComparison.OrdinalIgnoreCase))
                {
                    if (UserDialogs.Pending == this)
                    {
                        UserDialogs.Pending = null;
                    }
                    _complete(button);
                    return true;
                }
            }
            return false;
        }
    }

    public class UserDialogs : IUserDialogs
    {
        private bool _loading;

        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        // HOOK: the dialog waiting for an answer, null when none is open.
        public static PendingDialog Pending { get; set; }

        public void Alert(string message, string title = null, string okText = null)
        {
            // The okText argument is ignored here; in Acr.UserDialogs it labels the alert's
            // button.
            Console.WriteLine(string.IsNullOrEmpty(title) ? $"[Alert] {message}" : $"[Alert] {title}: {message}");
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText)
        {
            var tcs = new TaskCompletionSource<bool>();
            // This task ends only when something calls Pending.Answer with okText or cancelText;
            // in Acr.UserDialogs the user's tap on the native dialog ends it.
            Pending = new PendingDialog(title, message, new[] { okText, cancelText }, b => tcs.SetResult(b == okText));
            Console.WriteLine($"[Confirm] {title}: {message} [{okText}/{cancelText}]");
            return tcs.Task;
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var all = new List<string>(buttons ?? new string[0]);
            if (cancel != null)
            {
                all.Add(cancel);
            }
            if (destructive != null)
            {
                all.Add(destructive);
            }
            var tcs = new TaskCompletionSource<string>();
            Pending = new PendingDialog(title, null, all, b => tcs.SetResult(b));
            Console.WriteLine($"[ActionSheet] {title} [{string.Join("/", all)}]");
            return tcs.Task;
        }

        public void ShowLoading()
        {
            if (!_loading)
            {
                _loading = true;
                // Here this only writes a console line, where Acr.UserDialogs shows a loading
                // indicator over the screen.
                Console.WriteLine("[Loading]");
            }
        }

        public void HideLoading()
        {
            if (_loading)
            {
                _loading = false;
                Console.WriteLine("[Loading done]");
            }
        }
    }
}
