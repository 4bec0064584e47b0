using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'settings_tab' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "settings_tab")]
    public class SettingsTab
    {
        /// <summary>
        /// List of <see cref="Link"/> for 'Settings' tab.
        /// </summary>
        [XmlArray(ElementName = "links")]
        [XmlArrayItem(ElementName = "link")]
        public Link[] Links { get; set; }
    }
}
