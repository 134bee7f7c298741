// Stand-in for MvvmCross commands: ICommands that run an action, with or without a parameter.
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
    }

    public interface IMvxCommand<T> : IMvxCommand
    {
        void Execute(T parameter);
    }

    public class MvxCommand : IMvxCommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// CanExecuteChanged is never raised: this stub has no RaiseCanExecuteChanged, unlike
        /// MvvmCross, whose commands raise it on request, so bound controls keep their first
        /// enabled state.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }

        public void Execute()
        {
            Execute(null);
        }
    }

    public class MvxCommand<T> : IMvxCommand<T>
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter is T value ? value : default);
        }

        public void Execute(object parameter)
        {
            Execute(parameter is T value ? value : default);
        }

        public void Execute(T parameter)
        {
            if (_canExecute == null || _canExecute(parameter))
            {
                _execute(parameter);
            }
        }

        public void Execute()
        {
            Execute(default(T));
        }
    }
}
