/*
 * Has the same shape as the popup message but for tray popups: an immutable message holding one
 * enum value chosen at construction.
 */
using System;

namespace ZALNETRO.Console.Messages
{
    internal class TrayPopupMessage
    {
        public TrayPopupType Type { get; private set; }

        public TrayPopupMessage(TrayPopupType type)
        {
            Type = type;
        }

        public enum TrayPopupType
        {
            ScanDevice,
            Advert,
            ScanCompleted
        }
    }
}
