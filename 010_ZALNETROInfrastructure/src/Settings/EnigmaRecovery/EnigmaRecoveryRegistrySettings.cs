using ZALNETRO.Infrastructure.Settings.Base;

namespace ZALNETRO.Infrastructure.Settings.EnigmaRecovery
{
    /// <summary>
    /// No overrides, so the base class's key and value names apply.
    /// </summary>
    public class EnigmaRecoveryRegistrySettings : RegistrySettings<EnigmaRecoveryRegistrySettings>
    {
    }
}
