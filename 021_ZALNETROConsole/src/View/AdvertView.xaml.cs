using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View
{
    /// <summary>The trial advert shown in the window (AdvertInTrayView when the window is hidden).</summary>
    public partial class AdvertView : DialogWindow
    {
        public AdvertView()
        {
            InitializeComponent();
        }
    }
}
