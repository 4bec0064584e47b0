/*
 * Maps one lastversion entry: the key attribute and the element's text content become Key and
 * Text.
 */
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "lastversion")]
    public class Lastversion
    {
        [XmlAttribute(AttributeName = "key")]
        public string Key { get; set; }

        [XmlText]
        public string Text { get; set; }
    }
}
