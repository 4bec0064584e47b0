using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View
{
    /// <summary>
    /// Shows a view model with the view its name gives, in its assembly: "X.ViewModel.Y.FooViewModel" by
    /// "X.View.Y.FooView"; a view model without one is shown by its base type's view, else by the
    /// implicit data templates in scope.
    /// </summary>
    public class ViewLocator : DataTemplateSelector
    {
        private static readonly ConcurrentDictionary<Type, DataTemplate> Templates = new ConcurrentDictionary<Type, DataTemplate>();

        public override DataTemplate SelectTemplate(object item, DependencyObject container) =>
            item == null ? null : Templates.GetOrAdd(item.GetType(), type =>
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var view = t.Assembly.GetType(t.FullName.Replace(".ViewModel.", ".View.").Replace("ViewModelBase", "View").Replace("ViewModel", "View"));
                    if (view != null) return new DataTemplate { VisualTree = new FrameworkElementFactory(view) };
                }
                return null;
            });
    }
}
