/*
 * Maps lastversions; every lastversion child, in document order, becomes one entry of the list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "lastversions")]
    public class Lastversions
    {
        [XmlElement(ElementName = "lastversion")]
        public List<Lastversion> Lastversion { get; set; }
    }
}
