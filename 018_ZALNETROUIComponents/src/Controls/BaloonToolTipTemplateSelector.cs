/*
 * Picks the tooltip content template: a string item gets DefaultTextTemplate, any other item goes
 * to the base selector, and in design mode no template is chosen.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.Controls
{
    public class BaloonToolTipTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTextTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
            {
                return null;
            }

            if (item is string)
            {
                return DefaultTextTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
