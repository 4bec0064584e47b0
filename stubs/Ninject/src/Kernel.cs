// Stands in for Ninject (the kernel, settings, [Named], resolution extensions and CommonServiceLocator's Ninject adapter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using Ninject.Activation;
using Ninject.Components;
using Ninject.Modules;
using Ninject.Planning.Bindings;
using Ninject.Planning.Bindings.Resolvers;
using Ninject.Syntax;

namespace Ninject
{
    public class NinjectSettings
    {
        /// <summary>Kept for callers; the stand-in never scans the disk for extensions.</summary>
        public bool LoadExtensions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class NamedAttribute : Attribute
    {
        public NamedAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message) { }
    }

    public interface IKernel
    {
        ComponentContainer Components { get; }
        IBindingToSyntax<T> Bind<T>();
        void Unbind<T>();
        void AddBinding(Binding binding);
        void RemoveBinding(Binding binding);
        void Load<T>() where T : INinjectModule, new();
        void Load(params INinjectModule[] modules);
        void Unload(string name);
        IEnumerable<INinjectModule> GetModules();
        object Resolve(Type service);
        IEnumerable<object> ResolveAll(Type service);
    }

    public class StandardKernel : IKernel
    {
        /// <summary>
        /// Only IEnumerable&lt;T&gt; and IList&lt;T&gt; are filled from all bindings here. An
        /// array, List&lt;T&gt; or ICollection&lt;T&gt; is looked up as a single service instead,
        /// unlike Ninject, which fills those too.
        /// </summary>
        static readonly Type[] ListTypes = { typeof(IEnumerable<>), typeof(IList<>) };
        readonly object _sync = new object();
        readonly List<Binding> _bindings = new List<Binding>();
        readonly Dictionary<string, INinjectModule> _modules = new Dictionary<string, INinjectModule>();

        /// <summary>
        /// The settings argument is never read here, unlike Ninject's kernel, which keeps the
        /// settings it is given and acts on them.
        /// </summary>
        public StandardKernel(NinjectSettings settings, params INinjectModule[] modules)
        {
            Components.Add(new SelfBindingResolver());
            Load(modules);
        }

        public ComponentContainer Components { get; } = new ComponentContainer();

        public IBindingToSyntax<T> Bind<T>() => BindingBuilder.Create<T>(AddBinding, typeof(T));
        public void Unbind<T>() { lock (_sync) _bindings.RemoveAll(b => b.Service == typeof(T)); }
        public void AddBinding(Binding binding) { lock (_sync) _bindings.Add(binding); }
        public void RemoveBinding(Binding binding) { lock (_sync) _bindings.Remove(binding); }

        public void Load<T>() where T : INinjectModule, new() => Load(new T());

        public void Load(params INinjectModule[] modules)
        {
            foreach (var module in modules)
            {
                lock (_sync)
                    if (_modules.ContainsKey(module.Name)) throw new NotSupportedException($"A module named {module.Name} is already loaded.");
                module.OnLoad(this);
                lock (_sync) _modules.Add(module.Name, module);
            }
        }

        public void Unload(string name)
        {
            INinjectModule module;
            lock (_sync)
                if (!_modules.TryGetValue(name, out module)) throw new NotSupportedException($"No module named {name} is loaded.");
            module.OnUnload(this);
            lock (_sync) _modules.Remove(name);
        }

        public IEnumerable<INinjectModule> GetModules() { lock (_sync) return _modules.Values.ToArray(); }

        public object Resolve(Type service) => Resolve(new Request(service, null, null, null));
        public IEnumerable<object> ResolveAll(Type service) => ResolveAll(new Request(service, null, null, null)).ToList();

        object Resolve(Request request)
        {
            var element = ElementType(request.Service);
            if (element != null)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in ResolveAll(new Request(element, request.Name, request.ParentRequest, request.Target))) list.Add(item);
                return list;
            }
            var candidates = Candidates(request);
            if (candidates.Count != 1)
                throw Fail(request, candidates.Count == 0 ? "no matching binding is available" : "more than one matching binding is available");
            return Activate(candidates[0], request);
        }

        IEnumerable<object> ResolveAll(Request request) =>
            Candidates(request).Select(b => Activate(b, new Request(request.Service, request.Name, request.ParentRequest, request.Target)));

        List<Binding> Candidates(Request request)
        {
            List<Binding> bindings;
            lock (_sync) bindings = _bindings.Where(b => b.Service == request.Service).ToList();
            var found = bindings.Where(b => Satisfies(b, request)).ToList();
            return found.Count > 0 ? found : Components.Resolvers.SelectMany(r => r.Resolve(request)).Where(b => Satisfies(b, request)).ToList();
        }

        static bool Satisfies(Binding b, Request request) =>
            (request.Name == null || b.Config.Name == request.Name) && (b.Config.Condition == null || b.Config.Condition(request));

        bool CanResolve(Request request) => ElementType(request.Service) != null || Candidates(request).Count > 0;

        static Type ElementType(Type t) => t.IsGenericType && ListTypes.Contains(t.GetGenericTypeDefinition()) ? t.GetGenericArguments()[0] : null;

        object Activate(Binding binding, Request request)
        {
            var config = binding.Config;
            for (var p = request.ParentRequest; p != null; p = p.ParentRequest)
                if (p.Config == config || (config.Implementation != null && p.Config?.Implementation == config.Implementation))
                    throw Fail(request, "cyclical dependency");
            request.Config = config;
            var context = new Context(this, request);
            if (!config.Singleton) return Create(context);
            lock (config)
            {
                if (!config.HasInstance)
                {
                    config.Instance = Create(context);
                    config.HasInstance = true;
                }
                return config.Instance;
            }
        }

        object Create(Context context)
        {
            var request = (Request)context.Request;
            var config = request.Config;
            var instance = config.Method != null ? config.Method(context) : Construct(config.Implementation, request);
            foreach (var action in config.Activations) action(context, instance);
            return instance;
        }

        object Construct(Type type, Request request)
        {
            Request Arg(ConstructorInfo c, ParameterInfo p) =>
                new Request(p.ParameterType, p.GetCustomAttribute<NamedAttribute>()?.Name, request, new Target(c));
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(Arg(c, p))));
            if (ctor == null) throw Fail(request, $"{type} has no public constructor whose parameters can all be resolved");
            var args = ctor.GetParameters().Select(p =>
            {
                var arg = Arg(ctor, p);
                return p.HasDefaultValue && !CanResolve(arg) ? p.DefaultValue : Resolve(arg);
            }).ToArray();
            return ctor.Invoke(args);
        }

        static ActivationException Fail(Request request, string reason)
        {
            var path = new List<string>();
            for (var r = request; r != null; r = r.ParentRequest) path.Add(r.Service.ToString());
            return new ActivationException($"Error activating {request.Service}: {reason}. Activation path: {string.Join(" <- ", path)}");
        }
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IKernel kernel) => (T)kernel.Resolve(typeof(T));
    }

    /// <summary>Stands in for CommonServiceLocator.NinjectAdapter: ServiceLocator over a kernel.</summary>
    public class NinjectServiceLocator : ServiceLocatorImplBase
    {
        readonly IKernel _kernel;
        public NinjectServiceLocator(IKernel kernel) { _kernel = kernel; }
        /// <summary>
        /// The key is ignored here, so a named binding is never picked. Ninject's adapter resolves
        /// a non-null key by binding name.
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key) => _kernel.Resolve(serviceType);
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => _kernel.ResolveAll(serviceType);
    }
}
