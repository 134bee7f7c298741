/*
 * Loads the news feed page by page and opens a selected post. GetPosts runs from Prepare and again
 * through GoLoadPosts. It fetches posts for the current culture at the current offset, advances
 * the offset by 10, loads each post's featured image in turn and appends the post to Posts.
 * CanLoadMore is cleared while a page loads and set again at the end. Any exception shows an alert
 * and closes the page. GoNavigateToPost passes the tapped post to NewsPostViewModel.
 */
using System;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using PelvoLin.Core.ViewModels.Teldadex;

namespace PelvoLin.Core.ViewModels
{
    public class NewsViewModel : BaseViewModel
    {
        private int _offset;
        private IMvxCommand _goNavigateToPost;
        private IMvxCommand _goLoadPosts;

        /// <summary>
        /// The posts
        /// </summary>
        private ObservableCollection<CommonWpPostItem> _posts =
            new ObservableCollection<CommonWpPostItem>();

        /// <summary>
        /// Starts at 0 and grows by 10 after each fetch (0, 10, 20, …), and is sent with the next
        /// posts request.
        /// </summary>
        private int offset
        {
            get => _offset;
            set
            {
                if (_offset == value)
                    return;

                _offset = value;
                RaisePropertyChanged(() => offset);
            }
        }
        /// <summary>
        /// Gets or sets the go navigate to post.
        /// </summary>
        /// <value>The go navigate to post.</value>
        public IMvxCommand GoNavigateToPost
        {
            get => _goNavigateToPost;
            set
            {
                if (Equals(_goNavigateToPost, value))
                    return;

                _goNavigateToPost = value;
                RaisePropertyChanged(() => GoNavigateToPost);
            }
        }

        private bool _canLoadMore;

        public bool CanLoadMore
        {
            get => _canLoadMore;
            set
            {
                if (_canLoadMore == value)
                    return;

                _canLoadMore = value;
                RaisePropertyChanged(() => CanLoadMore);
            }
        }

        public IMvxCommand GoLoadPosts
        {
            get => _goLoadPosts;
            set
            {
                if (Equals(_goLoadPosts, value))
                    return;

                _goLoadPosts = value;
                RaisePropertyChanged(() => GoLoadPosts);
            }
        }

        /// <summary>
        /// The posts.
        /// </summary>
        public ObservableCollection<CommonWpPostItem> Posts
        {
            get => _posts;
            set
            {
                if (Equals(Posts, value))
                    return;

                _posts = value;
                RaisePropertyChanged(() => Posts);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="NewsViewModel"/> class.
        /// </summary>
        public NewsViewModel()
        {
            GoNavigateToPost = new MvxCommand<CommonWpPostItem>(HandleNavigationToPost);
            GoLoadPosts = new MvxCommand(GetPosts);
        }


        public async void OnViewApeared()
        {

        }
        
        /// <summary>
        /// Handles the navigation to post.
        /// </summary>
        /// <param name="post">The post.</param>
        private async void HandleNavigationToPost(CommonWpPostItem post)
        {
            await Navigation.Navigate<NewsPostViewModel, CommonWpPostItem>(post);
        }

        /// <summary>
        /// Prepare.
        /// </summary>
        public override async void Prepare()
        {
            GetPosts();
        }

        public async void GetPosts()
        {
            try
            {
                // Cleared before the request and set only at the end, so CanLoadMore stays false
                // for the whole load and remains false if the load throws.
                CanLoadMore = false;
                var result = await TryDataProcessing(data => data.GetAllPosts(Culture.GetCurrentCulture(),offset));
                // Advanced by 10 whatever number of posts came back.
                offset += 10;
                // A null result or result list throws here and lands in the catch, which shows an
                // alert and closes the page.
                foreach (var item in result.Result)
                {
                    // Images are fetched one at a time, and each post is added only after its
                    // image call returns, so posts are appended in the order received; the image
                    // result is stored in ImageByteArray.
                    var media = await TryDataProcessing(data => data.GetFeatureImage(item.FeaturedImageUri), true, null, false);
                    item.ImageByteArray = media.Result;
                    Posts.Add(item);
                }
                // More can be loaded only when this page held more than one post: a page of 10
                // gives true, and a page of 1 or 0 gives false.
                CanLoadMore = result?.Result.Count > 1;
            }
            catch (Exception)
            {
                // Any failure, including one in an image call, ends the page: the alert is shown
                // first, then the page closes.
                await UserDialog.AlertAsync(Res.NewsLoadingErrorMessage);
                await Navigation.Close(this);
            }
        }
    }
}
