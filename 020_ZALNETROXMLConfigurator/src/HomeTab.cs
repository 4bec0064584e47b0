using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'home_tab' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "home_tab")]
    public class HomeTab
    {
        /// <summary>
        /// List of <see cref="Link"/> for 'Home' tab.
        /// </summary>
        [XmlArray(ElementName = "links")]
        [XmlArrayItem(ElementName = "link")]
        public Link[] Links { get; set; }
    }
}
