// Stands in for Ninject (Ninject.Modules: modules loaded into and unloaded from a kernel).
using System.Collections.Generic;
using Ninject.Planning.Bindings;
using Ninject.Syntax;

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        string Name { get; }
        void OnLoad(IKernel kernel);
        void OnUnload(IKernel kernel);
    }

    /// <summary>Bindings made through the module's own Bind are removed when the module unloads; Kernel.Bind ones stay.</summary>
    public abstract class NinjectModule : INinjectModule
    {
        readonly List<Binding> _bindings = new List<Binding>();

        public IKernel Kernel { get; private set; }
        public virtual string Name => GetType().FullName;

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public void OnUnload(IKernel kernel)
        {
            Unload();
            lock (_bindings)
            {
                foreach (var binding in _bindings) kernel.RemoveBinding(binding);
                _bindings.Clear();
            }
            Kernel = null;
        }

        public abstract void Load();
        public virtual void Unload() { }

        public IBindingToSyntax<T> Bind<T>() => BindingBuilder.Create<T>(AddBinding, typeof(T));

        public IBindingToSyntax<T1, T2, T3, T4> Bind<T1, T2, T3, T4>() =>
            new BindingBuilder<T1, T2, T3, T4>(BindingBuilder.Create<T1>(AddBinding, typeof(T1), typeof(T2), typeof(T3), typeof(T4)).Config);

        public void Unbind<T>() => Kernel.Unbind<T>();

        void AddBinding(Binding binding)
        {
            lock (_bindings) _bindings.Add(binding);
            Kernel.AddBinding(binding);
        }
    }
}
