using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'link' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "link")]
    public class Link
    {
        /// <summary>
        /// Type of the link.
        /// </summary>
        [XmlAttribute(AttributeName = "key")]
        public string Key { get; set; }

        /// <summary>
        /// URL of the link.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }
}
