/*
 * Backs one node of the scan-results tree, which links up through Parent and down through the
 * child nodes in Items. Each node also keeps a flat list of leaf items in AllScanItems, which a
 * virtualizing collection pages through FetchCount and FetchRange. Checking a node pushes the
 * value down to its leaves and child nodes, then makes the parent recompute its own state from its
 * children, so each node ends up checked, unchecked or indeterminate. Filter and sort changes
 * funnel into RefreshItemsAndCounts, which reloads items through an overridable hook, recounts and
 * rebuilds the checked state across the tree. Count changes are announced by sending a
 * RecalculateItemsCountMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Items;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.Virtualization;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public class ScanItemsViewModelBase : CommonViewModel, IItemsProvider<ScanItemWithChildrenViewModelBase<BasicData>>
    {
        /// <summary>
        /// Holds two per-scan-type counts and a visibility state. The state starts Hidden and flips
        /// to Visible the first time either count is set above zero; no setter here turns it back
        /// to Hidden.
        /// </summary>
        public class ScanItemsRefreshDatagridHelper
        {
            private long _availableExistingCount { get; set; }
            private long _availableDeletedCount { get; set; }
            public long AvailableExistingCount
            {
                get
                {
                    return _availableExistingCount;
                }
                set
                {
                    _availableExistingCount = value;
                    // Example: setting 3 while Hidden makes the helper Visible, and setting 0
                    // afterwards leaves it Visible.
                    if (ItemState == ItemStateEnum.Hidden && _availableExistingCount > 0)
                    {
                        ItemState = ItemStateEnum.Visible;
                    }
                }
            }
            public long AvailableDeletedCount
            {
                get
                {
                    return _availableDeletedCount;
                }
                set
                {
                    _availableDeletedCount = value;
                    if (ItemState == ItemStateEnum.Hidden && _availableDeletedCount > 0)
                    {
                        ItemState = ItemStateEnum.Visible;
                    }
                }
            }
            public RecoveryLibWrapper.ScanType Type { get; set; }
            public string Header { get; set; }
            public ItemStateEnum ItemState { get; set; }

            public ScanItemsRefreshDatagridHelper()
            {
                ItemState = ItemStateEnum.Hidden;
            }
        }

        bool? _isChecked;
        bool _isExpanded;
        bool _isSelected;
        bool _isSelectable;
        bool _isLoading;
        int? _count;

        private bool _areDisplayOptionsAvailable;

        private bool _areDisplayTypeOptionsAvailable;

        private bool _areExportAndRestoreOptionsAvailable;
        int _existingTrialCount;
        int _availableExistingCount;
        int _availableDeletedCount;
        int _deletedTrialCount;

        private int _currentNumberOfRecoveredItems;
        private int _currentNumberOfRetrievedItems;

        private DisplayTypes _displayType;
        private ICommand _clickCommand;
        string _textFilter;
        DateTimeRange _dateTimeFilter;
        DeletedExistingTypes _deletedExistingFilter;

        SizeParameters _sizeFilter;

        string _header;

        public ScanItemsRefreshDatagridHelper ScanItemsRefreshDatagridObject
        {
            get { return _scanItemsRefreshDatagridObject; }
            set
            {
                Set(() => ScanItemsRefreshDatagridObject, ref _scanItemsRefreshDatagridObject, value);
                // The int count setters below can only raise HasExistingOrDeleted. This setter
                // instead recomputes it both ways from the new helper's two counts, so assigning a
                // helper whose counts are both 0 clears the flag.
                if (_scanItemsRefreshDatagridObject.AvailableDeletedCount > 0 || _scanItemsRefreshDatagridObject.AvailableExistingCount > 0)
                {
                    HasExistingOrDeleted = true;
                }
                else
                {
                    HasExistingOrDeleted = false;
                }
            }
        }
        ScanItemsRefreshDatagridHelper _scanItemsRefreshDatagridObject;

        /// <summary>
        /// The command is created once and cached. A root node, with no Parent, ignores clicks, so
        /// only nested nodes toggle their expansion.
        /// </summary>
        public ICommand ClickCommand => _clickCommand ?? (_clickCommand = new RelayCommand(() =>
        {
            if (Parent == null) return;
            IsExpanded = !IsExpanded;
        }));

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public bool IsSelectable
        {
            get
            {
                // While Count is null, the stored flag decides. Once Count is known, a node with
                // zero items is never selectable, whatever was assigned. Because the constructor
                // sets Count to 0, a new node reports false until Count becomes non-zero or null.
                if (!Count.HasValue)
                    return _isSelectable;
                return Count.Value != 0;
            }
            set { Set(() => IsSelectable, ref _isSelectable, value); }
        }

        private bool _isItemCountRequired=true;
        public bool IsItemCountRequired
        {
            get { return _isItemCountRequired; }
            set
            {
                Set(() => IsItemCountRequired, ref _isItemCountRequired, value);
            }
        }

        private bool _isCheckBoxRequired=true;
        public bool IsCheckboxRequired
        {
            get { return _isCheckBoxRequired; }
            set
            {
                Set(() => IsCheckboxRequired, ref _isCheckBoxRequired, value);
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }
        
        public bool IsScanningForDataTypeCompleted { get; set; }
        public bool AreDisplayOptionsAvailable
        {
            get { return _areDisplayOptionsAvailable; }
            set { Set(() => AreDisplayOptionsAvailable, ref _areDisplayOptionsAvailable, value); }
        }

        public bool AreDisplayTypeOptionsAvailable
        {
            get { return _areDisplayTypeOptionsAvailable; }
            protected set { Set(() => AreDisplayTypeOptionsAvailable, ref _areDisplayTypeOptionsAvailable, value); }
        }

        public bool AreExportAndRestoreOptionsAvailable
        {
            get { return _areExportAndRestoreOptionsAvailable; }
            protected set { Set(() => AreExportAndRestoreOptionsAvailable, ref _areExportAndRestoreOptionsAvailable, value); }
        }
        public int AvailableExistingCount
        {
            get { return _availableExistingCount; }
            set
            {
                Set(() => AvailableExistingCount, ref _availableExistingCount, value);
                // The flag is only ever raised here, never cleared, so dropping the count back to
                // 0 leaves HasExistingOrDeleted true.
                if (!_hasExistingOrDeleted && _availableExistingCount > 0)
                {
                    HasExistingOrDeleted = true;
                }
            }
        }

        public int AvailableDeletedCount
        {
            get { return _availableDeletedCount; }
            set
            {
                Set(() => AvailableDeletedCount, ref _availableDeletedCount, value);
                if (!_hasExistingOrDeleted && _availableDeletedCount > 0)
                {
                    HasExistingOrDeleted = true;
                }
            }
        }

        private bool _hasExistingOrDeleted;
        public bool HasExistingOrDeleted
        {
            get { return _hasExistingOrDeleted; }
            set { Set(() => HasExistingOrDeleted, ref _hasExistingOrDeleted, value); }
        }

        public int ExistingTrialCount
        {
            get { return _existingTrialCount; }
            set
            {
                // Caps the value at 20: assigning 37 stores 20. Values of 20 or less, negatives
                // included, are stored unchanged.
                value = value > 20 ? 20 : value;
                Set(() => ExistingTrialCount, ref _existingTrialCount, value);
            }
        }

        public int DeletedTrialCount
        {
            get { return _deletedTrialCount; }
            set
            {
                // Caps the value at 5: assigning 8 stores 5, while 3 or a negative value is stored
                // as given.
                value = value > 5 ? 5 : value;
                Set(() => DeletedTrialCount, ref _deletedTrialCount, value);
            }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            // Routes through SetIsChecked with both directions enabled, so a change from the view
            // reaches the leaves, the child nodes and the ancestors.
            set { SetIsChecked(value, true, true); }
        }

        public DisplayTypes DisplayType
        {
            get { return _displayType; }
            set { Set(() => DisplayType, ref _displayType, value); }
        }

        #region Filters
        public string TextFilter
        {
            get { return _textFilter; }
            // Set reports true only for an actual change, so assigning the same text again does
            // not re-run the filter.
            set { if (Set(() => TextFilter, ref _textFilter, value)) Filter(); }
        }

        public DateTimeRange DateTimeFilter
        {
            get { return _dateTimeFilter; }
            set { if (Set(() => DateTimeFilter, ref _dateTimeFilter, value)) Filter(); }
        }

        public DeletedExistingTypes DeletedExistingFilter
        {
            get
            {
                return _deletedExistingFilter;
            }
            set
            {
                if (_deletedExistingFilter == value)
                    return;
                if (Set(() => DeletedExistingFilter, ref _deletedExistingFilter, value))
                    Filter();
            }
        }
        #endregion
        #region Sorting
        public CustomSorter Sorting
        {
            get { return _sorting; }
            set
            {
                if (_sorting == value)
                    return;
                // The new sorter is handed to Sort, which in this class only refreshes the items
                // and counts.
                if (Set(() => Sorting, ref _sorting, value))
                    Sort(value);
            }
        }
        #endregion

        /// <summary>
        /// The flat leaf list behind paging and the checked-state tallies. FetchCount, FetchRange
        /// and UpdateCheckedState enumerate it without a null check, so it must be assigned before
        /// they run.
        /// </summary>
        public List<ScanItemWithChildrenViewModelBase<BasicData>> AllScanItems { get; set; }
        /// <summary>
        /// These size and count values are virtual and default to zero. RefreshItemsAndCounts
        /// copies ItemsCount into Count.
        /// </summary>
        public virtual int ItemsCount => 0;
        public virtual int SelectedItemsCount => 0;
        public virtual ulong SelectedItemsDataSize { get; } = 0;
        public virtual ulong ItemsDataSize { get; } = 0;

        public int? Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }
        public Type Type { get; set; }
        public bool IsSubfolder { get; protected set; }

        public string Header
        {
            get { return _header; }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        public bool IsItemSourceNull
        {
            get { return _isItemSourceNull; }
            set { Set(() => IsItemSourceNull, ref _isItemSourceNull, value); }
        }
        public ObservableCollection<ScanItemsViewModelBase> Items { get; }
        public ScanItemsViewModelBase Parent { get; set; }
        VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>> _scanItems;
        public VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>> ScanItems
        {
            get { return _scanItems; }
            set { Set(() => ScanItems, ref _scanItems, value); }
        }

        public ScanItemsViewModelBase(ILogger logger) : base(logger)
        {
            // IsChecked is assigned before Items is created and while AllScanItems and Parent are
            // still null. SetIsChecked therefore skips leaves, children and parent here, and only
            // stores the value and raises the change.
            IsChecked = true;
            IsSelectable = true;
            IsCheckboxRequired = true;
            IsItemCountRequired = true;
            AreDisplayOptionsAvailable = true;
            AreDisplayTypeOptionsAvailable = true;
            AreExportAndRestoreOptionsAvailable = true;
            Items = new ObservableCollection<ScanItemsViewModelBase>();
            Count = 0;
            HasExistingOrDeleted = false;
        }

        public int FetchCount()
        {
            return AllScanItems.Count;
        }

        /// <summary>
        /// Skip and Take clamp to the list. Example: startIndex 40 and pageCount 20 on 50 items
        /// returns items 40 to 49, and a start past the end returns an empty list. overallCount
        /// always reports the full list size.
        /// </summary>
        public IList<ScanItemWithChildrenViewModelBase<BasicData>> FetchRange(int startIndex, int pageCount, out int overallCount)
        {
            var result = AllScanItems.Skip(startIndex).Take(pageCount).ToList();
            overallCount = FetchCount();
            return result;
        }

        ///<summary>
        /// Applies the given filters to all child items of the Scan tree.
        ///</summary>
        public void ApplyFilters(string textFilter, DateTimeRange dateTimeFilter,SizeParameters sizeFilter=null)
        {
            // Child nodes are filtered first, recursively, even when this node's own filters are
            // unchanged and the method returns early below.
            foreach (var scanItems in Items)
                scanItems.ApplyFilters(textFilter, dateTimeFilter, sizeFilter);
            // A size filter counts as a match only when it equals the size argument.
            if (_textFilter == textFilter && Equals(_dateTimeFilter, dateTimeFilter) && Equals(_sizeFilter, sizeFilter))
                return;
            // _sizeFilter has no notifying property, so a size-only change would not trigger
            // anything through the setters below; Filter is called explicitly for that case. When
            // the text or date changed, their setters run Filter instead, once for each one that
            // changed.
            var onlySizeChanged = _textFilter == textFilter && Equals(_dateTimeFilter, dateTimeFilter);
            // The size is stored before the date and text setters run, so any Filter they trigger
            // already sees the new size.
            _sizeFilter = sizeFilter;
            DateTimeFilter = dateTimeFilter;
            TextFilter = textFilter;
            if (onlySizeChanged)
                Filter();
        }

        public virtual void RefreshItemsAndCounts()
        {
            // The refresh hook runs first, so ItemsCount and the checked tallies read the list it
            // leaves behind. IsSelectable is raised by hand because its getter depends on Count,
            // while the Count setter only notifies Count.
            RefreshScanItems();
            Count = ItemsCount;
            UpdateCheckedState();
            UpdateTree();
            this.RaisePropertyChanged(() => IsSelectable);
        }

        protected virtual void Filter()
        {
            RefreshItemsAndCounts();
            // True exactly when the refreshed Count is 0.
            IsItemSourceNull = Count == 0 ? true : false;
        }

        protected virtual void Sort(CustomSorter customSorter)
        {
            RefreshItemsAndCounts();
        }

        /// <summary>
        /// This method and the other empty virtual methods below do nothing in this class; calling
        /// them has no effect unless an override exists.
        /// </summary>
        public virtual void EnsureTrialFlag(IEnumerable<ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {
        }

        public virtual void RefreshAfterActivation()
        {
        }

        public virtual void RefreshCountExistingAndDeleted()
        {

        }

        public virtual void CheckAllItems(IEnumerable<ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {

        }

        public virtual void SetSelectedItem(ScanItemWithChildrenViewModelBase<BasicData> selectedItem)
        {

        }

        CustomSorter _sorting;
        public bool _isItemSourceNull=false;

        protected virtual void RefreshScanItems()
        {
        }

        void SetIsChecked(bool? value, bool updateNested, bool updateRoot)
        {
            // This equality guard ends the recursion. A parent pushing a value a child already
            // holds, or a child reporting back to a parent whose state doesn't change, stops here.
            if (value == _isChecked)
                return;

            _isChecked = value;

            // An indeterminate (null) value is never pushed to leaves. Only true or false
            // overwrites every checkable leaf, after which one count message is sent.
            if (value.HasValue && AllScanItems != null)
            {
                foreach (var item in AllScanItems.OfType<ICheckableItemViewModel>())
                {
                    if (item != null)
                        item.IsChecked = value;
                }
                NotifyMainViewModelAboutCountChanges();
            }
            // Children are updated with updateRoot false, so none of them asks this node to
            // recompute while it is still pushing its value down.
            if (updateNested)
                if (_isChecked.HasValue)
                    if (Items != null)
                        foreach (var model in Items)
                        {
                            // Drill into the tree
                            model.SetIsChecked(_isChecked, true, false);
                        }
            // Upward step, traced: checking node A while its sibling B stays unchecked sets A's
            // leaves and children to true. The parent then sees A true and B false, becomes null,
            // and passes null further up without touching its own leaves.
            if (updateRoot)
                Parent?.EnsureCheckedState();
            RaisePropertyChanged(() => IsChecked);
        }

        protected void UpdateTree()
        {
            // Makes the parent update its state
            Parent?.EnsureCheckedState();

            // Drill into the tree
            EnsureChildrenCheckedState();
        }

        protected void UpdateCheckedState()
        {
            // Only leaves implementing ICheckableItemViewModel are tallied. The result is written
            // to _isChecked directly rather than through SetIsChecked, so nothing is pushed to
            // leaves or parents. Example: 4 of 4 checked gives true, 2 checked and 2 unchecked
            // gives null, and an empty list gives true because 0 equals 0.
            var countFull = AllScanItems.OfType<ICheckableItemViewModel>().Count();
            var countSelected = AllScanItems.OfType<ICheckableItemViewModel>().Count(x => x.IsChecked == true);
            var countNone = AllScanItems.OfType<ICheckableItemViewModel>().Count(x => x.IsChecked == false);

            if (countSelected == countFull)
                _isChecked = true;
            else if (countNone == countFull)
                _isChecked = false;
            else
                _isChecked = null;
            RaisePropertyChanged(() => IsChecked);
            NotifyMainViewModelAboutCountChanges();
        }

        private void EnsureChildrenCheckedState()
        {
            // Depth-first: each child recounts from its own leaves before its descendants do.
            foreach (var item in Items)
            {
                item.UpdateCheckedState();
                // Do this for all children as well
                item.EnsureChildrenCheckedState();
            }
        }

        void EnsureCheckedState()
        {
            // Compares direct children only. If all agree, the node takes their value; any
            // difference gives null, and a node with no children also gets null. SetIsChecked then
            // runs without updateNested, so the result is not pushed back down but still moves on
            // to the grandparent.
            bool? commonState = null;
            for (int i = 0; i < Items.Count; i++)
                if (i == 0)
                    commonState = Items[i].IsChecked;
                else if (commonState != Items[i].IsChecked)
                {
                    commonState = null;
                    break;
                }
            SetIsChecked(commonState, false, true);
        }

        protected void NotifyMainViewModelAboutCountChanges()
        {
            // The message is built with no arguments and sent after each checked-state change or
            // recount.
            MessengerInstance.Send(new RecalculateItemsCountMessage());
        }

        public virtual void OnScanItemsEntered()
        {
        }

        public virtual void OnScanItemsExited(ScanItemsViewModelBase vmb)
        {
            // Report view models keep their filters. Any other node being left has its
            // deleted/existing filter reset to the enum default and its text filter cleared. Each
            // reset re-runs that node's Filter only if the value actually changed.
            if (vmb is ScanReportViewModel || vmb is ScanRestrictionCodeReportViewModel)
                return;
            vmb.DeletedExistingFilter = default(DeletedExistingTypes);
            vmb.TextFilter = null;
        }
    }
}
