// Stand-in for the Ninject package, which is not served here: a kernel that keeps bindings
// and builds classes through their constructors, resolving each parameter in turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingBuilder<T> Bind<T>();
        object TryGet(Type service);
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public BindingBuilder<T> Bind<T>()
        {
            // A second Bind of one type replaces the first here. Ninject keeps both and finds the
            // request ambiguous.
            return new BindingBuilder<T>(create => bindings[typeof(T)] = () => create(this));
        }

        // The bound service, else a new instance of a concrete class, else null.
        public object TryGet(Type service)
        {
            Func<object> create;
            if (bindings.TryGetValue(service, out create))
                return create();
            if (!service.IsClass || service.IsAbstract)
                return null;
            var constructor = service.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => TryGet(p.ParameterType)
                ?? throw new InvalidOperationException("Nothing is bound to " + p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }

    public class BindingBuilder<T>
    {
        readonly Action<Func<IKernel, object>> bind;

        internal BindingBuilder(Action<Func<IKernel, object>> bind)
        {
            this.bind = bind;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            bind(kernel => kernel.TryGet(typeof(TImplementation)));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            bind(kernel => method(kernel));
        }
    }
}
