using System;
using System.Xml.Serialization;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'variation' tag in config.xml file.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "variation")]
    public class Variation
    {
        /// <summary>
        /// Period of the variation.
        /// </summary>
        [XmlElement(ElementName = "period")]
        public string Period { get; set; }

        /// <summary>
        /// Price of the variation.
        /// </summary>
        [XmlElement(ElementName = "price")]
        public string Price { get; set; }

        /// <summary>
        /// Variation identifier.
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Link to 'buy now' page.
        /// </summary>
        [XmlElement(ElementName = "buy_now_link")]
        public string BuyNowLink { get; set; }

        /// <summary>
        /// Link to 'upgrade' page.
        /// </summary>
        [XmlElement(ElementName = "upgrade_link")]
        public string UpgradeLink { get; set; }

        /// <summary>
        /// Price for 'upgrade'.
        /// </summary>
        [XmlElement(ElementName = "upgrade_price")]
        public string UpgradePrice { get; set; }
    }
}
