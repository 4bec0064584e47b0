/*
 * An immutable message that names which popup to open. The nested enum lists the choices, and the
 * value is fixed when the message is built.
 */
using System;

namespace ZALNETRO.Console.Messages
{
    internal class OpenPopupMessage
    {
        public PopupType Type { get; private set; }

        public OpenPopupMessage(PopupType type)
        {
            Type = type;
        }

        public enum PopupType
        {
            About,
            Settings,
            CheckAppUpdates,
            Home,
            Compatibility,
            Advert,
            ScanCompletedInTray
        }
    }
}
