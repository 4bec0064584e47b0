/*
 * Maps links; each repeated link child is deserialized into one Link in the list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "links")]
    public class Links
    {
        [XmlElement(ElementName = "link")]
        public List<Link> Link { get; set; }
    }
}
