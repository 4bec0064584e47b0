namespace ZALNETRO.Infrastructure.Data
{
    /// <summary>
    /// Licence kinds. Paid tiers Single, Multi and Professional carry their device limit as value.
    /// Every name has its own value: no unlicensed state equals Trial, which is only ever set by name,
    /// and no member is -1. Values are stored (settings file), so keep them.
    /// </summary>
    public enum LicenseMode
    {
        None = 0,
        Single = 1,
        Multi = 5,
        Professional = 10,

        // Other paid kinds (Eraser, Family) and the local "activated" state.
        SingleComputer = 11,
        Family = 12,
        Activated = 16,

        // Not licensed.
        Trial = 100,
        Invalid = 101,
        Unactivated = 102,
        NotSet = 103,
        Unknown = 105,
        Failed = 107,
    }

    public static class LicenseModeExt
    {
        /// <summary>A named paid mode as it is; every other value (None, Trial and after it, -1, unnamed ones) as Trial.</summary>
        public static LicenseMode PaidOrTrial(this LicenseMode mode) => mode switch
        {
            LicenseMode.Single or LicenseMode.Multi or LicenseMode.Professional or LicenseMode.SingleComputer
                or LicenseMode.Family or LicenseMode.Activated => mode,
            _ => LicenseMode.Trial,
        };
    }
}
