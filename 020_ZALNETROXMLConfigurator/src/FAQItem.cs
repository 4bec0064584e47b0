using System;
using System.Xml.Serialization;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The class is used to handle 'faq_item' tag in config.xml file.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "faq_item")]
    public class FaqItem
    {
        /// <summary>
        /// ID of the question.
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public int Id { get; set; }
        
        /// <summary>
        /// The question text.
        /// </summary>
        [XmlElement(ElementName = "question")]
        public string Question { get; set; }
        
        /// <summary>
        /// The answer text.
        /// </summary>
        [XmlElement(ElementName = "answer")]
        public string Answer { get; set; }
    }
}
