using Xamarin.Forms;
using PelvoLin.UI.Pages.Controllers;

namespace PelvoLin.UI.Pages.AbleCard
{
    public partial class AbleCardDetailsPage
        : global::MvvmCross.Forms.Views.MvxContentPage<global::PelvoLin.Core.ViewModels.AbleCardDetailsViewModel>
    {        
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
	private global::Xamarin.Forms.Label Icon;
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
	private global::Xamarin.Forms.Label LabelText;
	void __InitComponentRuntime() {
		global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AbleCardDetailsPage));
		Icon = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Icon");
		LabelText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LabelText");
	}

	private static object FindStaticResource(object[] parentValues, string key)
	{
		if (parentValues != null)
		{
			foreach (var parent in parentValues)
			{
				if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
					return value;
			}
		}
		object applicationValue = null;
		Application.Current?.Resources?.TryGetValue(key, out applicationValue);
		return applicationValue;
	}

		private sealed class CardItemTemplate {
			internal object[] parentValues;
			internal AbleCardDetailsPage root;
			public CardItemTemplate() {
			}
			internal object LoadDataTemplate() {
				var item = new AbleCardDetailsItemController();
				item.SetBinding(AbleCardDetailsItemController.NameProperty, new Binding("Name"));
				item.SetBinding(AbleCardDetailsItemController.OfferTypeImageProperty, new Binding("OfferTypeImage"));
				item.SetBinding(AbleCardDetailsItemController.StoreImageProperty, new Binding("Image"));
				var tapGestureRecognizer = new TapGestureRecognizer();
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("Command"));
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				item.GestureRecognizers.Add(tapGestureRecognizer);
				return item;
			}
		}
		private sealed class FilterItemTemplate {
			internal object[] parentValues;
			internal AbleCardDetailsPage root;
			public FilterItemTemplate() {
			}
			internal object LoadDataTemplate() {
				var filterView = new FilterSelectableView();
				filterView.SetBinding(FilterSelectableView.CommandProperty, new Binding("Command"));
				filterView.SetBinding(FilterSelectableView.CommandParameterProperty, new Binding("."));
				filterView.SetBinding(FilterSelectableView.IsSelectedProperty, new Binding("IsSelected", BindingMode.TwoWay));
				filterView.SetBinding(FilterSelectableView.SourceProperty, new Binding("Image"));
				filterView.Style = (Style)FindStaticResource(parentValues, "SkeletonStyle");
				filterView.SetBinding(FilterSelectableView.TextProperty, new Binding("Name"));
				return filterView;
			}
		}
		private sealed class ExpandedFilterItemTemplate {
			internal object[] parentValues;
			internal AbleCardDetailsPage root;
			public ExpandedFilterItemTemplate() {
			}
			internal object LoadDataTemplate() {
				var filterView = new FilterSelectableView();
				filterView.SetBinding(FilterSelectableView.CommandProperty, new Binding("Command"));
				filterView.SetBinding(FilterSelectableView.CommandParameterProperty, new Binding("."));
				filterView.SetValue(FilterSelectableView.FullExpandHorizontalyProperty, true);
				filterView.SetBinding(FilterSelectableView.IsSelectedProperty, new Binding("IsSelected", BindingMode.TwoWay));
				filterView.SetBinding(FilterSelectableView.SourceProperty, new Binding("Image"));
				filterView.Style = (Style)FindStaticResource(parentValues, "SkeletonStyle");
				filterView.SetBinding(FilterSelectableView.TextProperty, new Binding("Name"));
				return filterView;
			}
		}
    }
}
