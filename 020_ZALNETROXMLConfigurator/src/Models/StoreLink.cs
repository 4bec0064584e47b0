/*
 * Store-tab link model: BaseLink with StoreLinkType, built either from a type and URL or from a
 * Link.
 */
using Link = ZALNETRO.XMLConfigurator.Link;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class StoreLink : BaseLink<StoreLinkType>
    {
        public StoreLink(StoreLinkType type, string link) : base(type, link)
        {
        }

        public StoreLink(Link link) : base(link)
        {
        }
    }
}
