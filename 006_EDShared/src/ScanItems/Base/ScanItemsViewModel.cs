/*
 * Keeps one category of scanned phone data as a filtered, sorted and paged list for a WPF view.
 * Raw scan results stay in ScItems. Filter runs FilterItems on a pool thread to apply the
 * deleted/existing, date, text and size stages, orders the result with deleted items first,
 * applies trial limits and default checks, and publishes it as AllScanItems. Sort reorders
 * AllScanItems by a column and then repeats the same publishing steps. After each change ScanItems
 * is rebuilt as a virtualizing collection whose source is this view model, and the count and size
 * properties are recomputed from AllScanItems on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using ZALNETRO.Utils.Enums;
using ZALNETRO.Utils.Virtualization;
using ED.Shared.Data;
using ED.Shared.Data.Interfaces;
using ED.Shared.Infrastructure;
using Ninject.Extensions.Logging;
using ScanType = ZALNETRO.Enums.RecoveryLibWrapper.ScanType;

namespace ED.Shared.ScanItems.Base
{
    /// <summary>
    /// Every branch keyed on Type compares it with the data classes shown here. A Type that matches
    /// none of them passes the date and text stages unchanged and is never sorted. For conversation
    /// types, messages are held as children, and counts, trial limits and filters then work on
    /// those children rather than on the conversations.
    /// </summary>
    public abstract class ScanItemsViewModel : ScanItemsViewModelBase
    {
        #region Fields

        /// <summary>
        /// Items per page and page timeout. Every VirtualizingCollection created here gets these
        /// two values, both in the constructor and in ResetItemSource.
        /// </summary>
        private const int pageSize = 100;
        private const int pageTimeout = 10000;
        private ICommand _scanItemCheckCommand;
        /// <summary>
        /// FilterItems reads only this list. Callers fill or replace it and then call
        /// RefreshFilter. AllScanItems is the derived list that the counts, Sort and ScanItems work
        /// from.
        /// </summary>
        public List<ScanItemWithChildrenViewModelBase<BasicData>> ScItems; //initial complete list returned from the scan

        #endregion

        #region Constructors

        /// <summary>
        /// A null subHeader falls back to header. The two flags decide whether Filter and Sort
        /// apply trial limits and check every item. Both flags are readonly fields, so they are
        /// fixed for the life of the object.
        /// </summary>
        protected ScanItemsViewModel(
			ILogger logger,
			ILicenseInfoViewModel licenseInfoViewModel,
			Type type, bool isSubfolder, string header, string subHeader,
            bool hasTrialBehavior = true, bool areItemsCheckedByDefault = true /*Only the calling module knows which items are to check by default*/
			) : base(logger)
		{
		    _licenseInfoViewModel = licenseInfoViewModel;
            Type = type;
            IsSubfolder = isSubfolder;
            Header = header;
            SubHeader = subHeader ?? header;
            HasTrialBehavior = hasTrialBehavior;
		    AreItemsCheckedByDefault = areItemsCheckedByDefault;
			// All three collections start out empty, so the count properties and Filter can run
			// before any scan result arrives.
			ScanItems = new VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>>(this, pageSize, pageTimeout);
            AllScanItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
            ScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
        }

	    #endregion
        #region Properties

        public ICommand ItemCheckCommand
        {
            // The command is created on first read and reused after that. In MvvmLight the second
            // argument, false, means the command does not keep this view model alive through its
            // handler.
            get { return _scanItemCheckCommand ?? (_scanItemCheckCommand = new RelayCommand(OnCheckCommand, false)); }
        }

        public override int ItemsCount
        {
            get
            {
                // Counting switches to children as soon as any top item has children, and the top
                // items themselves are then not counted. Example: two conversations with 3 and 4
                // messages give 7, and three calls without children give 3.
                return AllScanItems.Any(x => x.AllChildren.Count > 0) ? AllScanItems.SelectMany(item => item.AllChildren).Count() : AllScanItems.Count;
            }
        }

        public override int SelectedItemsCount
        {
            get
            {   
                // Only items whose IsChecked equals true are counted. It uses the same switch
                // between children and top items as ItemsCount.
                return AllScanItems.Any(x => x.AllChildren.Count > 0) ? AllScanItems.SelectMany(item => item.AllChildren).Count(item => item.IsChecked == true) : AllScanItems.Count(item => item.IsChecked == true);
            }
        }

        public override ulong SelectedItemsDataSize
        {
            get
            {
                // Each DataSize is cast to long before the sum, and the total is cast back to
                // ulong. Example: checked children of sizes 100 and 250 plus an unchecked one of
                // 400 give 350.
                return AllScanItems.Any(x => x.AllChildren.Count > 0) ? (ulong) AllScanItems.SelectMany(item => item.AllChildren).Where(item => item.IsChecked == true).Sum(x => (long) x.Item.DataSize) : (ulong) AllScanItems.Where(item => item.IsChecked == true).Sum(x => (long) x.Item.DataSize);
            }
        }

        public override ulong ItemsDataSize
        {
            get
            {
                // Same switch as above, but without the checked condition, so the three sizes in
                // the previous example give 750.
                return AllScanItems.Any(x => x.AllChildren.Count > 0) ? (ulong) AllScanItems.SelectMany(item => item.AllChildren).Sum(x => (long) x.Item.DataSize) : (ulong) AllScanItems.Sum(x => (long) x.Item.DataSize);
            }
        }

        internal void OnCheckCommand()
        {
            // Handler of ItemCheckCommand. The checked state is updated before the tree is
            // updated.
            UpdateCheckedState();
            UpdateTree();
        }

        public string SubHeader { get; set; }

        #endregion
		public void ClearItems()
		{
            // Invoke is synchronous, so the caller waits until the work is done on the UI thread.
            // Both lists are replaced rather than cleared, so any reference to the old lists taken
            // earlier keeps the old contents.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() =>
            {
                ScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                AllScanItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                ResetItemSource();
                // AllScanItems is empty at this point, so the existing and deleted counts both
                // drop to zero before the final refresh.
                RefreshCountExistingAndDeleted();
                RefreshItemsAndCounts();
            }));
	    }

        /// <summary>
        /// Shows ScItems again through the current filters, once scanned items were added to it.
        /// </summary>
        public void RefreshFilter() => Filter();


        #region Private Fields

        /// <summary>
        /// Used only for its IsTrialMode flag, which EnsureTrialFlag reads.
        /// </summary>
        private ILicenseInfoViewModel _licenseInfoViewModel;
        private readonly bool HasTrialBehavior;
        private readonly bool AreItemsCheckedByDefault; 

        #endregion

        #region SelectedItem Property

        private DataWrapper<ScanItemWithChildrenViewModelBase<BasicData>> _selectedItem;

        public DataWrapper<ScanItemWithChildrenViewModelBase<BasicData>> SelectedItem
        {
            get { return _selectedItem; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the value
            // differs from the current one.
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }

		#endregion SelectedItem Property

		#region SelectedIndex Field

		private int _selectedIndex;

        #endregion SelectedIndex Field
        #region Overriden Methods

        /// <summary>
        /// This only sets IsChecked to true and never clears it. When children exist, both the top
        /// items and every child are checked. ToList materializes each sequence so that the setter
        /// runs once for each element.
        /// </summary>
        public override void CheckAllItems(IEnumerable<ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {
            if (allItems.Any(x => x.AllChildren.Count > 0))
            {
                allItems.ToList().ForEach(x => x.IsChecked = true);
                allItems.SelectMany(item => item.AllChildren).ToList().ForEach(y => y.IsChecked = true);
            }
            else
            {
                allItems.ToList().ForEach(x => x.IsChecked = true);
            }
        }

        /// <summary>
        /// Clears IsTrial on every top item and every child, then calls Filter, which rebuilds
        /// AllScanItems. During that rebuild EnsureTrialFlag sets flags again only while
        /// IsTrialMode is still true.
        /// </summary>
        public override void RefreshAfterActivation()
        {
            // With no items there is nothing to clear, and Filter is not run.
            if (AllScanItems.Count == 0) return;

            if (AllScanItems.Any(x => x.AllChildren.Count > 0))
            {
                AllScanItems.ForEach(x => x.IsTrial = false);
                AllScanItems.SelectMany(item => item.AllChildren).ToList().ForEach(x => x.IsTrial = false);
            }
            else
            {
                AllScanItems.ForEach(x => x.IsTrial = false);
            }
            Filter();
        }

        /// <summary>
        /// Walks the items in list order. Every deleted item after the fifth and every existing
        /// item after the twentieth is flagged, so the first five deleted and the first twenty
        /// existing items stay open. It only sets IsTrial and never clears it. Example: 8 deleted
        /// and 22 existing items, in any interleaving, flag deleted items 6 to 8 and existing items
        /// 21 and 22.
        /// </summary>
        public override void EnsureTrialFlag(IEnumerable<ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {
            if (!_licenseInfoViewModel.IsTrialMode) return;

            var deletedCount = 0;
            var existingCount = 0;
            // When children exist, the limits count messages across all conversations, not
            // conversations.
            if (allItems.Any(x => x.AllChildren.Count > 0))
            {
                allItems.SelectMany(item => item.AllChildren).ToList().ForEach(x =>
                {
                    if (x.Item.IsRemoved)
                    {
                        deletedCount++;
                        if (deletedCount > 5) x.IsTrial = true;
                    }
                    else
                    {
                        existingCount++;
                        if (existingCount > 20) x.IsTrial = true;
                    }
                });
            }
            else
            {
                foreach (var s in allItems)
                {
                    if (s.Item.IsRemoved)
                    {
                        deletedCount++;
                        if (deletedCount > 5) s.IsTrial = true;
                    }
                    else
                    {
                        existingCount++;
                        if (existingCount > 20) s.IsTrial = true;
                    }
                }
            }
        }

        public override void RefreshCountExistingAndDeleted()
        {
            if (AllScanItems.Any(x => x.AllChildren.Count > 0))
            {
                // Children are counted and split by IsRemoved, so the two counts add up to
                // ItemsCount. Example: 3 deleted and 4 existing messages give an existing count of
                // 4 and a deleted count of 3.
                AvailableExistingCount = AllScanItems.SelectMany(item => item.AllChildren).Count(item => !item.Item.IsRemoved);
                AvailableDeletedCount = AllScanItems.SelectMany(item => item.AllChildren).Count(item => item.Item.IsRemoved);
            }
            else
            {
            // With no children, the same split is made over the top items.
            AvailableExistingCount = AllScanItems.Count(x => !x.Item.IsRemoved);
                AvailableDeletedCount = AllScanItems.Count(x => x.Item.IsRemoved);
            }

            // Runs only after both counts are assigned, so the notification sees the new pair.
            NotifyMainViewModelAboutCountChanges();
        }

        public void ResetItemSource()
        {
            // Clears the selection and replaces ScanItems with a new virtualizing collection, so
            // no page built for the previous list is kept. Callers assign AllScanItems before
            // calling this.
            IsItemSourceNull = false;
            SelectedItem = null;
            ScanItems = null;
            ScanItems = new VirtualizingCollection<ScanItemWithChildrenViewModelBase<BasicData>>(this, pageSize, pageTimeout);
        }

        public override void SetSelectedItem(ScanItemWithChildrenViewModelBase<BasicData> selectedItem)
        {
            if (selectedItem == null)
            {
                SelectedItem = null;
                return;
            }

            // The chosen item is wrapped directly, rather than looked up in the virtualizing
            // collection.
            var afterScanSelectedItem = new DataWrapper<ScanItemWithChildrenViewModelBase<BasicData>>(1) {Data = selectedItem};
            SelectedItem = afterScanSelectedItem;
        }


        #endregion
        #region Private Methods

        private ScanType GetScanTypeFromGenericType(Type type)
        {
            if (Type == typeof (Call)) return ScanType.CallHistory;
            if (Type == typeof (Event)) return ScanType.Calendar;
            if (Type == typeof (Contact)) return ScanType.Contacts;
            if (Type == typeof (Note)) return ScanType.Notes;
            if (Type == typeof (BrowserHistoryEntry)) return ScanType.InternetHistory;
            if (Type == typeof (Photo)) return ScanType.Photo;
            if (Type == typeof (Video)) return ScanType.Video;
            if (Type == typeof (Conversation)) return ScanType.Messages;
            if (Type == typeof (KikConversation)) return ScanType.Kik;
            if (Type == typeof (ViberConversation)) return ScanType.Viber;
            if (Type == typeof (WhatsappConversation)) return ScanType.WhatsApp;
            throw new ArgumentException("type unknown in GetScanTypeFromGenericType(Type type)");
        }


        /// <summary>
        /// Takes the first child, in AllChildren order, whose ConversationId equals the
        /// conversation's Id; this is not necessarily the child with the earliest DateStamp. Its
        /// date and a formatted date string are copied onto the conversation data. First throws
        /// when no child matches, so every conversation passed in needs at least one such child.
        /// Its Item must implement IConversationDataType and its children must implement
        /// IMessageDataType.
        /// </summary>
        private void RefreshAndSetFirstMessageDate(ScanItemWithChildrenViewModelBase<BasicData> conversation)
        {
            var firstMessage = conversation.AllChildren.First(x => ((IMessageDataType)x.Item).ConversationId == conversation.Item.Id);
            ((IConversationDataType)conversation.Item).FirstMessageDate = ((IMessageDataType)firstMessage.Item).DateStamp;
            var firstMessageTime = conversation.Item is WhatsappConversation
                ? FormatUtils.FormatDateTime(((IMessageDataType) firstMessage.Item).DateStamp, true)
                : FormatUtils.FormatDateTime(((IMessageDataType) firstMessage.Item).DateStamp, true);
            ((IConversationDataType)conversation.Item).FirstMessageDateStr = firstMessageTime;
        }

        protected override void Filter()
        {
            // Builds the filtered list on a pool thread, then finishes on the calling thread:
            // ordering, trial limits, checks, publishing and counts.
            List<ScanItemWithChildrenViewModelBase<BasicData>> filteredItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
            Dispatcher mDispatcher = Application.Current.Dispatcher;
            // FilterItems does no UI work, which is why it can run on a pool thread while the
            // calling thread waits.
            var t = System.Threading.Tasks.Task.Run(() => filteredItems = FilterItems());
            // Each Invoke at Background priority returns only after queued dispatcher work of
            // higher priority has run, so the window keeps rendering and taking input until the
            // task finishes.
            while (!t.IsCompleted)
            {
                mDispatcher.Invoke(DispatcherPriority.Background, (Action)(() =>
                {
                    return;
                }));
            }

            // Order by deleted/existing to show same order as returned list
            filteredItems = filteredItems.OrderByDescending(x => x.Item.IsRemoved).ToList();
            // Trial limits and default checks are applied after the deleted-first ordering. The
            // first five deleted items in that order are therefore the ones left open.
            if (HasTrialBehavior)
                EnsureTrialFlag(filteredItems);
            if (AreItemsCheckedByDefault)
                CheckAllItems(filteredItems);
            // AllScanItems has to be replaced before ResetItemSource, SetSelectedItem and the
            // count refresh, because all three read it.
            AllScanItems = filteredItems;
            ResetItemSource();
            // Selects the first item, or clears the selection when the filter left nothing.
            SetSelectedItem(AllScanItems.FirstOrDefault());
            RefreshCountExistingAndDeleted();
            base.Filter();
        }

        /// <summary>
        /// The three filter stages on ScItems (no UI work): the list Filter publishes, before ordering.
        /// </summary>
        protected List<ScanItemWithChildrenViewModelBase<BasicData>> FilterItems()
        {
            // The stages run in order: deleted/existing, then date, text and size, each narrowing
            // the list left by the previous one. A DeletedExistingFilter value not named in the
            // switch leaves this list empty.
            List<ScanItemWithChildrenViewModelBase<BasicData>> filteredItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                #region Filter orgLogic

                switch (DeletedExistingFilter)
                {
                    case DeletedExistingTypes.DeletedOnly:
                        // Any child anywhere in ScItems switches to the grouped path, which
                        // regroups the matching messages under new wrappers around their
                        // conversation data.
                        if (ScItems.SelectMany(item => item.AllChildren).Any())
                        {
                            // This is a lazy query, so Any and the loop below each run it again
                            // over ScItems.
                            var matchingMessages = ScItems.SelectMany(item => item.AllChildren).Where(x => x.Item.IsRemoved);
                            if (matchingMessages.Any())
                            {
                                var newScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                                foreach (var matchingMessage in matchingMessages)
                                {
                                    // First throws when no conversation in ScItems has the
                                    // message's ConversationId, so every child must belong to a
                                    // listed conversation. Example: messages with ConversationId
                                    // 7, 7 and 9 give two new wrappers, and the one for 7 holds
                                    // both messages.
                                    var conversation = ScItems.Select(x => x.Item).First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);
                                    if (newScItems.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                    {
                                        var scanItemWithChildrenViewModel = new ScanItemWithChildrenViewModelBase<BasicData>(conversation, _logger);
                                        scanItemWithChildrenViewModel.AllChildren.Add(matchingMessage);
                                        newScItems.Add(scanItemWithChildrenViewModel);
                                    }
                                    else
                                    {
                                        // Children are added in the order they were met while
                                        // walking ScItems.
                                        newScItems.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                    }
                                }
                                foreach (var s in newScItems)
                                {
                                    RefreshAndSetFirstMessageDate(s);
                                }
                                // Every kept conversation now holds only deleted messages, so it
                                // is marked removed.
                                newScItems.ForEach(y => y.Item.IsRemoved = true);
                                filteredItems = newScItems;
                            }
                        }
                        else
                        {
                            // Flat lists keep their ScItems order.
                            filteredItems = ScItems.Where(x => x.Item.IsRemoved).ToList();
                        }
                        break;
                    case DeletedExistingTypes.Both:
                    case DeletedExistingTypes.Unselected:
                        // The same wrappers are reused with their existing children; only the list
                        // holding them is new.
                        var scitemsList = ScItems.ToList();
                        if (ScItems.SelectMany(item => item.AllChildren).Any())
                        {
                            // A conversation counts as removed when any of its messages is
                            // removed. Example: 2 existing messages and 1 deleted message mark it
                            // removed, while only existing messages mark it existing.
                            scitemsList.ForEach(y => y.Item.IsRemoved = y.AllChildren.Any(x => x.Item.IsRemoved));
                            foreach (var s in scitemsList)
                            {
                                // Every conversation is passed here, so each one needs a child
                                // carrying its own Id as ConversationId, or First throws.
                                RefreshAndSetFirstMessageDate(s);
                            }
                            filteredItems = scitemsList;
                        }
                        else
                        { 
                      filteredItems = ScItems.ToList();
                        }
                        break;
                    case DeletedExistingTypes.ExistingOnly:
                        if (ScItems.SelectMany(item => item.AllChildren).Any())
                        {
                            // Mirrors the deleted branch: conversations keep only their existing
                            // messages and are marked existing at the end.
                            var matchingMessages = ScItems.SelectMany(item => item.AllChildren).Where(x => !x.Item.IsRemoved);
                            if (matchingMessages.Any())
                            {
                                var newScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                                foreach (var matchingMessage in matchingMessages)
                                {
                                    var conversation = ScItems.Select(x => x.Item).First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);
                                    if (newScItems.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                    {
                                        var scanItemWithChildrenViewModel = new ScanItemWithChildrenViewModelBase<BasicData>(conversation, _logger);
                                        scanItemWithChildrenViewModel.AllChildren.Add(matchingMessage);
                                        newScItems.Add(scanItemWithChildrenViewModel);
                                    }
                                    else
                                    {
                                        newScItems.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                    }
                                }
                                foreach (var s in newScItems)
                                {
                                    RefreshAndSetFirstMessageDate(s);
                                }
                                newScItems.ForEach(y => y.Item.IsRemoved = false);
                                filteredItems = newScItems;
                            }
                        }
                        else
                        {
                        // Flat lists keep only items that are not removed, in ScItems order.
                        filteredItems = ScItems.Where(x => !x.Item.IsRemoved).ToList();
                    }
                        break;
                }

                #endregion


                // Datefilter
                if (DateTimeFilter != null)
                {
                    // Flat types are cast to Type, which throws if an item is of another class.
                    // Surviving items are rewrapped in new view models built from the data alone;
                    // Filter applies trial flags and checks to them afterwards. Photos and videos
                    // without CreatedAt never pass a date filter.
                    if (Type == typeof (Call))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Call>()
                                .Where(y => DateTimeFilter.ContainsDateTime(y.DateTime))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Event))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Event>()
                                .Where(y => DateTimeFilter.ContainsDateTime(y.StartDate) || DateTimeFilter.ContainsDateTime(y.EndDate))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Contact))
                    {
                    }
                    else if (Type == typeof (Note))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Note>()
                                .Where(y => DateTimeFilter.ContainsDateTime(y.Date))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (BrowserHistoryEntry))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<BrowserHistoryEntry>()
                                .Where(y => DateTimeFilter.ContainsDateTime(y.LastVisitedDate))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Photo))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Photo>()
                                .Where(y => y.CreatedAt.HasValue && DateTimeFilter.ContainsDateTime(y.CreatedAt.Value))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Video))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Video>()
                                .Where(y => y.CreatedAt.HasValue && DateTimeFilter.ContainsDateTime(y.CreatedAt.Value))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if ((Type == typeof (Conversation)) || (Type == typeof (WhatsappConversation)) || (Type == typeof (KikConversation)) || (Type == typeof (ViberConversation)))
                    {
                        // Keeps messages whose DateStamp falls in the range and regroups them per
                        // conversation, as in the deleted/existing stage. A conversation with no
                        // message in range drops out.
                        var matchingMessages = filteredItems.SelectMany(item => item.AllChildren).Where(x => DateTimeFilter.ContainsDateTime(((IMessageDataType)x.Item).DateStamp));
                        if (matchingMessages.Any())
                        {
                            var newScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                            foreach (var matchingMessage in matchingMessages)
                            {
                                var conversation = filteredItems.Select(x => x.Item).First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);
                                if (newScItems.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                {
                                    var scanItemWithChildrenViewModel = new ScanItemWithChildrenViewModelBase<BasicData>(conversation, _logger);
                                    scanItemWithChildrenViewModel.AllChildren.Add(matchingMessage);
                                    newScItems.Add(scanItemWithChildrenViewModel);
                                }
                                else
                                {
                                    newScItems.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                }
                            }
                            foreach (var s in newScItems)
                            {
                                RefreshAndSetFirstMessageDate(s);
                            }
                            filteredItems = newScItems;
                        }
                        else
                        {
                            // When no message is in range, the result is an empty list, not the
                            // unfiltered one.
                            filteredItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                        }
                    }
                }

                // Textfilter
                if (!string.IsNullOrEmpty(TextFilter))
                {
                    // Matches a substring, case-insensitive under the current culture, and null
                    // fields never match. Example: filter text "ann" matches a call named
                    // "Joanna", or one whose phone contains "ann".
                    if (Type == typeof (Call))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Call>()
                                .Where(y => ((y.Name != null && y.Name.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Phone != null && y.Phone.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Event))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Event>()
                                .Where(y => ((y.Title != null && y.Title.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Location != null && y.Location.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Notes != null && y.Notes.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Contact))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Contact>()
                                .Where(y => ((y.Name != null && y.Name.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Company != null && y.Company.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Emails != null && y.Emails.Any(x => x.IndexOf(TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0)) ||
                                             (y.Phones != null && y.Phones.Any(x => x.Number != null && x.Number.IndexOf(TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0))))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Note))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Note>()
                                .Where(y => ((y.Title != null && y.Title.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Notes != null && y.Notes.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (BrowserHistoryEntry))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<BrowserHistoryEntry>()
                                .Where(y => ((y.Title != null && y.Title.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                                             (y.Url != null && y.Url.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Photo))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Photo>()
                                .Where(y => (y.Name != null && y.Name.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if (Type == typeof (Video))
                        filteredItems =
                            filteredItems.Select(x => x.Item)
                                .Cast<Video>()
                                .Where(y => (y.Name != null && y.Name.IndexOf(TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0))
                                .Select(z => new ScanItemWithChildrenViewModelBase<BasicData>(z, _logger))
                                .ToList();
                    else if ((Type == typeof (Conversation)) || (Type == typeof (WhatsappConversation)) || (Type == typeof (KikConversation)) || (Type == typeof (ViberConversation)))
                    {
                        // Message text is matched with the invariant culture. Conversations are
                        // rebuilt from the matching messages only, and the conversation's own name
                        // is not searched.
                        var matchingMessages = filteredItems.SelectMany(item => item.AllChildren).Where(x => ((IMessageDataType)x.Item).Text != null && ((IMessageDataType)x.Item).Text.IndexOf(TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0);
                        if (matchingMessages.Any())
                        {
                            var newScItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                            foreach (var matchingMessage in matchingMessages)
                            {
                                var conversation = filteredItems.Select(x => x.Item).First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);
                                if (newScItems.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                {
                                    var scanItemWithChildrenViewModel = new ScanItemWithChildrenViewModelBase<BasicData>(conversation, _logger);
                                    scanItemWithChildrenViewModel.AllChildren.Add(matchingMessage);
                                    newScItems.Add(scanItemWithChildrenViewModel);
                                }
                                else
                                {
                                    newScItems.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                }
                            }
                            foreach (var s in newScItems)
                            {
                                RefreshAndSetFirstMessageDate(s);
                            }
                            filteredItems = newScItems;
                        }
                        else
                        {
                            filteredItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>();
                        }
                    }
                }
                // Size filter: items by their data size; conversations are kept whole.
                if (_sizeFilter != null && _sizeFilter.Type != SizeOptionType.Any)
                    filteredItems = filteredItems.Where(x => x.AllChildren.Count > 0 || (_sizeFilter.Type == SizeOptionType.LessThan
                        ? (long)x.Item.DataSize < _sizeFilter.Size : (long)x.Item.DataSize > _sizeFilter.Size)).ToList();
            // The size stage just above never drops an item that has children and compares
            // strictly. Example: with LessThan and a size of 1000, an item of 999 is kept and one
            // of 1000 is dropped; any other non-Any type keeps only sizes above the limit.
            return filteredItems;
        }
        #endregion
        #region Overriden Methods
        /// <summary>
        /// Reorders AllScanItems, the filtered list, and leaves ScItems as it is. A later Filter
        /// therefore rebuilds the list in deleted-first order.
        /// </summary>
        protected override void Sort(CustomSorter customSorter)
        {
            List<ScanItemWithChildrenViewModelBase<BasicData>> _scanItemsSorted = null;
            // Only the last segment of the sort path is used; for example "Item.DateTime" gives
            // "DateTime".
            var propertyToSort = customSorter.SortMemberPath.Split('.').LastOrDefault();
            if (propertyToSort == null) return;
            try
            {
                // Returns when Type has no public property of that name. The catch also turns a
                // failed lookup, such as an ambiguous match, into no sort.
                if (Type.GetProperty(propertyToSort) == null) return;
            }
            catch
            {
                return;
            }
            if (Type == typeof(Call))
            {
                // The LINQ ordering is stable, so items with equal keys keep their current order.
                // The Type column of calls sorts by the text from CallTypeToString.
                if (propertyToSort == "DateTime")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Call)x.Item).DateTime).ToList() : AllScanItems.OrderByDescending(x => ((Call)x.Item).DateTime).ToList();
                else if (propertyToSort == "Name")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Call)x.Item).Name).ToList() : AllScanItems.OrderByDescending(x => ((Call)x.Item).Name).ToList();
                else if (propertyToSort == "Duration")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Call)x.Item).Duration).ToList() : AllScanItems.OrderByDescending(x => ((Call)x.Item).Duration).ToList();
                else if (propertyToSort == "Phone")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Call)x.Item).Phone).ToList() : AllScanItems.OrderByDescending(x => ((Call)x.Item).Phone).ToList();
                else if (propertyToSort == "Type")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Call)x.Item).CallTypeToString()).ToList() : AllScanItems.OrderByDescending(x => ((Call)x.Item).CallTypeToString()).ToList();
            }
            else if (Type == typeof(Event))
            {
                if (propertyToSort == "StartDate")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Event)x.Item).StartDate).ToList() : AllScanItems.OrderByDescending(x => ((Event)x.Item).StartDate).ToList();
                else if (propertyToSort == "Title")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Event)x.Item).Title).ToList() : AllScanItems.OrderByDescending(x => ((Event) x.Item).Title).ToList();
            }
            else if (Type == typeof(Contact))
            {
                if (propertyToSort == "Name")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Contact)x.Item).Name).ToList() : AllScanItems.OrderByDescending(x => ((Contact)x.Item).Name).ToList();
                else if (propertyToSort == "Phone")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Contact)x.Item).Phone).ToList() : AllScanItems.OrderByDescending(x => ((Contact)x.Item).Phone).ToList();
            }
            else if (Type == typeof(Note))
            {
                if (propertyToSort == "Date")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Note)x.Item).Date).ToList() : AllScanItems.OrderByDescending(x => ((Note)x.Item).Date).ToList();
                else if (propertyToSort == "Title")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((Note)x.Item).Title).ToList() : AllScanItems.OrderByDescending(x => ((Note) x.Item).Title).ToList();
            }
            else if (Type == typeof(BrowserHistoryEntry))
            {
                if (propertyToSort == "LastVisitedDate")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((BrowserHistoryEntry)x.Item).LastVisitedDate).ToList() : AllScanItems.OrderByDescending(x => ((BrowserHistoryEntry)x.Item).LastVisitedDate).ToList();
                else if (propertyToSort == "Title")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((BrowserHistoryEntry)x.Item).Title).ToList() : AllScanItems.OrderByDescending(x => ((BrowserHistoryEntry) x.Item).Title).ToList();
            }
            else if (Type == typeof(Conversation) || Type == typeof(WhatsappConversation) || Type == typeof(KikConversation) || Type == typeof(ViberConversation))
            {
                // Conversations sort only by FirstMessageDateStr or Name. Any other column returns
                // before anything is published.
                if (propertyToSort == "FirstMessageDateStr")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending
                        ? AllScanItems.OrderBy(x =>
                        {
                            try
                            {
                                // The stored date string is parsed back using the current culture.
                                // A null or unparseable string sorts as DateTime.MinValue, which
                                // puts it first in ascending order.
                                return DateTime.Parse(((IConversationDataType)x.Item)?.FirstMessageDateStr);
                            }
                            catch (Exception)
                            {
                                return DateTime.MinValue;
                            }
                        }).ToList()
                        : AllScanItems.OrderByDescending(x =>
                        {
                            try
                            {
                                return DateTime.Parse(((IConversationDataType)x.Item)?.FirstMessageDateStr);
                            }
                            catch (Exception)
                            {
                                return DateTime.MinValue;
                            }
                        }).ToList();
                else if (propertyToSort == "Name")
                    _scanItemsSorted = customSorter.SortDirection == ListSortDirection.Ascending ? AllScanItems.OrderBy(x => ((IConversationDataType)x.Item).Name).ToList() : AllScanItems.OrderByDescending(x => ((IConversationDataType)x.Item).Name).ToList();
                else return;
            }
            // A type or column without a sort leaves the list as it is.
            if (_scanItemsSorted == null) return;
            // Same publishing steps as Filter. Trial limits are counted along the new order, and
            // with AreItemsCheckedByDefault every item is checked again.
            if (HasTrialBehavior)
                EnsureTrialFlag(_scanItemsSorted);
            if (AreItemsCheckedByDefault)
                CheckAllItems(_scanItemsSorted);
            AllScanItems = _scanItemsSorted;
            ResetItemSource();
            // The first item in the sorted order becomes the selection.
            SetSelectedItem(AllScanItems.FirstOrDefault());
            RefreshCountExistingAndDeleted();
            base.Sort(customSorter);
        }
        #endregion

    }
}
