using System.Windows.Automation.Peers;

namespace ZALNETRO.UIComponents.Controls.Window
{
    /// <summary>
    /// The automation peer the product's main windows report.
    /// </summary>
    public class CustomWindowAutomationPeer : WindowAutomationPeer
    {
        public CustomWindowAutomationPeer(System.Windows.Window owner) : base(owner)
        {
        }
    }
}
