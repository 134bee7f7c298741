/*
 * Builds its children from ItemsSource and ItemTemplate and refreshes them through three triggers:
 * a new source, a new template, or a change event from an observable source. Each path ends in
 * Populate, which discards all children and recreates them.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Controllers
{
    /// <summary>
    /// Stacks one view per item of ItemsSource, built from ItemTemplate (a ViewCell root gives its
    /// View) with the item as its binding context; rebuilt whenever the source or its items change.
    /// </summary>
    public class RepeaterView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null, BindingMode.OneWay, propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// Changing the template also rebuilds every child.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((RepeaterView)bindable).Populate();
        });

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// Moves the change subscription from the old source to the new one, so a replaced
        /// collection no longer rebuilds this view. A source without INotifyCollectionChanged, such
        /// as a List, refreshes only when reassigned.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeater = (RepeaterView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= repeater.OnItemsChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += repeater.OnItemsChanged;
            repeater.Populate();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Populate();
        }

        /// <summary>
        /// Rebuilds from scratch on every call: adding one item recreates every view. A null source
        /// or template leaves the stack empty.
        /// </summary>
        private void Populate()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            foreach (var item in ItemsSource)
            {
                // Each item gets its own fresh instance from the template.
                var content = ItemTemplate.CreateContent();
                // A ViewCell root is unwrapped to its View, and any other content that is not a
                // View is skipped.
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null)
                    continue;
                // Setting BindingContext makes the template's bindings resolve against this item.
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
