namespace ZALNETRO.Enums.RecoveryLibWrapper
{
    using System;

    /// <summary>
    /// Specifies type of scan to extract.
    /// </summary>
    [Flags]
    public enum ScanType
    {
        /// <summary>
        /// Extracts calendar appointments.
        /// </summary>
        Calendar = 2,

        /// <summary>
        /// Extracts call history.
        /// </summary>
        CallHistory = 4,

        /// <summary>
        /// Extracts contacts.
        /// </summary>
        Contacts = 8,

        /// <summary>
        /// Extracts notes.
        /// </summary>
        Notes = 16,

        /// <summary>
        /// Extracts all sms and imessages.
        /// </summary>
        Messages = 32,

        /// <summary>
        /// Extracts whatsapp messages.
        /// </summary>
        WhatsApp = 64,

        /// <summary>
        /// Extracts photos.
        /// </summary>
        Photo = 128,

        /// <summary>
        /// Extracts videos.
        /// </summary>
        Video = 256,

        /// <summary>
        /// Extracts internet history.
        /// </summary>
        InternetHistory = 512,

        /// <summary>
        /// Extracts kik.
        /// </summary>
        Kik = 1024,

        /// <summary>
        /// Extracts viber.
        /// </summary>
        Viber = 2048,

        /// <summary>
        /// Extracts restriction codes,
        /// </summary>
        RestrictionCode = 4096,

        /// <summary>
        /// Bit 1 is never used, so All is 8190; any new kind must take a fresh power of two and be
        /// added here, in the label switch and, if needed, in the order switch.
        /// </summary>
        All = Calendar | CallHistory | Contacts | Notes | Messages | WhatsApp | Photo | Video | InternetHistory | Kik | Viber | RestrictionCode
    }
}
