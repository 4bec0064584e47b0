using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'support_tab' tag in config.xml file.
    /// </summary>
    [System.Serializable]
    [XmlRoot(ElementName = "support_tab")]
    public class SupportTab
    {
        /// <summary>
        /// Phone number for the 'trial' state.
        /// </summary>
        [XmlElement(ElementName = "PhoneNumberWhenTrial")]
        public string PhoneNumberWhenTrial { get; set; }

        /// <summary>
        /// Phone number when product licensed.
        /// </summary>
        [XmlElement(ElementName = "PhoneNumberWhenRegistered")]
        public string PhoneNumberWhenRegistered { get; set; }

        /// <summary>
        /// List of <see cref="Link"/> for 'Support' tab.
        /// </summary>
        [XmlArray(ElementName = "links")]
        [XmlArrayItem(ElementName = "link")]
        public Link[] Links { get; set; }

        /// <summary>
        /// List of <see cref="FaqItem"/>.
        /// </summary>
        [XmlArray(ElementName = "faq")]
        [XmlArrayItem(ElementName = "faq_item")]
        public FaqItem[] Faq { get; set; }
    }
}
