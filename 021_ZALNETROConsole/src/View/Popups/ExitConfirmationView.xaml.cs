/*
 * A dialog window that asks the user to confirm exiting; its constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View.Popups
{
    /// <summary>Interaction logic for ExitConfirmationView.xaml</summary>
    public partial class ExitConfirmationView : DialogWindow
    {
        #region Constructors
        public ExitConfirmationView()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
