/*
 * Root of the iTunes XML, read by ItunesConfigurationProvider: holds the lastversions, fullversion
 * and dependencies sections, each null when its element is absent.
 */
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    [XmlRoot(ElementName = "iTunes")]
    public class iTunesConfiguration
    {
        [XmlElement(ElementName = "lastversions")]
        public Lastversions Lastversions { get; set; }

        [XmlElement(ElementName = "fullversion")]
        public Fullversion Fullversion { get; set; }

        [XmlElement(ElementName = "dependencies")]
        public Dependencies Dependencies { get; set; }
    }
}
