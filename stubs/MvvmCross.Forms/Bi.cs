// Stand-in for MvvmCross.Forms inline bindings: Bi.nd="IsVisible !Path" binds the element's IsVisible to Path on its
// BindingContext (negated with '!').
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace MvvmCross.Forms.Bindings
{
    public static class Bi
    {
        public static readonly BindableProperty ndProperty =
            BindableProperty.CreateAttached("nd", typeof(string), typeof(Bi), null, propertyChanged: OnNdChanged);

        public static string Getnd(BindableObject bindable)
        {
            return (string)bindable.GetValue(ndProperty);
        }

        public static void Setnd(BindableObject bindable, string value)
        {
            bindable.SetValue(ndProperty, value);
        }

        // "Target Path" or "Target !Path": the target is found as the element type's static <Target>Property field.
        static void OnNdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only the two-word form, with an optional '!' on the path, is read here. MvvmCross'
            // own Bi.nd syntax also takes converters, modes and several bindings separated by
            // semicolons, which this stub rejects.
            var parts = ((string)newValue ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                throw new ArgumentException("Bi.nd expects \"Target Path\", got \"" + newValue + "\"");
            }
            var field = bindable.GetType().GetField(parts[0] + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (!(field?.GetValue(null) is BindableProperty target))
            {
                throw new ArgumentException("Bi.nd: " + bindable.GetType().Name + " has no bindable property " + parts[0]);
            }
            var negate = parts[1].StartsWith("!");
            var path = negate ? parts[1].Substring(1) : parts[1];
            bindable.SetBinding(target, new Xamarin.Forms.Binding(path, BindingMode.OneWay, negate ? new NotConverter() : null));
        }

        class NotConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return !(value is bool b && b);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return !(value is bool b && b);
            }
        }
    }
}
