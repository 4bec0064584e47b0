/*
 * Code-behind for a popup window built on DialogWindow; its constructor just loads the layout
 * declared in XAML.
 */
using ZALNETRO.UIComponents.Controls;
using System.Windows;

namespace ZALNETRO.UIComponents.Popups
{
    /// <summary>
    /// Interaction logic for MessagePopupView.xaml
    /// </summary>
    public partial class MessagePopupView : DialogWindow
    {
        public MessagePopupView()
        {
            InitializeComponent();
        }
    }
}
