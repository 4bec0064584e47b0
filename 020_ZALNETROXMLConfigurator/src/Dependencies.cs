/*
 * XmlSerializer mapping for a dependencies element: each repeated dependencies_item child becomes
 * one list entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "dependencies")]
    public class Dependencies
    {
        [XmlElement(ElementName = "dependencies_item")]
        public List<Dependencies_item> Dependencies_item { get; set; }
    }
}
