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

        // Other paid kinds (Eraser, legacy, Family) and the local "activated" state.
        SingleComputer = 11,
        Family = 12,
        Premium = 13,
        SingleRecovery = 14,
        FullRecovery = 15,
        Activated = 16,

        // Tier spellings the recovery tool's device-slot steps test; no licence check returns them.
        SingleLicense = 20,
        MultiLicenseMedium = 21,
        MultiLicenseLatest = 22,
        SingleProLicense = 23,
        MultiProLicense = 24,
        BusinessProLicense = 25,
        FullVersionSingleLicense = 26,
        FullVersionMultiLicensePro = 27,
        FullVersionMultiLicenseSmall = 28,
        Pro = 29,
        BusinessLicense = 30,
        BusinessLicenseTrial = 31,

        // Not licensed.
        Trial = 100,
        Invalid = 101,
        Unactivated = 102,
        NotSet = 103,
        NoLicense = 104,
        Unknown = 105,
        Plain = 106,
        Failed = 107,
        Demo = 108,
    }
}
