using System.Xml;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class to work with 'configuration' tag of config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "configuration")]
    public class Configuration
    {
        /// <summary>
        /// The <see cref="Essentials"/> object.
        /// </summary>
        [XmlElement(ElementName = "essentials")]
        public Essentials Essentials { get; set; }

        /// <summary>
        /// The <see cref="HomeTab"/> object.
        /// </summary>
        [XmlElement(ElementName = "home_tab")]
        public HomeTab HomeTab { get; set; }

        /// <summary>
        /// The <see cref="SupportTab"/> object.
        /// </summary>
        [XmlElement(ElementName = "support_tab")]
        public SupportTab SupportTab { get; set; }

        /// <summary>
        /// The <see cref="StoreTab"/> object.
        /// </summary>
        [XmlElement(ElementName = "store_tab")]
        public StoreTab StoreTab { get; set; }

        /// <summary>
        /// The <see cref="SettingsTab"/> object.
        /// </summary>
        [XmlElement(ElementName = "settings_tab")]
        public SettingsTab SettingsTab { get; set; }
    }
}
