// Stand-in for Xamarin.Forms.Skeleton: attached values that mark a view as a loading placeholder (nothing is drawn).
namespace Xamarin.Forms.Skeleton
{
    public static class Skeleton
    {
        /// <summary>
        /// No property-changed callback is attached, so setting IsBusy only stores the value; the
        /// library reacts to the change by starting or stopping the placeholder look.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.CreateAttached("IsBusy", typeof(bool), typeof(Skeleton), false);

        public static readonly BindableProperty IsParentProperty =
            BindableProperty.CreateAttached("IsParent", typeof(bool), typeof(Skeleton), false);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(Skeleton), Color.Default);

        public static readonly BindableProperty AnimationProperty =
            BindableProperty.CreateAttached("Animation", typeof(BaseAnimation), typeof(Skeleton), default(BaseAnimation));

        public static bool GetIsBusy(BindableObject view)
        {
            return (bool)view.GetValue(IsBusyProperty);
        }

        public static void SetIsBusy(BindableObject view, bool value)
        {
            view.SetValue(IsBusyProperty, value);
        }

        public static bool GetIsParent(BindableObject view)
        {
            return (bool)view.GetValue(IsParentProperty);
        }

        public static void SetIsParent(BindableObject view, bool value)
        {
            view.SetValue(IsParentProperty, value);
        }

        public static Color GetBackgroundColor(BindableObject view)
        {
            return (Color)view.GetValue(BackgroundColorProperty);
        }

        public static void SetBackgroundColor(BindableObject view, Color value)
        {
            view.SetValue(BackgroundColorProperty, value);
        }

        public static BaseAnimation GetAnimation(BindableObject view)
        {
            return (BaseAnimation)view.GetValue(AnimationProperty);
        }

        public static void SetAnimation(BindableObject view, BaseAnimation value)
        {
            view.SetValue(AnimationProperty, value);
        }
    }
}
