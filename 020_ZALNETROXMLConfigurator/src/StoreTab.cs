using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'store_tab' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "store_tab")]
    public class StoreTab
    {
        /// <summary>
        /// List of <see cref="Link"/> for 'Store' tab.
        /// </summary>
        [XmlArray(ElementName = "links")]
        [XmlArrayItem(ElementName = "link")]
        public Link[] Links { get; set; }

        /// <summary>
        /// List of <see cref="PurchaseItem"/> for 'Store' tab.
        /// </summary>
        [XmlArray(ElementName = "purchases")]
        [XmlArrayItem(ElementName = "purchase_item")]
        public PurchaseItem[] Purchases { get; set; }
    }
}
