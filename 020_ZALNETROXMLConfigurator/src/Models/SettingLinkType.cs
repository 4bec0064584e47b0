/*
 * Names the settings link kinds, social and license ones, each tagged with a RealName string.
 */
using ZALNETRO.Utils;

namespace ZALNETRO.XMLConfigurator.Models
{
    public enum SettingLinkType
    {
        [RealName("fb")]
        Facebook,
        [RealName("twitter")]
        Twitter,
        [RealName("google")]
        GooglePlus,
        [RealName("buy_license")]
        BuyLink,
        [RealName("upgrade_license")]
        UpgradeLink
    }
}
