/*
 * Registers only the MixPanel analytics API, without the licence-activation bindings, and sets it
 * up the same way as the main tracking module. It is a singleton initialised on first resolve with
 * the MixPanel token, the ProductName setting and a software UID whose generator is picked by
 * ProjectName.
 */
using System;
using System.Configuration;
using CommonServiceLocator;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaEraser;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Utils;
using Ninject.Modules;
using Ninject.Syntax;

namespace ZALNETRO.Tracking.DIModules
{
    public class MixpanelTrackingModuleInstaller : NinjectModule
    {
        public override void Load()
        {
            // make mixpanel component available
            var productName = ConfigurationManager.AppSettings["ProductName"];
            var projectName = ConfigurationManager.AppSettings["ProjectName"];

            // The activation handler needs the global service locator to be configured already
            // with a UID generator for the chosen product.
            Kernel.Bind<IMixPanelAnalyticsApi>().To<MixPanelAnalyticsApi>().InSingletonScope().OnActivation((context, analyticsApi) =>
            {
                var mixpanelToken = ConfigurationManager.AppSettings["MixPanelApiToken"];
                string uid;

                // Only the exact value "Eraser" selects the Eraser generator; any other value, or
                // none, uses Recovery.
                if (projectName != null && projectName == "Eraser")
                {
                    uid = ServiceLocator.Current.GetInstance<ISoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().GetUID();
                }
                else
                {
                    uid = ServiceLocator.Current.GetInstance<ISoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().GetUID();
                }

                // A null or empty UID aborts activation with an exception naming the product, so
                // the API does not resolve.
                if (string.IsNullOrEmpty(uid))
                {
                    throw new Exception($"Something is wrong... software UID is null for product {productName} ");
                }
                analyticsApi.Init(mixpanelToken, productName, uid);
            });
        }

        public override void Unload()
        {
            Kernel.Unbind<MixPanelAnalyticsApi>();
            Kernel.Unbind<EddActivationRecoveryProductUtils>();
        }
    }
}
