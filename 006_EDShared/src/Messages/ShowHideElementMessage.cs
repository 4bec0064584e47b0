/*
 * Immutable message asking for the step bar or the bottom bar to be shown or hidden, as IsVisibile
 * says.
 */
namespace ED.Shared.Messages
{
    public sealed class ShowHideElementMessage
    {

        public enum ElementType
        {
            StepBar,
            BottomBar,
        }

        public ElementType Type { get; private set; }
        public bool IsVisibile { get; private set; }

        public ShowHideElementMessage(ElementType type, bool isVisible)
        {
            Type = type;
            IsVisibile = isVisible;
        }
    }
}
