/*
 * Support-tab link model: BaseLink with SupportLinkType, built either from a type and URL or from
 * a Link.
 */
using ZALNETRO.Utils;
using Link = ZALNETRO.XMLConfigurator.Link;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class SupportLink:BaseLink<SupportLinkType>
    {
        public SupportLink(SupportLinkType type, string link):base(type,link)
        { }

        public SupportLink(Link link) : base(link)
        { }

    }
}
