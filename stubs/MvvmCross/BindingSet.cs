// Stand-in for MvvmCross fluent bindings: Bind(target).For(t => t.Prop).To(vm => vm.Path) keeps a CLR property of a
// Xamarin.Forms element set from a path on its BindingContext, one way.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Forms;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : BindableObject
        {
            // The owner is ignored here, so each path resolves against its target's own
            // BindingContext; in MvvmCross the set binds against the owner's view model.
            return new MvxFluentBindingDescriptionSet<TOwner, TSource>();
        }
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource>
    {
        readonly List<Action> _bindings = new List<Action>();

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : BindableObject
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            _bindings.Add(description.Apply);
            return description;
        }

        public void Apply()
        {
            foreach (var apply in _bindings)
            {
                apply();
            }
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : BindableObject
    {
        static readonly Dictionary<PropertyInfo, BindableProperty> HelperProperties = new Dictionary<PropertyInfo, BindableProperty>();
        readonly TTarget _target;
        PropertyInfo _property;
        string _path;

        public MvxFluentBindingDescription(TTarget target)
        {
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For<TValue>(Expression<Func<TTarget, TValue>> property)
        {
            _property = typeof(TTarget).GetProperty(PathOf(property.Body));
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To<TValue>(Expression<Func<TSource, TValue>> sourcePath)
        {
            _path = PathOf(sourcePath.Body);
            return this;
        }

        // A hidden bindable property per target property: Xamarin.Forms follows the path, the change callback sets the CLR property.
        internal void Apply()
        {
            BindableProperty helper;
            lock (HelperProperties)
            {
                if (!HelperProperties.TryGetValue(_property, out helper))
                {
                    var property = _property;
                    helper = BindableProperty.CreateAttached("MvxBind" + property.Name, typeof(object), typeof(TTarget), null,
                        propertyChanged: (bindable, oldValue, newValue) => property.SetValue(bindable, newValue));
                    HelperProperties[_property] = helper;
                }
            }
            // This binding is always one way here, whereas MvvmCross by default takes the mode
            // from the target binding, so edits in a view such as an entry would flow back to the
            // view model there but not here.
            _target.SetBinding(helper, new Xamarin.Forms.Binding(_path, BindingMode.OneWay));
        }

        static string PathOf(Expression body)
        {
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            var path = "";
            while (body is MemberExpression member)
            {
                path = path.Length == 0 ? member.Member.Name : member.Member.Name + "." + path;
                body = member.Expression;
            }
            return path;
        }
    }
}
