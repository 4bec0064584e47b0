using System;
using ZALNETRO.Console.DIModules;
using ZALNETRO.Infrastructure.DIModules;
using ZALNETRO.WcfClient.DIModules;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Ninject.Planning.Bindings.Resolvers;

namespace ZALNETRO.Console
{
    /// <summary>
    /// Ninject composition root
    /// </summary>
    public class Bootstrap
    {
        #region Class Variables

        /// <summary>
        /// Created lazily on first access through Instance; the null check is not locked, so the
        /// first access must come from one thread (OnStartup runs on the UI thread).
        /// </summary>
        private static Bootstrap _instance;

        #endregion

        #region Singleton Instance Variables
        /// <summary>
        /// Instance of Ninject root
        /// </summary>
        public static Bootstrap Instance
        {
            get
            {
                return _instance ?? (_instance = new Bootstrap());
            }
        }
        /// <summary>
        /// Ninject kernels
        /// </summary>
        public IKernel Kernel
        {
            get; private set;
        }
        #endregion

        /// <summary>
        /// Initialize Ninject, and load all modules.
        /// </summary>
        private Bootstrap()
        {
            // Extensions are not scanned from disk, so every module the app needs must be loaded
            // explicitly in LoadModules.
            var kernelSettings = new NinjectSettings { LoadExtensions = false };
            Kernel = new StandardKernel(kernelSettings);
            //Remove automatic resolution of concrete classes to avoid unsafe object resolving
            Kernel.Components.Remove<IMissingBindingResolver, SelfBindingResolver>();

            LoadModules();
        }

        #region Public Methods
        /// <summary>
        /// Loads Ninject Modules.
        /// </summary>
        public void LoadModules()
        {
            // Logging is loaded first so the modules after it can take loggers; the WCF client
            // bindings precede the services that consume them.
            Kernel.Load<Log4NetModule>();
            // BasicApp takes the software UID generator from here.
            Kernel.Load<AppInfrastructureModule>();
            Kernel.Load<WcfClientModule>();
            Kernel.Load<ServicesModule>();
            Kernel.Load<ViewsModule>();
            Kernel.Load<ViewModelsModule>();
        }

        /// <summary>
        /// Unloads Ninject Modules.
        /// </summary>
        public void UnloadModules()
        {
            // Unloading by name removes every module the kernel reports, including Log4NetModule.
            foreach (var module in Kernel.GetModules())
            {
                Kernel.Unload(module.Name);
            }
        }
        #endregion
    }
}
