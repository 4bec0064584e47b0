/*
 * Names the home link kinds, each carrying its own RealName string.
 */
using ZALNETRO.Utils;

namespace ZALNETRO.XMLConfigurator.Models
{
    public enum HomeLinkType
    {
        [RealName("fb")]
        Facebook,
        [RealName("twitter")]
        Twitter,
        [RealName("google")]
        Google
    }
}
