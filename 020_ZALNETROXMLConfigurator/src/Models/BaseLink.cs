/*
 * Base for the home, support, store and settings link models: a URL string paired with a TLinkType
 * value.
 */
using System;
using ZALNETRO.Utils;

namespace ZALNETRO.XMLConfigurator.Models
{
    public abstract class BaseLink<TLinkType> where TLinkType : struct
    {
        /// <summary>
        /// Ссылка
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Тип ссылки.
        /// </summary>
        public TLinkType Type { get; private set; }

        /// <summary>
        /// Вспомогательный конструктор
        /// </summary>
        /// <param name="type">Тип</param>
        /// <param name="link">Ссылка</param>
        protected BaseLink(TLinkType type, string link)
        {
            this.Type = type;
            this.Link = link;
        }

        /// <summary>
        /// Takes the URL from the Link's Text and resolves its Key to a TLinkType through
        /// EnumHelper.GetValueByRealName.
        /// </summary>
        protected BaseLink(Link link)
        {
            this.Link = link.Text;
            this.Type = EnumHelper.GetValueByRealName<TLinkType>(link.Key);
        }
    }
}
