/*
 * Maps one dependencies_item: its id attribute, an installation_script text child and a nested
 * links list; absent parts deserialize as null.
 */
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "dependencies_item")]
    public class Dependencies_item
    {
        [XmlElement(ElementName = "installation_script")]
        public string Installation_script { get; set; }

        [XmlElement(ElementName = "links")]
        public Links Links { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
    }
}
