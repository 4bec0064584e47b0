using System.Collections.Generic;
using System.Xml.Serialization;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'purchase_item' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "purchase_item")]
    public class PurchaseItem
    {
        /// <summary>
        /// Title of the purchase option.
        /// </summary>
        [XmlElement(ElementName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Short description of the purchase option.
        /// </summary>
        [XmlElement(ElementName = "short_description")]
        public string ShortDescription { get; set; }

        /// <summary>
        /// Extended description of the purchase option.
        /// </summary>
        [XmlElement(ElementName = "extended_description")]
        public string ExtendedDescription { get; set; }

        /// <summary>
        /// Type of the purchase option.
        /// </summary>
        [XmlElement(ElementName = "type")]
        public LicenseMode Type { get; set; }

        /// <summary>
        /// List of variations for each purchase option (e.g. Standard - 1 year, 2 years, 3 years; Advanced - 1 year, 2 years, 3 years etc.)
        /// </summary>
        [XmlArray(ElementName = "variations")]
        [XmlArrayItem(ElementName = "variation")]
        public Variation[] Variations { get; set; }

        /// <summary>
        /// Id of the purchase option.
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Title of the purchase option for 'compare all plans' section.
        /// </summary>
        [XmlElement(ElementName = "compare_title")]
        public string CompareTitle { get; set; }
    }
}
