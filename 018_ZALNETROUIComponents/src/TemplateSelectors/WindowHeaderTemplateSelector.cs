/*
 * Chooses a window header template. It finds the MainWindow that hosts the container, then returns
 * the titled template when that window's TopBarContent is set and the no-title template when it is
 * not.
 */
using ZALNETRO.UIComponents.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.TemplateSelectors
{
    public class WindowHeaderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HeaderNoTitleTemplate { get; set; }
        public DataTemplate HeaderWithTitleTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var window = Window.GetWindow(container) as MainWindow;
            // Returns null when the container sits in no MainWindow, so this selector then
            // supplies no template.
            if (window == null) return null;

            bool IsTopBarContentSet = window.TopBarContent != null;

            if (!IsTopBarContentSet) return HeaderNoTitleTemplate;
            else return HeaderWithTitleTemplate;
        }
    }
}
