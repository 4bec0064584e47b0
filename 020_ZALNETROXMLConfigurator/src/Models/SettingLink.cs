/*
 * Settings-tab link model: BaseLink with SettingLinkType, built from a type and URL or from a
 * Link.
 */
using Link = ZALNETRO.XMLConfigurator.Link;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class SettingLink : BaseLink<SettingLinkType>
    {
        public SettingLink(SettingLinkType type, string link) : base(type, link)
        { }

        public SettingLink(Link link) : base(link)
        { }
    }
}
