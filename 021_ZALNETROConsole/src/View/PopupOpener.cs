using System;
using System.Windows;
using CommonServiceLocator;

namespace ZALNETRO.Console.View
{
    /// <summary>
    /// Shows the window of type View (resolved through the container, as ViewsModule binds it) when IsOpen
    /// turns true, owned by this element's window while that is visible, and clears IsOpen once it closes.
    /// </summary>
    public class PopupOpener : FrameworkElement
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(PopupOpener),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => { if ((bool)e.NewValue) ((PopupOpener)d).Open(); }));

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public Type View { get; set; }

        private void Open() => Dispatcher.BeginInvoke(new Action(() =>
        {
            var window = (Window)ServiceLocator.Current.GetInstance(View);
            var owner = Window.GetWindow(this);
            if (owner != null && owner.IsVisible) window.Owner = owner;
            window.Closed += (s, e) => IsOpen = false;
            window.ShowDialog();
        }));
    }
}
