/*
 * Builds a single Ninject kernel on first access to Instance, with extension auto-loading turned
 * off and implicit self-binding removed. It then loads the logging, utility, infrastructure,
 * tracking, configuration, service, view and view-model modules in that order, and App hands this
 * kernel to InitBasicApp.
 */
using Ninject;
using ZALNETRO.Tracking.DIModules;
using ZALNETRO.Infrastructure.DIModules;
using ZALNETRO.Utils.DIModules;
using ZALNETRO.XMLConfigurator.DIModules;
using QuateZo.DIModules;
using Ninject.Extensions.Logging.Log4net;

namespace QuateZo
{
	public class Bootstrap
	{
		#region Singleton
		private static Bootstrap _instance;
		
		public static Bootstrap Instance
		{
			get { return _instance ?? (_instance = new Bootstrap()); }
		}
		#endregion
		
		public IKernel Kernel { get; private set; }
		
		private Bootstrap()
		{
			NinjectSettings settings = new NinjectSettings {LoadExtensions = false};
			Kernel = new StandardKernel(settings);
			
            // Without the self-binding resolver, concrete classes resolve only if a loaded module
            // binds them.
            Kernel.Components.Remove<Ninject.Planning.Bindings.Resolvers.IMissingBindingResolver,
				Ninject.Planning.Bindings.Resolvers.SelfBindingResolver>();
			
			LoadModules();
		}
		
		public void LoadModules()
		{
			Kernel.Load(new Log4NetModule());
			
			Kernel.Load<UtilsModule>();
			Kernel.Load<AppInfrastructureModule>();
			
			Kernel.Load<MixpanelTrackingModule>();
			Kernel.Load<XMLConfiguratorModule>();

			Kernel.Load<ServicesModule>();
			Kernel.Load<ViewsModule>();
			Kernel.Load<ViewModelsModule>();
		}

		public void UnloadModules()
		{
			foreach (var module in Kernel.GetModules())
			{
				Kernel.Unload(module.Name);
			}
		}
	}
}
