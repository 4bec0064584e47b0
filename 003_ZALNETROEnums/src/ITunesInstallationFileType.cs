namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Some file types that are installed by iTunes, this are the major ones extracted by the multi-extractor.
    /// </summary>
    public enum ITunesInstallationFileType
    {
        /// <summary>
        ///     This is AppleMobileDeviceSupport64.msi file
        /// </summary>
        AppleMobileDeviceSupport,

        /// <summary>
        ///     This is AppleApplicationSupport64.msi file
        /// </summary>
        AppleApplicationSupport,
    }
}
