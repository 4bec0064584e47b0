/*
 * Registers licence-activation and MixPanel analytics services in a Ninject kernel, choosing
 * product-specific implementations from the ProjectName app setting. Both settings are read once
 * in Load and captured by the binding lambdas, so later configuration changes do not alter them.
 * The analytics API is a singleton whose activation handler gets a software UID through the global
 * service locator and then initialises the API. That locator and the UID generator bindings must
 * be set up before the API is first resolved.
 */
using System;
using System.Configuration;
using CommonServiceLocator;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaEraser;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Utils;
using ZALNETRO.Utils;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace ZALNETRO.Tracking.DIModules
{
    public class MixpanelTrackingModule : NinjectModule
    {
        public override void Load()
        {
            // make mixpanel component available
            var productName = ConfigurationManager.AppSettings["ProductName"];
            var projectName = ConfigurationManager.AppSettings["ProjectName"];

            // Both IActivation bindings are conditional; if ProjectName is neither "Eraser" nor
            // "Recovery", no binding matches and resolving IActivation fails.
            // Init sets the licence record's registry key and the machine id it is bound to.
            Bind<IActivation>().To<EddActivationEraserProductUtils>().When(request => projectName != null && projectName == "Eraser").InSingletonScope()
                .OnActivation((context, activation) => activation.Init(context.Kernel.Get<IRegistrySettings<EnigmaEraserRegistrySettings>>().Settings.RegistryKey, SoftwareUniqueIDUtils.GetMachineDistinctID()));
            Bind<IActivation>().To<EddActivationRecoveryProductUtils>().When(request => projectName != null && projectName == "Recovery").InSingletonScope()
                .OnActivation((context, activation) => activation.Init(context.Kernel.Get<IRegistrySettings<EnigmaRecoveryRegistrySettings>>().Settings.RegistryKey, SoftwareUniqueIDUtils.GetMachineDistinctID()));

            // Because this is a singleton, the handler runs only on the first resolve, and every
            // later resolve returns the already initialised instance.
            Bind<IMixPanelAnalyticsApi>().To<MixPanelAnalyticsApi>().InSingletonScope().OnActivation((context, analyticsApi) =>
            {
                // The token is read on activation, not in Load like the two names above.
                var mixpanelToken = ConfigurationManager.AppSettings["MixPanelApiToken"];
                string uid;

                // Any ProjectName other than "Eraser", including a missing one, falls through to
                // the Recovery UID generator.
                if (projectName != null && projectName == "Eraser" )
                {
                    uid = ServiceLocator.Current.GetInstance<ISoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().GetUID();
                }
                else
                {
                    uid = ServiceLocator.Current.GetInstance<ISoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().GetUID();
                }

                // Throwing here makes the resolve fail, so no caller receives an API that was
                // never given a UID.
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
            Kernel.Unbind<EddActivationEraserProductUtils>();
        }
    }
}
