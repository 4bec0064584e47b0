/*
 * Home-tab link model: BaseLink with HomeLinkType, built from a type and URL or from a Link.
 */
using Link = ZALNETRO.XMLConfigurator.Link;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class HomeLink : BaseLink<HomeLinkType>
    {
        public HomeLink(HomeLinkType type, string link) : base(type, link)
        { }

        public HomeLink(Link link) : base(link)
        { }
    }
}
