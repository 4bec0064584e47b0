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
        public bool LoadExtensions { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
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
        void Unbind(Type service);
        void AddBinding(Binding binding);
        void RemoveBinding(Binding binding);
        void Load<T>() where T : INinjectModule, new();
        void Load(params INinjectModule[] modules);
        void Unload(string name);
        IEnumerable<INinjectModule> GetModules();
        /// <summary>One instance of the service; null when optional and nothing matches.</summary>
        object Resolve(Type service, string name, bool optional);
        IEnumerable<object> ResolveAll(Type service, string name);
    }

    public class StandardKernel : IKernel
    {
        static readonly Type[] ListTypes = { typeof(IEnumerable<>), typeof(ICollection<>), typeof(IList<>), typeof(List<>), typeof(IReadOnlyCollection<>), typeof(IReadOnlyList<>) };
        readonly object _sync = new object();
        readonly List<Binding> _bindings = new List<Binding>();
        readonly Dictionary<string, INinjectModule> _modules = new Dictionary<string, INinjectModule>();

        public StandardKernel(params INinjectModule[] modules) : this(new NinjectSettings(), modules) { }

        public StandardKernel(NinjectSettings settings, params INinjectModule[] modules)
        {
            Settings = settings;
            Components.Add(new SelfBindingResolver());
            Load(modules);
        }

        public NinjectSettings Settings { get; }
        public ComponentContainer Components { get; } = new ComponentContainer();

        public IBindingToSyntax<T> Bind<T>() => BindingBuilder.Create<T>(AddBinding, typeof(T));
        public void Unbind<T>() => Unbind(typeof(T));
        public void Unbind(Type service) { lock (_sync) _bindings.RemoveAll(b => b.Service == service); }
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

        public object Resolve(Type service, string name, bool optional) => Resolve(new Request(service, name, null, null), optional);
        public IEnumerable<object> ResolveAll(Type service, string name) => ResolveAll(new Request(service, name, null, null)).ToList();

        object Resolve(Request request, bool optional)
        {
            var element = ElementType(request.Service);
            if (element != null)
            {
                var items = ResolveAll(new Request(element, request.Name, request.ParentRequest, request.Target)).ToList();
                if (request.Service.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in items) list.Add(item);
                return list;
            }
            var candidates = Candidates(request);
            if (candidates.Count > 1 && candidates.Any(b => b.Config.Condition != null))
                candidates = candidates.Where(b => b.Config.Condition != null).ToList();
            if (candidates.Count > 1) throw Fail(request, "more than one matching binding is available");
            if (candidates.Count == 0)
            {
                if (optional) return null;
                throw Fail(request, "no matching binding is available");
            }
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

        static bool Satisfies(Binding b, IRequest request) =>
            (request.Name == null || b.Config.Name == request.Name) && (b.Config.Condition == null || b.Config.Condition(request));

        bool CanResolve(Request request) => ElementType(request.Service) != null || Candidates(request).Count > 0;

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            return t.IsGenericType && ListTypes.Contains(t.GetGenericTypeDefinition()) ? t.GetGenericArguments()[0] : null;
        }

        object Activate(Binding binding, Request request)
        {
            var config = binding.Config;
            for (var p = request.ParentRequest as Request; p != null; p = p.ParentRequest as Request)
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
            var config = ((Request)context.Request).Config;
            object instance = config.Method != null ? config.Method(context)
                : config.Implementation != null ? Construct(config.Implementation, (Request)context.Request)
                : throw Fail(context.Request, "the binding has no target");
            foreach (var action in config.Activations) action(context, instance);
            return instance;
        }

        object Construct(Type type, Request request)
        {
            Request Arg(ConstructorInfo c, ParameterInfo p) =>
                new Request(p.ParameterType, p.GetCustomAttribute<NamedAttribute>()?.Name, request, new Target(p.ParameterType, p.Name, c));
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(Arg(c, p))));
            if (ctor == null) throw Fail(request, $"{type} has no public constructor whose parameters can all be resolved");
            var args = ctor.GetParameters().Select(p =>
            {
                var arg = Arg(ctor, p);
                return p.HasDefaultValue && !CanResolve(arg) ? p.DefaultValue : Resolve(arg, false);
            }).ToArray();
            return ctor.Invoke(args);
        }

        static ActivationException Fail(IRequest request, string reason)
        {
            var path = new List<string>();
            for (var r = request; r != null; r = r.ParentRequest) path.Add(r.Service.ToString());
            return new ActivationException($"Error activating {request.Service}: {reason}. Activation path: {string.Join(" <- ", path)}");
        }
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IKernel kernel, string name = null) => (T)kernel.Resolve(typeof(T), name, false);
        public static object Get(this IKernel kernel, Type service, string name = null) => kernel.Resolve(service, name, false);
        public static T TryGet<T>(this IKernel kernel, string name = null) => kernel.Resolve(typeof(T), name, true) is T t ? t : default;
        public static IEnumerable<T> GetAll<T>(this IKernel kernel, string name = null) => kernel.ResolveAll(typeof(T), name).Cast<T>();
    }

    /// <summary>Stands in for CommonServiceLocator.NinjectAdapter: ServiceLocator over a kernel.</summary>
    public class NinjectServiceLocator : ServiceLocatorImplBase
    {
        public NinjectServiceLocator(IKernel kernel) { Kernel = kernel; }
        public IKernel Kernel { get; }
        protected override object DoGetInstance(Type serviceType, string key) => Kernel.Resolve(serviceType, key, false);
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => Kernel.ResolveAll(serviceType, null);
    }
}
