using ZALNETRO.Infrastructure.Settings.Base;

namespace ZALNETRO.Infrastructure.Settings.EnigmaEraser
{
    /// <summary>
    /// No overrides, so the base class's key and value names apply.
    /// </summary>
    public class EnigmaEraserRegistrySettings : RegistrySettings<EnigmaEraserRegistrySettings>
    {
    }
}
