// Stand-in for MvvmCross's IoC: a container with singletons, lazy singletons, types and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross
{
    public static class Mvx
    {
        // The setup puts a new container here on each app start.
        public static IMvxIoCProvider IoCProvider { get; set; } = new MvxIoCProvider();
    }

    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool CanResolve(Type type);
        void RegisterSingleton<TInterface>(TInterface instance);
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TType : class, TInterface;
        object IoCConstruct(Type type);
        T IoCConstruct<T>();
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        readonly Dictionary<Type, Func<object>> _registrations = new Dictionary<Type, Func<object>>();
        readonly object _lock = new object();

        public void RegisterSingleton<TInterface>(TInterface instance)
        {
            Register(typeof(TInterface), () => instance);
        }

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TType : class, TInterface
        {
            var lazy = new Lazy<object>(() => IoCConstruct(typeof(TType)));
            Register(typeof(TInterface), () => lazy.Value);
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (_lock)
            {
                if (!_registrations.TryGetValue(type, out factory))
                {
                    // MvvmCross throws MvxIoCResolveException for an unregistered type; this stub
                    // throws InvalidOperationException, so a catch for the MvvmCross type would
                    // miss it.
                    throw new InvalidOperationException("IoC: nothing is registered for " + type.FullName);
                }
            }
            return factory();
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _registrations.ContainsKey(type);
            }
        }

        public T IoCConstruct<T>()
        {
            return (T)IoCConstruct(typeof(T));
        }

        // Uses the public constructor with the most parameters that the container can all resolve.
        public object IoCConstruct(Type type)
        {
            // MvvmCross takes only the constructor with the most parameters and throws if any of
            // them cannot be resolved; this stub falls back to smaller constructors in turn.
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType)))
                {
                    return constructor.Invoke(parameters.Select(p => Resolve(p.ParameterType)).ToArray());
                }
            }
            var wanted = type.GetConstructors().SelectMany(c => c.GetParameters())
                .Where(p => !CanResolve(p.ParameterType)).Select(p => p.ParameterType.FullName).Distinct();
            throw new InvalidOperationException("IoC: cannot construct " + type.FullName + ", missing: " + string.Join(", ", wanted));
        }

        void Register(Type type, Func<object> factory)
        {
            lock (_lock)
            {
                _registrations[type] = factory;
            }
        }
    }
}
