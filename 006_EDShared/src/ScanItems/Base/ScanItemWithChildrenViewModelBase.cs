/*
 * Tri-state checkbox logic for a scan item that owns child items, plus the plain item base that
 * adds a trial flag. Checking the parent pushes a definite true or false down to every child. The
 * item check command works the other way: it recomputes the parent from its children and then
 * notifies the owning ScanItemsViewModel. The command writes the backing field directly, so this
 * recomputation does not cascade back down into the children.
 */
using ED.Shared.Data;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.Utils;
using ZALNETRO.Utils.Virtualization;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ED.Shared.ScanItems.Base
{
    public class ScanItemWithChildrenViewModelBase<TBasicData> : ScanItemViewModelBase<TBasicData>
    {
        ICommand _scanItemCheckCommand;

        public ScanItemWithChildrenViewModelBase(TBasicData item, ILogger logger)
            : base(item, logger)
        {
            AllChildren = new List<ScanItemViewModelBase<TBasicData>>();
        }

        public ScanItemsViewModel ParentViewModel { get; set; }
        public List<ScanItemViewModelBase<TBasicData>> AllChildren { get; set; }

        public override bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Only a real change to true or false cascades. Setting null (mixed) leaves the
                // children as they are, and setting the current value again does nothing because
                // Set returns false.
                if (Set(() => IsChecked, ref _isChecked, value) && value != null)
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
            get
            {
                return AllChildren.Count;
            }
        }

        public ICommand ItemCheckCommand
        {
            get
            {
                return _scanItemCheckCommand ?? (_scanItemCheckCommand = new RelayCommand(() =>
                {
                    var selectedChildren = AllChildren.Count(x => x.IsChecked == true);
                    var deSelectedChildren = AllChildren.Count(x => x.IsChecked == false);

                    // An empty child list falls into this first branch, because 0 equals 0, so a
                    // childless item becomes checked.
                    if (selectedChildren == AllChildren.Count())
                    {
                        _isChecked = true;
                        // ALL CHILDREN are true - PARENT IS true
                    }
                    else if (deSelectedChildren == AllChildren.Count())
                    {
                        // ALL CHILDREN are false - PARENT IS false
                        _isChecked = false;
                    }
                    else
                    {
                        _isChecked = null;
                    }

                    RaisePropertyChanged(() => IsChecked);
                    // With no ParentViewModel assigned, only this item's own state and
                    // notification are updated.
                    ParentViewModel?.OnCheckCommand();
                }));
            }
        }
    }

    public class ScanItemViewModelBase<T> : CheckableItemViewModel<T>, ICanBeTrial
    {
        bool _isTrial;

        public bool IsTrial
        {
            get { return _isTrial; }
            set { Set(() => IsTrial, ref _isTrial, value); }
        }

        public ScanItemViewModelBase(T item, ILogger logger)
            : base(item, logger)
        {
        }
    }
}
