using System.Windows;
using System.Windows.Controls;
using ED.Shared.ScanItems.Base;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;

namespace ZALNETRO.DeviceRecovery.View.ScanResults
{
    /// <summary>The results screen: the data-type tree and the current type's items.</summary>
    public partial class ScanResultsView : UserControl
    {
        public ScanResultsView()
        {
            InitializeComponent();
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only a data-type list becomes current; tree selections of other kinds, or a view
            // without a results view model, change nothing.
            if (DataContext is IScanResultsViewModel results && e.NewValue is ScanItemsViewModelBase item) results.CurrentItem = item;
        }
    }
}
