/*
 * Maps each single ScanType flag to a label shown to users, keyed by an exact match on the whole
 * value.
 */
using System;

namespace ZALNETRO.Enums.RecoveryLibWrapper
{
    public static class ScanTypeDescription
    {
        public static string ToFriendlyString(this ScanType scantype)
        {
            switch (scantype)
            {
                case ScanType.Calendar:
                    return "Calendar";
                case ScanType.CallHistory:
                    return "Call history";
                case ScanType.Contacts:
                    return "Contacts";
                case ScanType.Notes:
                    return "Notes";
                case ScanType.Messages:
                    return "SMS Messages/iMessages";
                case ScanType.WhatsApp:
                    return "Whatsapp Messages";
                case ScanType.Photo:
                    return "Photos";
                case ScanType.Video:
                    return "Videos";
                case ScanType.InternetHistory:
                    return "Safari history";
                case ScanType.Kik:
                    return "Kik Messages";
                case ScanType.Viber:
                    return "Viber Messages";
                case ScanType.RestrictionCode:
                    return "Restriction Code / Screen code";
                // All yields null rather than a label, so callers must handle a missing string.
                case ScanType.All:
                    return null;
                // Any other value falls through and throws, including 0 and combinations such as
                // Photo | Video, which match no single case; expand a combination with
                // GetScanTypes before asking for labels.
                default:
                    throw new ArgumentOutOfRangeException("scantype", scantype, null);
            }
        }
    }
}
