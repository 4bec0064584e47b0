// Stands in for Ninject (bindings, fluent syntax, activation context, missing-binding resolvers, components).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Activation;
using Ninject.Planning.Bindings;
using Ninject.Planning.Bindings.Resolvers;

namespace Ninject.Activation
{
    public interface IContext
    {
        IKernel Kernel { get; }
        IRequest Request { get; }
    }

    public interface IRequest
    {
        Type Service { get; }
        /// <summary>The constructor parameter being injected; null for a direct kernel request.</summary>
        ITarget Target { get; }
    }

    public interface ITarget
    {
        /// <summary>The constructor; its ReflectedType is the type being built.</summary>
        MemberInfo Member { get; }
    }

    internal sealed class Request : IRequest
    {
        public Request(Type service, string name, Request parent, ITarget target) { Service = service; Name = name; ParentRequest = parent; Target = target; }
        public Type Service { get; }
        /// <summary>Name required by a [Named] target; null matches every binding.</summary>
        public string Name { get; }
        public Request ParentRequest { get; }
        public ITarget Target { get; }
        internal BindingConfig Config;
    }

    internal sealed class Target : ITarget
    {
        public Target(MemberInfo member) { Member = member; }
        public MemberInfo Member { get; }
    }

    internal sealed class Context : IContext
    {
        public Context(IKernel kernel, IRequest request) { Kernel = kernel; Request = request; }
        public IKernel Kernel { get; }
        public IRequest Request { get; }
    }
}

namespace Ninject.Planning.Bindings
{
    /// <summary>One service mapped to a configuration; the services of one Bind call share it (and its singleton).</summary>
    public sealed class Binding
    {
        internal Binding(Type service) : this(service, new BindingConfig { Implementation = service }) { }
        internal Binding(Type service, BindingConfig config) { Service = service; Config = config; }
        public Type Service { get; }
        internal BindingConfig Config { get; }
    }

    internal sealed class BindingConfig
    {
        public Type Implementation;
        public Func<IContext, object> Method;
        public string Name;
        public Func<IRequest, bool> Condition;
        public bool Singleton, HasInstance;
        public object Instance;
        public readonly List<Action<IContext, object>> Activations = new List<Action<IContext, object>>();
    }
}

namespace Ninject.Planning.Bindings.Resolvers
{
    /// <summary>Supplies bindings for a request no registered binding satisfies.</summary>
    public interface IMissingBindingResolver
    {
        IEnumerable<Binding> Resolve(IRequest request);
    }

    /// <summary>Binds an unbound concrete class to itself (transient).</summary>
    public class SelfBindingResolver : IMissingBindingResolver
    {
        public IEnumerable<Binding> Resolve(IRequest request)
        {
            var t = request.Service;
            if (t.IsClass && !t.IsAbstract && t != typeof(string) && !t.ContainsGenericParameters && !typeof(Delegate).IsAssignableFrom(t))
                yield return new Binding(t);
        }
    }
}

namespace Ninject.Components
{
    public sealed class ComponentContainer
    {
        readonly List<IMissingBindingResolver> _resolvers = new List<IMissingBindingResolver>();
        internal IMissingBindingResolver[] Resolvers { get { lock (_resolvers) return _resolvers.ToArray(); } }
        internal void Add(IMissingBindingResolver resolver) { lock (_resolvers) _resolvers.Add(resolver); }
        /// <summary>Removes the TImplementation components registered as T.</summary>
        public void Remove<T, TImplementation>() where T : class where TImplementation : T
        {
            // The stub holds only missing-binding resolvers, so this removes from those alone;
            // Ninject's container holds every kernel component.
            lock (_resolvers) _resolvers.RemoveAll(r => r is TImplementation);
        }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T;
        IBindingWhenInNamedWithOrOnSyntax<T> ToSelf();
        IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method);
    }

    public interface IBindingToSyntax<T1, T2, T3, T4>
    {
        IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T1, T2, T3, T4;
    }

    public interface IBindingWhenInNamedWithOrOnSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<T> When(Func<IRequest, bool> condition);
        IBindingWhenInNamedWithOrOnSyntax<T> Named(string name);
        IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope();
        IBindingWhenInNamedWithOrOnSyntax<T> InTransientScope();
        IBindingWhenInNamedWithOrOnSyntax<T> OnActivation(Action<T> action);
        IBindingWhenInNamedWithOrOnSyntax<T> OnActivation(Action<IContext, T> action);
    }

    internal static class BindingBuilder
    {
        /// <summary>Adds one binding per service, all sharing one configuration, at once (as Ninject does).</summary>
        public static BindingBuilder<T> Create<T>(Action<Binding> add, params Type[] services)
        {
            var config = new BindingConfig();
            foreach (var service in services) add(new Binding(service, config));
            return new BindingBuilder<T>(config);
        }
    }

    internal sealed class BindingBuilder<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
    {
        readonly BindingConfig _c;
        public BindingBuilder(BindingConfig config) { _c = config; }
        internal BindingConfig Config => _c;

        public IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T => To<TImplementation>(_c);
        internal static IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>(BindingConfig c)
        {
            c.Implementation = typeof(TImplementation);
            return new BindingBuilder<TImplementation>(c);
        }
        public IBindingWhenInNamedWithOrOnSyntax<T> ToSelf() { _c.Implementation = typeof(T); return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> ToMethod(Func<IContext, T> method) { _c.Method = ctx => method(ctx); return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> When(Func<IRequest, bool> condition) { _c.Condition = condition; return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> Named(string name) { _c.Name = name; return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> InSingletonScope() { _c.Singleton = true; return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> InTransientScope() { _c.Singleton = false; return this; }
        public IBindingWhenInNamedWithOrOnSyntax<T> OnActivation(Action<T> action) => OnActivation((ctx, o) => action(o));
        public IBindingWhenInNamedWithOrOnSyntax<T> OnActivation(Action<IContext, T> action) { _c.Activations.Add((ctx, o) => action(ctx, (T)o)); return this; }
    }

    internal sealed class BindingBuilder<T1, T2, T3, T4> : IBindingToSyntax<T1, T2, T3, T4>
    {
        readonly BindingConfig _c;
        public BindingBuilder(BindingConfig config) { _c = config; }
        public IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T1, T2, T3, T4 =>
            BindingBuilder<TImplementation>.To<TImplementation>(_c);
    }
}

namespace Ninject.Infrastructure.Language
{
    public static class ExtensionsForIEnumerable
    {
        /// <summary>Hides the concrete collection behind a plain sequence.</summary>
        public static IEnumerable<T> ToEnumerable<T>(this IEnumerable<T> series) => series.Select(x => x);
    }
}
