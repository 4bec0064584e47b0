/*
 * A message that pairs a value from its nested ElementType enum with a visibility flag. Both are
 * set only through the constructor and can't be changed from outside.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    internal sealed class ShowHideElementMessage
    {
        #region Properties

        public ElementType Type { get; private set; }
        public bool IsVisibile { get; private set; }

        #endregion

        /// <summary>
        /// The enum is nested, so outside code refers to it as ShowHideElementMessage.ElementType.
        /// </summary>
        public enum ElementType
        {
            Steps,
            TabItems,
            BottomBar,
            StartScanBottomBar,
            ScanElements,
            ScanElementsPreview,
            BackButton,
            DeviceButtonsPanel,
            DeviceButtonsPanel_RecoverFromDeviceFileSystem,
            MainMenu,
            Navigation,
            OpenSavedScanTab,
            RecoveryClickHyperLinkButton,
            StateBar,
            Toolbar
        }

        public ShowHideElementMessage(ElementType type, bool isVisible)
        {
            Type = type;
            IsVisibile = isVisible;
        }
    }
}
