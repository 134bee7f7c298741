// Stand-in for MvvmCross.Forms' page presenter: finds XxxPage for XxxViewModel and shows it as the application's root
// or on its navigation stack, as the page's presentation attribute says; closes pages and ends their view models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
    public class MvxFormsPagePresenter : IMvxViewPresenter
    {
        readonly Assembly _pagesAssembly;

        public MvxFormsPagePresenter(Assembly pagesAssembly)
        {
            _pagesAssembly = pagesAssembly;
        }

        // The page whose base is MvxContentPage<viewModelType>, else the page named like the view model with "Page" for "ViewModel".
        public Type FindPageType(Type viewModelType)
        {
            var pages = _pagesAssembly.GetTypes().Where(t => typeof(Page).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            var name = viewModelType.Name.EndsWith("ViewModel")
                ? viewModelType.Name.Substring(0, viewModelType.Name.Length - "ViewModel".Length) + "Page"
                : viewModelType.Name + "Page";
            return pages.FirstOrDefault(t => typeof(MvxContentPage<>).MakeGenericType(viewModelType).IsAssignableFrom(t))
                ?? pages.FirstOrDefault(t => t.Name == name)
                ?? throw new InvalidOperationException("No page found for " + viewModelType.FullName + " in " + _pagesAssembly.GetName().Name);
        }

        public Task Show(IMvxViewModel viewModel, IMvxBundle bundle)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                var pageType = FindPageType(viewModel.GetType());
                var page = (Page)Activator.CreateInstance(pageType);
                page.BindingContext = viewModel;
                viewModel.ViewCreated();
                // Only MvxContentPagePresentationAttribute is read here. MvvmCross.Forms also has
                // modal, tabbed and master-detail presentation attributes, which this stub does
                // not know, so such pages would be shown like plain content pages.
                var attribute = pageType.GetCustomAttribute<MvxContentPagePresentationAttribute>();
                if (attribute?.Title != null)
                {
                    page.Title = attribute.Title;
                }
                var app = Application.Current;
                var navigation = app.MainPage as NavigationPage;
                var replaceRoot = bundle != null && bundle.Data.TryGetValue("NavigationMode", out var mode) && mode == "ReplaceRootOut";
                Console.WriteLine("[Navigation] " + pageType.Name);
                if (navigation == null || replaceRoot)
                {
                    var old = app.MainPage;
                    app.MainPage = attribute?.WrapInNavigationPage == false ? page : NewNavigationPage(page);
                    Destroy(old);
                    return;
                }
                await navigation.PushAsync(page, attribute?.Animated ?? true);
                if (attribute?.NoHistory == true)
                {
                    foreach (var below in navigation.Navigation.NavigationStack.Where(p => p != page).ToList())
                    {
                        navigation.Navigation.RemovePage(below);
                        Destroy(below);
                    }
                }
            });
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                var navigation = Application.Current.MainPage as NavigationPage;
                var stack = navigation?.Navigation.NavigationStack ?? new List<Page>();
                var page = stack.FirstOrDefault(p => p.BindingContext == viewModel);
                if (page == null || stack.Count < 2)
                {
                    return false;
                }
                Console.WriteLine("[Navigation] back from " + page.GetType().Name);
                if (page == navigation.CurrentPage)
                {
                    // The Popped handler ends the view model.
                    await navigation.PopAsync();
                }
                else
                {
                    navigation.Navigation.RemovePage(page);
                    Destroy(page);
                }
                return true;
            });
        }

        // Pages popped by the user (back) end their view models too.
        NavigationPage NewNavigationPage(Page page)
        {
            var navigation = new NavigationPage(page);
            navigation.Popped += (sender, e) => Destroy(e.Page);
            return navigation;
        }

        static void Destroy(Page page)
        {
            if (page is NavigationPage navigation)
            {
                foreach (var child in navigation.Navigation.NavigationStack.ToList())
                {
                    Destroy(child);
                }
                return;
            }
            (page?.BindingContext as IMvxViewModel)?.ViewDestroy(true);
        }
    }
}
