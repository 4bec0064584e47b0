/*
 * Holds the application's stored preferences and per-session flags as plain properties that the
 * settings store serializes to JSON. LoadDefaults builds the starting values that are used
 * whenever no readable settings file exists.
 */
namespace ZALNETRO.Infrastructure.Settings
{
    using ZALNETRO.Infrastructure.Data;
    using Newtonsoft.Json;
    using System.Globalization;

    public class Settings
    {
        public bool StartAutomaticDeviceScan { get; set; }

        public bool LanguageChangedByUser { get; set; }

        public bool CallUpgrade { get; set; }

        public bool CheckUpdate { get; set; }

        public bool IsInstanceFirstRun { get; set; }

        public bool HasPopupBeenDisplayedInSession { get; set; }

        public bool IsLT { get; set; }

        public bool IsFirstLaunch { get; set; }

        public bool HasUserCustomDriveForScanSession { get; set; }

        public string UserCustomDriveForScanSession { get; set; }

        public CultureInfo DefaultLanguage { get; set; }

        public LicenseMode CL { get; set; }


        /// <summary>
        /// Getter-only with a fixed value, so JSON serialization writes it but deserialization
        /// cannot set it, and any stored value is ignored on load.
        /// </summary>
        public string ChatUrl { get { return "https://www.vendor.example/software/ER01/IntercomChat.html"; } }

        public bool IsRecoveryQualityExplainationDisplayedInSession { get; set; }

        /// <summary>
        /// Ignores the current instance and returns a new object: the language starts as en-US,
        /// device scan, upgrade and update checks are on, every flag is off, and the custom drive
        /// is null.
        /// </summary>
        public Settings LoadDefaults()
        {
            Settings Default = new Settings()
            {
                StartAutomaticDeviceScan = true,
                DefaultLanguage = new CultureInfo("en-US"),
                LanguageChangedByUser = false,
                CallUpgrade = true,
                CheckUpdate = true,
                CL = LicenseMode.Trial,
                IsFirstLaunch = false,
                IsInstanceFirstRun = false,
                HasPopupBeenDisplayedInSession = false,
                IsLT = false,
                HasUserCustomDriveForScanSession = false,
                UserCustomDriveForScanSession = null,
                IsRecoveryQualityExplainationDisplayedInSession = false
            };
            return Default;
        }
    }
}
