/*
 * Gives scan items a tri-state check that spans their children. Setting IsChecked to true or false
 * pushes the value down to every child. ItemCheckCommand works upward, recomputing this item's
 * state from its children and then notifying ParentViewModel.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Infrastructure;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems
{
    public class ScanItemWithChildrenViewModelBase<TBasicData> : ScanItemViewModelBase<TBasicData>
    {
        private ICommand _scanItemCheckCommand;

        public ScanItemWithChildrenViewModelBase(TBasicData item, ILogger logger) : base(item, logger)
        {
            AllChildren = new List<ScanItemViewModelBase<TBasicData>>();
        }

        public ScanItemsViewModel ParentViewModel { get; set; }

        public List<ScanItemViewModelBase<TBasicData>> AllChildren { get; set; }

        public override bool? IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Null, the mixed state, is stored but not pushed down. An unchanged value
                // cascades nothing.
                var isPropertyChanged = Set(() => IsChecked, ref _isChecked, value);
                if (isPropertyChanged && value != null)
                {
                    foreach (var child in AllChildren)
                    {
                        child.IsChecked = value;
                    }
                }
            }
        }

        public int ChildrenCount
        {
            get { return AllChildren.Count; }
        }

        public ICommand ItemCheckCommand
        {
            get
            {
                return _scanItemCheckCommand ?? (_scanItemCheckCommand = new RelayCommand(() =>
                {
                    // Example: with three children, two checked and one unchecked, neither total
                    // matches, so the state becomes null. With no children every count is 0, so
                    // the item becomes checked.
                    var total = AllChildren.Count();
                    var totalChecked = AllChildren.Count(x => x.IsChecked == true);
                    var totalUncecked = AllChildren.Count(x => x.IsChecked == false);

                    if (totalChecked == total)
                    {
                        // Writes the field rather than the setter, so the state is not cascaded
                        // back to the children and is announced manually below.
                        _isChecked = true;
                    }
                    else if (totalUncecked == total)
                    {
                        _isChecked = false;
                    }
                    else
                    {
                        _isChecked = null;
                    }

                    RaisePropertyChanged(() => IsChecked);
                    ParentViewModel?.OnCheckCommand();
                }));
            }
        }
    }
}
