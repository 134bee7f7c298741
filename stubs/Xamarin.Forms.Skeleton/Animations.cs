// Stand-in for Xamarin.Forms.Skeleton: the placeholder animation settings and the XAML markup that makes them.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.Skeleton
{
    public enum AnimationTypes
    {
        Beat,
        Fade,
        Scale
    }

    public class BaseAnimation
    {
        public BaseAnimation(AnimationTypes type, int interval, double? parameter)
        {
            Type = type;
            Interval = interval;
            Parameter = parameter;
        }

        public AnimationTypes Type { get; }

        // Milliseconds for one cycle.
        public int Interval { get; }

        public double? Parameter { get; }
    }

    public class DefaultAnimationExtension : IMarkupExtension<BaseAnimation>
    {
        public AnimationTypes Source { get; set; }

        public int Interval { get; set; }

        public double? Parameter { get; set; }

        public BaseAnimation ProvideValue(IServiceProvider serviceProvider)
        {
            return new BaseAnimation(Source, Interval, Parameter);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
