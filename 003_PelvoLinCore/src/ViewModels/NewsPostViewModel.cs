/*
 * Shows a single news post. Prepare copies the featured image URI, rewrites the post HTML so
 * images scale to the page width, then loads that HTML into the web view source that the view
 * binds to.
 */
using System;
using System.Text.RegularExpressions;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels
{
    public class NewsPostViewModel : BaseViewModel<CommonWpPostItem>
    {
        private string _featuredImageUri;

        public string FeaturedImageUri
        {
            get => _featuredImageUri;
            set
            {
                if (string.Equals(_featuredImageUri, value, StringComparison.Ordinal))
                    return;

                _featuredImageUri = value;
                RaisePropertyChanged(() => FeaturedImageUri);
            }
        }

        /// <summary>
        /// Created up front so that Prepare can set its fields in place; the setter is not used
        /// there, so Prepare raises no PostHtmlSource change notification.
        /// </summary>
        private HtmlWebViewSource _postHtmlSource = new HtmlWebViewSource();

        /// <summary>
        /// The HTML source of the post.
        /// </summary>
        public HtmlWebViewSource PostHtmlSource
        {
            get => _postHtmlSource;
            set
            {
                if (Equals(_postHtmlSource, value))
                    return;

                _postHtmlSource = value;
                RaisePropertyChanged(() => PostHtmlSource);
            }
        }


        /// <summary>
        /// Prepares the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Prepare(CommonWpPostItem parameter)
        {
            FeaturedImageUri = parameter.FeaturedImageUri;

            // Removes every width="N" and height="N" attribute with 1 to 4 digits, on any element,
            // then gives every <img tag width="100%". For example, <img width="640" height="480"
            // src="a.jpg"> becomes <img width="100%"   src="a.jpg">. The result is written back
            // into the parameter, so the caller's post object changes too. A null HTMLContent
            // makes Regex.Replace throw.
            parameter.HTMLContent =
                Regex.Replace(parameter.HTMLContent, "width=\\\"([0-9]{1,4})\\\"", "");
            parameter.HTMLContent = Regex.Replace(parameter.HTMLContent, "height=\\\"([0-9]{1,4})\\\"", "");
            parameter.HTMLContent = parameter.HTMLContent.Replace("<img", "<img width=\"100%\"");

            PostHtmlSource.BaseUrl = null;
            PostHtmlSource.Html = parameter.HTMLContent;
        }
    }
}
