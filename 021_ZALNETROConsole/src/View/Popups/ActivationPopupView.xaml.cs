/*
 * Code-behind for the activation dialog window; the constructor only loads its XAML-defined
 * content.
 */
using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View.Popups
{
    public partial class ActivationPopupView : DialogWindow
    {
        #region Constructors
        public ActivationPopupView()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
