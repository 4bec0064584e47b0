/*
 * Names the store link kinds, each with a lower-case RealName string, numbered zero to four in
 * order.
 */
using ZALNETRO.Utils;

namespace ZALNETRO.XMLConfigurator.Models
{
    public enum StoreLinkType { 
        [RealName("compatibility")]
        Compatibility,
        [RealName("features")]
        Features, 
        [RealName("requirements")] 
        Requirements, 
        [RealName("jailbreak")] 
        Jailbreak,
        [RealName("root")]
        Root 
    }
}
