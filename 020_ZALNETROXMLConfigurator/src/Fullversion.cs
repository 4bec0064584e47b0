/*
 * Maps fullversion, whose only content read here is a nested links list.
 */
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "fullversion")]
    public class Fullversion
    {
        [XmlElement(ElementName = "links")]
        public Links Links { get; set; }
    }
}
