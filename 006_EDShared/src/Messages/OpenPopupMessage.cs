/*
 * Message asking for one of the PopupType popups to open. Which optional fields are set depends on
 * the constructor used: the type alone, the type with an untyped Parameter, or the type with Title
 * and Message text. Fields that are not passed stay null.
 */
namespace ED.Shared.Messages
{
    public class OpenPopupMessage
    {
        public enum PopupType
        {
            Settings,
            CheckAppUpdates,
            ActivationDialog,
            ActivationDialogForRestrictionCode,
            GeneralExceptionDialog,
            NoInternetConnection
        }

        public PopupType Type { get; private set; }
        /// <summary>
        /// Typed as object, so a receiver has to cast it to whatever its popup type expects.
        /// </summary>
        public object Parameter { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }

        public OpenPopupMessage(PopupType type)
        {
            Type = type;
        }

        public OpenPopupMessage(PopupType type, object parameter)
        {
            Type = type;
            Parameter = parameter;
        }

        public OpenPopupMessage(PopupType type, string title, string message)
        {
            Type = type;
            Title = title;
            Message = message;
        }
    }
}
