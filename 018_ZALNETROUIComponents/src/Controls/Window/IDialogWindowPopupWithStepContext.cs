/*
 * Contract for windows that take one context object of any type.
 */
namespace ZALNETRO.UIComponents.Controls.Window
{
    public interface IDialogWindowPopupWithStepContext
    {
        void SetContext(object context);
    }
}
