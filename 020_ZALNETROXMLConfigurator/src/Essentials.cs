using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to work with 'essentials' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "essentials")]
    public class Essentials
    {
        /// <summary>
        /// Path to signatures v2 update (.xz file).
        /// </summary>
        [XmlElement(ElementName = "RecSignVersion-V2")]
        public string SignaturesVersionV2 { get; set; }

        /// <summary>
        /// Path to update.xml file of v2 signatures
        /// </summary>
        [XmlElement(ElementName = "RecSignPath-iOS-V2")]
        public string IosSignaturesPathV2 { get; set; }

        /// <summary>
        /// Signatures version.
        /// </summary>
        [XmlElement(ElementName = "RecSignVersion")]
        public string SignaturesVersion { get; set; }

        /// <summary>
        /// Path to update.xml file.
        /// </summary>
        [XmlElement(ElementName = "RecSignPath-iOS")]
        public string IosSignaturesPath { get; set; }

        /// <summary>
        /// Path to restore app from apple store.
        /// </summary>
        [XmlElement(ElementName = "Restoreapp-ios")]
        public string IosAppMarketPath { get; set; }

        /// <summary>
        /// Path to setup file with fix of 32/64 bit for Win OS.
        /// </summary>
        [XmlElement(ElementName = "Updatepath-win")]
        public string UpdatePath { get; set; }

        /// <summary>
        /// Path to setup file without fix of 32/64 bit for Win OS.
        /// </summary>
        [XmlElement(ElementName = "UpdateEraserpath-win")]
        public string UpdateEraserPath { get; set; }

        /// <summary>
        /// Path to setup file with fix of 32/64 bit for Win OS for emergency updates.
        /// </summary>
        [XmlElement(ElementName = "EmergencyUpdatepath-win")]
        public string EmergencyUpdatePath { get; set; }

        /// <summary>
        /// Purchase link for 'multi' upgrade.
        /// </summary>
        [XmlElement(ElementName = "Discount_link")]
        public string DiscountLink { get; set; }

        /// <summary>
        /// Discounted price for 'multi' upgrade.
        /// </summary>
        [XmlElement(ElementName = "Discount_price")]
        public string DiscountPriceForMulti { get; set; }

        /// <summary>
        /// Discount amount in percents for 'multi' upgrade.
        /// </summary>
        [XmlElement(ElementName = "Discount_percentage")]
        public string DiscountPercentage { get; set; }

        /// <summary>
        /// Discount code for 'multi' upgrade.
        /// </summary>
        [XmlElement(ElementName = "DiscountCodeForUpgrade")]
        public string DiscountCodeForUpgrade { get; set; }

        /// <summary>
        /// Link to 'about software' page.
        /// </summary>
        [XmlElement(ElementName = "AboutSoftwareLink")]
        public string AboutSoftwareLink { get; set; }

        /// <summary>
        /// Link to License Manager.
        /// </summary>
        [XmlElement(ElementName = "AuthentificationTokenId")]
        public string AuthentificationTokenId { get; set; }

        /// <summary>
        /// Max attempts to find environment with response from apple-icloud tooling API.
        /// </summary>
        [XmlElement(ElementName = "MaxAttemptsNumberICloudApi")]
        public int MaxAttemptsNumberICloudApi { get; set; }

        /// <summary>
        /// Max timeout to find environment with response from apple-icloud tooling API.
        /// </summary>
        [XmlElement(ElementName = "MaxTimeoutICloudApiInMs")]
        public int MaxTimeoutICloudApiInMs { get; set; }

        /// <summary>
        /// Maps the "QueryFileV2" element; the provider treats its value as an absolute address and
        /// saves the download as query.xml in the user folder.
        /// </summary>
        [XmlElement(ElementName = "QueryFileV2")]
        public string QueryFile { get; set; }

        /// <summary>
        /// Absolute address of the release notes; the provider saves them as releaseNotes.rtf and
        /// writes the text in ISO-8859-1 rather than UTF-8. An empty or missing element skips that
        /// download, leaving ReleaseNotesFile null.
        /// </summary>
        [XmlElement(ElementName = "ReleaseNotesFile")]
        public string ReleaseNotesFile { get; set; }

        /// <summary>
        /// Deserialized with the rest of the essentials, but the provider's
        /// EmergencyReleaseNotesFile property throws on every access, so this value is never
        /// downloaded or exposed by it.
        /// </summary>
        [XmlElement(ElementName = "EmergencyReleaseNotesFile")]
        public string EmergencyReleaseNotesFile { get; set; }

        /// <summary>
        /// Address of the compatibility database version file (JSON), read by the updater.
        /// </summary>
        [XmlElement(ElementName = "CompatibilityDbUpdatePath")]
        public string CompatibilityDbUpdatePath { get; set; }
    }
}
