/*
 * Builds the About Us content. The constructor reads the stored app content, picks the English
 * text or the other-language text by the current culture, and wraps it in a bare HTML page for a
 * web view. If no content is stored, the body is empty.
 */
using PelvoLin.Core.ViewModels.Shared;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class AboutUsViewModel : BaseViewModel
    {
        private HtmlWebViewSource _source = new HtmlWebViewSource();

        public HtmlWebViewSource Source
        {
            get => _source;
            set
            {
                if (Equals(_source, value))
                {
                    return;
                }

                _source = value;
                RaisePropertyChanged(() => Source);
            }
        }

        public AboutUsViewModel()
        {
            PelvoLin.Core.Data.Models.AppContent res=Preference.GetAppContent();
            var text = IsEnglishCulture ? res?.AboutUsEn : res?.AboutUsEl;

            Source.Html = $"<html><body>{text}</body></html>";
        }
    }
}
