/*
 * Registers the Intercom analytics client with Ninject as one shared instance. That instance is
 * initialized with the IntercomApiToken application setting when it is first created.
 */
using Ninject.Modules;
using Ninject.Activation;
using System.Configuration;

namespace ZALNETRO.Intercom.DIModules
{
    public class IntercomTrackingModule : NinjectModule
    {
        public override void Load()
        {   
            Kernel.Bind<IIntercomAnalyticsApi>().To<IntercomAnalyticsApi>()
                .InSingletonScope()
                .OnActivation((context, analyticsApi) =>
                {
                    // A missing or empty setting makes Init throw ArgumentNullException during
                    // activation, so resolving the client fails.
                    string intercomAnalyticsApiToken = ConfigurationManager.AppSettings["IntercomApiToken"];

                    analyticsApi.Init(intercomAnalyticsApiToken);
                });
        }

        public override void Unload()
        {   
            Kernel.Unbind<IntercomAnalyticsApi>();
        }
    }
}
