/*
 * Names the support link kinds, covering device recovery guides, per-platform support pages and
 * contact channels, each tagged with a RealName string.
 */
using System.Diagnostics.CodeAnalysis;
using ZALNETRO.Utils;

namespace ZALNETRO.XMLConfigurator.Models
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum SupportLinkType
    {
        [RealName("how_to_use_console")]
        HowToUseConsole, 
        [RealName("recover_from_android")]
        RecoverFromAndroid, 
        [RealName("recover_from_sd_card")]
        RecoverFromSdCard, 
        [RealName("recover_from_windows_phone")]
        RecoverFromWindowsPhone, 
        [RealName("recover_from_ios")]
        RecoverFromIos, 
        [RealName("android_support")]
        AndroidSupport, 
        /// <summary>
        /// Unlike every other RealName here, this string keeps mixed case, spelled exactly as
        /// iOS_support.
        /// </summary>
        [RealName("iOS_support")]
        IosSupport, 
        [RealName("windows_phone_support")]
        WindowsPhoneSupport, 
        [RealName("sd_card_support")]
        SdCardSupport, 
        [RealName("live_chat")]
        LiveChat,
        [RealName("mailto")]
        MailTo, 
        [RealName("support_ticket")] 
        SupportTicket 
    }
}
