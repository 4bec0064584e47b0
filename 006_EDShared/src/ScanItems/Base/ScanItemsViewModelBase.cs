/*
 * Base view model for one node in a tree of scan result categories. It holds a flat list of found
 * items, pages them to a virtualizing grid, filters and sorts them, and keeps a three-state
 * checkbox in step with both its nested nodes and its parent. Text, date, deleted/existing and
 * sort changes all lead into RefreshItemsAndCounts, which derived classes hook through
 * RefreshScanItems and ItemsCount. Check state flows down through SetIsChecked and back up through
 * EnsureCheckedState. Each change is broadcast over the messenger so that listeners can recount
 * without rebuilding the tree.
 */
using ED.Shared.Data;
using ED.Shared.Infrastructure;
using ED.Shared.Messages;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils.Enums;
using ZALNETRO.Utils.Virtualization;
using ZALNETRO.Utils.Virtualization.EntityFilter;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ED.Shared.ScanItems.Base
{
    /// <summary>
    /// Implements IItemsProvider over AllScanItems, so a virtualizing collection can page through
    /// it with FetchCount and FetchRange.
    /// </summary>
    public class ScanItemsViewModelBase : CommonViewModel, IItemsProvider<ScanItemWithChildrenViewModelBase<BasicData>>
    {
        bool _isItemCountRequired = true;
        bool _isCheckBoxRequired = true;
        bool? _isChecked;
        bool _isExpanded;
        bool _isSelected;
        bool _isSelectable;
        bool _isLoading;
        /// <summary>
        /// Null means no count is known; in that case IsSelectable falls back to its own stored
        /// flag.
        /// </summary>
        int? _count;
        bool _areDisplayOptionsAvailable;
        bool _areDisplayTypeOptionsAvailable;
        bool _areExportAndRestoreOptionsAvailable;

        /// <summary>
        /// The trial counts are capped by their setters at 20 existing and 5 deleted items.
        /// </summary>
        int _existingTrialCount;
        int _availableExistingCount;
        int _availableDeletedCount;
        int _deletedTrialCount;
        int _currentNumberOfRecoveredItems;
        int _currentNumberOfRetrievedItems;

        DisplayTypes _displayType;
        ICommand _clickCommand;
        string _textFilter;
        DateTimeRange _dateTimeFilter;

        // Unselected (no choice made) shows deleted and existing items alike.
        DeletedExistingTypes _deletedExistingFilter = DeletedExistingTypes.Unselected;
        /// <summary>
        /// Written only by ApplyFilters, directly and without change notification, so storing a new
        /// size does not by itself start a Filter pass.
        /// </summary>
        protected SizeParameters _sizeFilter;
        string _header;
        ScanItemsRefreshDatagridHelper _scanItemsRefreshDatagridObject;
        VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>> _scanItems;
        bool _hasExistingOrDeleted;
        CustomSorter _sorting;

        public bool _isItemSourceNull;
        /// <summary>
        /// The assigned value must not be null, because the setter reads the helper's counts
        /// straight after storing it.
        /// </summary>
        public ScanItemsRefreshDatagridHelper ScanItemsRefreshDatagridObject
        {
            get { return _scanItemsRefreshDatagridObject; }
            set
            {
                Set(() => ScanItemsRefreshDatagridObject, ref _scanItemsRefreshDatagridObject, value);
                // Unlike the count setters below, this setter can also clear HasExistingOrDeleted,
                // which happens when both counts are zero.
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

        public ICommand ClickCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _clickCommand
                    ?? (_clickCommand = new RelayCommand(() =>
                    {
                        // Only nested nodes toggle; a root node without a Parent ignores the click
                        // and keeps its expansion state.
                        if (Parent == null)
                            return;

                        IsExpanded = !IsExpanded;
                    }));
            }
        }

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
            // A known count decides: zero items means not selectable and any other count means
            // selectable. The stored flag matters only while Count is null. Because the
            // constructor sets Count to 0 after IsSelectable = true, a fresh node reports false.
            get { return Count.HasValue ? Count.Value != 0 : _isSelectable; }
            set { Set(() => IsSelectable, ref _isSelectable, value); }
        }

        public bool IsItemCountRequired
        {
            get { return _isItemCountRequired; }
            set { Set(() => IsItemCountRequired, ref _isItemCountRequired, value); }
        }

        public bool IsCheckboxRequired
        {
            get { return _isCheckBoxRequired; }
            set { Set(() => IsCheckboxRequired, ref _isCheckBoxRequired, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }

        /// <summary>
        /// Plain auto-property, so changing it raises no PropertyChanged.
        /// </summary>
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
                // These count setters can only raise HasExistingOrDeleted to true, never clear it;
                // dropping a count back to zero leaves it set.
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
                // Example: 35 is stored as 20. Values of 20 or less, including negative ones, pass
                // unchanged.
                value = value > 20 ? 20 : value;
                Set(() => ExistingTrialCount, ref _existingTrialCount, value);
            }
        }

        public int DeletedTrialCount
        {
            get { return _deletedTrialCount; }
            set
            {
                // Example: 8 is stored as 5, and 3 stays 3.
                value = value > 5 ? 5 : value;
                Set(() => DeletedTrialCount, ref _deletedTrialCount, value);
            }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            // Goes through SetIsChecked with both nested and root updates, so a checkbox click
            // spreads down to child nodes and up to the parent.
            set { this.SetIsChecked(value, true, true); }
        }

        public DisplayTypes DisplayType
        {
            get { return _displayType; }
            set { Set(() => DisplayType, ref _displayType, value); }
        }

        // Filtrating
        public string TextFilter
        {
            get { return _textFilter; }
            set
            {
                // Only a real change refilters; assigning the same text does nothing.
                if (Set(() => TextFilter, ref _textFilter, value))
                {
                    this.Filter();
                }
            }
        }

        public DateTimeRange DateTimeFilter
        {
            get { return _dateTimeFilter; }
            set
            {
                if (Set(() => DateTimeFilter, ref _dateTimeFilter, value))
                {
                    Filter();
                }
            }
        }

        public DeletedExistingTypes DeletedExistingFilter
        {
            get { return _deletedExistingFilter; }
            set
            {
                // Repeating the current choice returns early, so no notification is raised and no
                // filter pass runs.
                if (_deletedExistingFilter == value)
                    return;

                if (Set(() => DeletedExistingFilter, ref _deletedExistingFilter, value))
                {
                    Filter();
                }
            }
        }

        // Sorting
        public CustomSorter Sorting
        {
            get { return _sorting; }
            set
            {
                // Assigning the same instance returns at once, so Set is not called and no re-sort
                // happens.
                if (ReferenceEquals(_sorting, value))
                    return;

                if (Set(() => Sorting, ref _sorting, value))
                {
                    Sort(value);
                }
            }
        }

        /// <summary>
        /// Flat list that paging, counting and checking all work from. FetchCount, FetchRange and
        /// UpdateCheckedState read it without a null check, so it must be assigned before any of
        /// them runs.
        /// </summary>
        public List<ScanItemWithChildrenViewModelBase<BasicData>> AllScanItems { get; set; }

        /// <summary>
        /// Zero by default. RefreshItemsAndCounts copies ItemsCount into Count, so a derived class
        /// that does not override it always ends up with Count 0.
        /// </summary>
        public virtual int ItemsCount { get { return 0; } }

        public virtual int SelectedItemsCount { get { return 0; } }

        public virtual ulong SelectedItemsDataSize { get { return 0; } }

        public virtual ulong ItemsDataSize { get { return 0; } }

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
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Nested child nodes; SetIsChecked, EnsureCheckedState and EnsureChildrenCheckedState all
        /// walk this collection.
        /// </summary>
        public ObservableCollection<ScanItemsViewModelBase> Items { get; }
        /// <summary>
        /// Null for a root node; ClickCommand and the upward check propagation both test for that.
        /// </summary>
        public ScanItemsViewModelBase Parent { get; set; }

        public VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>> ScanItems
        {
            get { return _scanItems; }
            set
            {
                Set(() => ScanItems, ref _scanItems, value);
            }
        }

        public bool IsItemSourceNull
        {
            get { return _isItemSourceNull; }
            set { Set(() => IsItemSourceNull, ref _isItemSourceNull, value); }
        }

        public ScanItemsViewModelBase(ILogger logger)
            : base(logger)
        {
            // Defaults
            IsChecked = true;
            IsSelectable = true;
            IsCheckboxRequired = true;
            IsItemCountRequired = true;
            AreDisplayOptionsAvailable = true;
            AreDisplayTypeOptionsAvailable = true;
            AreExportAndRestoreOptionsAvailable = true;

            // Created only after IsChecked = true has already run SetIsChecked. That call copes
            // with Items being null: it checks for null before the nested update, and with a true
            // value it never reaches the later loop over Items.
            Items = new ObservableCollection<ScanItemsViewModelBase>();
            Count = 0;
            HasExistingOrDeleted = false;
        }

        public int FetchCount()
        {
            return AllScanItems.Count;
        }

        public IList<ScanItemWithChildrenViewModelBase<BasicData>> FetchRange(int startIndex, int pageCount, out int overallCount)
        {
            // Example: with 50 items, startIndex 40 and pageCount 20 return the last 10. A start
            // past the end returns an empty list. overallCount is always the full AllScanItems
            // length.
            var scanItems = AllScanItems.Skip(startIndex).Take(pageCount).ToList();
            overallCount = FetchCount();

            return scanItems;
        }

        public void ApplyFilters(string textFilter, DateTimeRange dateTimeFilter, SizeParameters sizeFilter = null)
        {
            // Child nodes are updated first and always, even when this node's own filters are
            // unchanged and it returns early below.
            foreach (var childFolder in Items)
            {
                childFolder.ApplyFilters(textFilter, dateTimeFilter, sizeFilter);
            }

            if (_textFilter == textFilter)
            {
                // A null current value matches only a null new value; a non-null current value is
                // compared with Equals.
                if ((_dateTimeFilter == null && dateTimeFilter == null) || (_dateTimeFilter != null && _dateTimeFilter.Equals(dateTimeFilter)))
                {
                    if ((_sizeFilter == null && sizeFilter == null) || (_sizeFilter != null && _sizeFilter.Equals(sizeFilter)))
                        return;
                }
            }
            // The date filter is assigned before the text filter, and each changed value triggers
            // its own Filter pass. Changing both therefore refreshes twice; a new size alone
            // refilters once.
            var onlySizeChanged = _textFilter == textFilter && Equals(_dateTimeFilter, dateTimeFilter);
            // Stored before the property setters run, so any Filter pass they trigger already sees
            // the new size.
            _sizeFilter = sizeFilter;
            DateTimeFilter = dateTimeFilter;
            TextFilter = textFilter;
            if (onlySizeChanged) Filter();
        }

        public virtual void RefreshItemsAndCounts()
        {
            // Order matters here. Items are rebuilt first, Count then copies ItemsCount, and this
            // node's checkbox is recomputed from its items. After that the parent and the nested
            // nodes are reconciled. Finally IsSelectable is announced again, because it is derived
            // from Count.
            RefreshScanItems();
            Count = ItemsCount;
            UpdateCheckedState();
            UpdateTree();
            RaisePropertyChanged(() => IsSelectable);
        }

        protected virtual void Filter()
        {
            RefreshItemsAndCounts();
            // Example: a filter that leaves no items makes ItemsCount, and so Count, 0, which sets
            // IsItemSourceNull to true.
            this.IsItemSourceNull = this.Count == 0 ? true : false;
        }

        protected virtual void Sort(CustomSorter customSorter)
        {
            // The base ignores customSorter and just refreshes; when Sorting calls this, the new
            // sorter is already stored.
            RefreshItemsAndCounts();
        }

        /// <summary>
        /// Empty hooks in the base; derived classes supply the behaviour.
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

        /// <summary>
        /// Called first by RefreshItemsAndCounts; an override rebuilds the item list here before
        /// the counts are taken.
        /// </summary>
        protected virtual void RefreshScanItems()
        {
        }

        /// <summary>
        /// Central check-state setter. updateNested pushes a definite value into child nodes, and
        /// updateRoot asks the parent to recompute from its children. Item-level checks are pushed
        /// only for true or false, never for null.
        /// </summary>
        void SetIsChecked(bool? value, bool updateNested, bool updateRoot)
        {
            // Returning on an unchanged value ends the walk. The parent's EnsureCheckedState calls
            // back into SetIsChecked, and calls made on child nodes from here pass updateRoot
            // false.
            if (_isChecked == value)
                return;

            this._isChecked = value;

            if (value.HasValue && this.AllScanItems != null)
            {
                foreach (var item in this.AllScanItems.OfType<ICheckableItemViewModel>())
                {
                    if (item != null)
                    {
                        item.IsChecked = value;
                    }
                }

                // The count message is sent only when items were actually changed, that is for a
                // non-null value with AllScanItems present.
                NotifyMainViewModelAboutCountChanges();
            }

            if (updateNested)
            {
                if (_isChecked != null && this.Items != null)
                {
                    foreach (var item in this.Items)
                    {
                        // updateRoot is false here, so child nodes do not call back up into this
                        // node while it is still setting them.
                        item.SetIsChecked(this._isChecked, true, false);
                    }
                }
            }

            if (updateRoot)
            {
                if (this.Parent != null)
                {
                    // The parent recomputes from all of its child nodes. That can make it true,
                    // false or mixed, and the change continues upward.
                    this.Parent.EnsureCheckedState();
                }
            }

            RaisePropertyChanged(() => IsChecked);

            // A true value is reported at once. Otherwise nested nodes are searched for any
            // checked item, or any checked child of an item.
            if (_isChecked == true)
            {
                MessengerInstance.Send(new ItemCheckedInScanItemsMessage(_isChecked.Value));
            }
            else
            {
                var innerChecked = false;

                foreach (var item in Items)
                {
                    // Only nested nodes in Items are searched, not this node's own AllScanItems,
                    // and each nested node's AllScanItems must be non-null here.
                    innerChecked = item.AllScanItems
                        .OfType<ICheckableItemViewModel>()
                        .Any(x => x.IsChecked == true);

                    innerChecked |= item.AllScanItems
                        .SelectMany(y => y.AllChildren)
                        .Any(x => x.IsChecked == true);

                    if (innerChecked)
                    {
                        break;
                    }
                }

                // Example: a node with no nested nodes sends false whenever its state becomes
                // false or mixed.
                MessengerInstance.Send(new ItemCheckedInScanItemsMessage(innerChecked));
            }
        }

        protected void UpdateTree()
        {
            // Reconciles upward first, then downward through every nested node.
            if (this.Parent != null)
            {
                this.Parent.EnsureCheckedState();
            }

            EnsureChildrenCheckedState();
        }

        protected void UpdateCheckedState()
        {
            // All three counts use the same ICheckableItemViewModel filter, so they are
            // comparable. An empty list gives 0 == 0 and so true. Example: with 3 items, 2 checked
            // and 1 unchecked, neither count reaches 3, so the state becomes null (mixed).
            var notNullCount = AllScanItems.OfType<ICheckableItemViewModel>().Count();
            var trueCount = AllScanItems.OfType<ICheckableItemViewModel>().Count(x => x.IsChecked == true);
            var falseCount = AllScanItems.OfType<ICheckableItemViewModel>().Count(x => x.IsChecked == false);

            if (trueCount == notNullCount)
            {
                // ALL CHILDREN are true - PARENT IS true
                _isChecked = true;
            }
            else if (falseCount == notNullCount)
            {
                // ALL CHILDREN are false - PARENT IS false
                _isChecked = false;
            }
            else
            {
                _isChecked = null;
            }

            // The field is written directly, so unlike SetIsChecked nothing is pushed into items
            // or nested nodes here.
            RaisePropertyChanged(() => IsChecked);
            NotifyMainViewModelAboutCountChanges();
        }

        void EnsureChildrenCheckedState()
        {
            foreach (var item in Items)
            {
                // Each nested node first recomputes from its own items and then recurses, so the
                // whole subtree is refreshed from the top down.
                item.UpdateCheckedState();
                item.EnsureChildrenCheckedState();
            }
        }

        void EnsureCheckedState()
        {
            // Takes the value shared by all nested nodes and turns null at the first disagreement;
            // for example true, true, null gives null. With no nested nodes it stays null, so this
            // node is marked mixed.
            bool? isChecked = null;

            for (var i = 0; i < Items.Count; i++)
            {
                var current = Items[i].IsChecked;
                if (i == 0)
                {
                    isChecked = current;
                }
                else if (isChecked != current)
                {
                    isChecked = null;
                    break;
                }
            }

            // updateNested is false because the value came from the children and must not be
            // pushed back to them; updateRoot true keeps the walk going upward.
            SetIsChecked(isChecked, false, true);
        }

        protected void NotifyMainViewModelAboutCountChanges()
        {
            // Update counts only (not the whole tree)
            MessengerInstance.Send(new RecalculateItemsCountMessage());
        }

        public virtual void OnScanItemsEntered()
        {
        }

        public virtual void OnScanItemsExited(ScanItemsViewModelBase vmb)
        {
            // Each reset that differs from the node's current value runs its own Filter pass;
            // TextFilter changes only if it was not already null.
            vmb.DeletedExistingFilter = DeletedExistingTypes.Unselected;
            vmb.TextFilter = null;
        }

        /// <summary>
        /// Snapshot of counts for the grid. ItemState only moves from Disabled (no data) to Enabled, and a
        /// later zero count never resets it.
        /// </summary>
        public class ScanItemsRefreshDatagridHelper
        {
            long _availableExistingCount { get; set; }
            long _availableDeletedCount { get; set; }
            public long AvailableExistingCount
            {
                get { return _availableExistingCount; }
                set
                {
                    _availableExistingCount = value;
                    if (ItemState == ItemStateEnum.Disabled)
                    {
                        if (_availableExistingCount > 0)
                            ItemState = ItemStateEnum.Enabled;
                    }
                }
            }
            public long AvailableDeletedCount
            {
                get { return _availableDeletedCount; }
                set
                {
                    _availableDeletedCount = value;
                    if (ItemState == ItemStateEnum.Disabled)
                    {
                        if (_availableDeletedCount > 0)
                            ItemState = ItemStateEnum.Enabled;
                    }
                }
            }

            public ZALNETRO.Enums.RecoveryLibWrapper.ScanType Type { get; set; }
            public string Header { get; set; }
            public ItemStateEnum ItemState { get; set; }

            public ScanItemsRefreshDatagridHelper()
            {
                ItemState = ItemStateEnum.Disabled;
            }
        }
    }
}
