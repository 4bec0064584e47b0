/*
 * Holds one category of recovered scan results and turns them into the list the view shows. The
 * category is chosen by Type: calls, events, contacts, notes, browser history, photos, videos, or
 * one of four conversation kinds. ScItems is the full source set. Filter builds a new list from it
 * on a background task in three steps: the deleted/existing filter, then the date filter, then the
 * text filter. For conversations each step regroups matching messages under new parent wrappers.
 * Filter and Sort finish with the same sequence: flag trial-limited items, check every item,
 * replace AllScanItems, rebuild the paged ScanItems collection, select the first item and refresh
 * the counts.
 */
#pragma warning disable 1591

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    using GalaSoft.MvvmLight.CommandWpf;

    using ZALNETRO.DeviceRecovery.MVVM.Infrastructure.LocalizationRelated;
    using ZALNETRO.DeviceRecovery.Virtualization;
    using ZALNETRO.Enums.Localization;
    using ZALNETRO.Enums.RecoveryLibWrapper;
    using ZALNETRO.MVVM.Infrastructure;
    using ZALNETRO.RecoveryLib.Data.Interfaces;
    using ZALNETRO.Tracking;
    using ZALNETRO.Utils;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using ZALNETRO.RecoveryLib.Data;
    using DeviceRecovery.MVVM.ViewModel;
    using ZALNETRO.MVVM.ViewModel;
    using ZALNETRO.Intercom;

    /// <summary>
    /// Abstract base for one result category. Derived classes pass the item Type, the header texts
    /// and the services to the protected constructor.
    /// </summary>
    public abstract class ScanItemsViewModel : ScanItemsViewModelBase
    {
        #region Constants and Fields

        /// <summary>
        /// The page size.
        /// </summary>
        private const int pageSize = 100;

        /// <summary>
        /// The page timeout.
        /// </summary>
        private const int pageTimeout = 10000;

        /// <summary>
        /// Assigned once in the constructor and exposed to subclasses.
        /// </summary>
        protected IMixPanelAnalyticsApi MixPanelAnalyticsApi;

        /// <summary>
        /// Assigned once in the constructor and exposed to subclasses.
        /// </summary>
        protected IIntercomAnalyticsApi IntercomAnalyticsApi;

        /// <summary>
        /// The _scan item check command.
        /// </summary>
        private ICommand _scanItemCheckCommand;

        /// <summary>
        /// The unfiltered source list: Filter reads only this list, so items must be here to appear
        /// after any filtering. AllScanItems holds the filtered or sorted result instead.
        /// ClearItems replaces this list with a new empty one.
        /// </summary>
        public List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>> ScItems;

        /// <summary>
        /// Read by EnsureTrialFlag, which only flags items while IsTrialMode is true.
        /// </summary>
        private LicenseInfoViewModel _licenseInfoViewModel;

        /// <summary>
        /// The _selected item.
        /// </summary>
        private DataWrapper<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>> _selectedItem;

        private int _selectedIndex;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the item check command.
        /// </summary>
        public ICommand ItemCheckCommand
        {
            get
            {
                // Created lazily on first read and then cached, so every binding shares one
                // RelayCommand that runs OnCheckCommand.
                return this._scanItemCheckCommand ?? (this._scanItemCheckCommand = new RelayCommand(OnCheckCommand));
            }
        }

        /// <summary>
        /// Flat categories, where no parent has children, count the parents. Once any parent has
        /// children, only children are counted, and a parent without children adds zero. Example:
        /// two conversations with 3 and 4 messages give 7, not 9.
        /// </summary>
        public override int ItemsCount
        {
            get
            {
                if (!this.AllScanItems.Any(x => x.AllChildren.Count > 0))
                {
                    return this.AllScanItems.Count;
                }

                return this.AllScanItems.SelectMany(item => item.AllChildren).Count();
            }
        }

        /// <summary>
        /// Uses the same parent/child switch as ItemsCount. Only items whose IsChecked is exactly
        /// true are counted.
        /// </summary>
        public override int SelectedItemsCount
        {
            get
            {
                if (!this.AllScanItems.Any(x => x.AllChildren.Count > 0))
                {
                    return this.AllScanItems.Count(item => item.IsChecked == true);
                }

                return this.AllScanItems.SelectMany(item => item.AllChildren).Count(item => item.IsChecked == true);
            }
        }

        /// <summary>
        /// Each DataSize is summed as long and the total is cast to ulong. Enumerable.Sum over long
        /// is checked, so a total above long.MaxValue throws OverflowException. An empty list gives
        /// 0. Children are summed instead of parents once any parent has children.
        /// </summary>
        public override ulong SelectedItemsDataSize
        {
            get
            {
                if (!this.AllScanItems.Any(x => x.AllChildren.Count > 0))
                {
                    return (ulong)this.AllScanItems.Where(item => item.IsChecked == true).Sum(x => (long)x.Item.DataSize);
                }

                return (ulong)this.AllScanItems.SelectMany(item => item.AllChildren).Where(item => item.IsChecked == true).Sum(x => (long)x.Item.DataSize);
            }
        }

        /// <summary>
        /// Same rules as SelectedItemsDataSize, but summed over all items whether checked or not.
        /// </summary>
        public override ulong ItemsDataSize
        {
            get
            {
                if (!this.AllScanItems.Any(x => x.AllChildren.Count > 0))
                {
                    return (ulong)this.AllScanItems.Sum(x => (long)x.Item.DataSize);
                }

                return (ulong)this.AllScanItems.SelectMany(item => item.AllChildren).Sum(x => (long)x.Item.DataSize);
            }
        }

        /// <summary>
        /// Runs when an item's checkbox command fires. The checked state is updated first, and the
        /// tree refresh afterwards works from that updated state.
        /// </summary>
        internal void OnCheckCommand()
        {
            UpdateCheckedState();
            UpdateTree();
        }

        /// <summary>
        /// Falls back to Header when the constructor receives null.
        /// </summary>
        public string SubHeader { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Starts AllScanItems and ScItems as empty lists, so the count and size properties work
        /// before any data arrives. ScanItems is a paged collection that uses this instance as its
        /// source, with pageSize items per page and pageTimeout.
        /// </summary>
        protected ScanItemsViewModel(
            Ninject.Extensions.Logging.ILogger logger,
            IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIntercomAnalyticsApi intercomAnalyticsApi,
            LicenseInfoViewModel licenseInfoViewModel,
            Type type, bool isSubfolder, string header, string subHeader)
            : base(logger)
        {
            MixPanelAnalyticsApi = mixPanelAnalyticsApi;
            IntercomAnalyticsApi = intercomAnalyticsApi;
            _licenseInfoViewModel = licenseInfoViewModel;
            this.Type = type;
            this.IsSubfolder = isSubfolder;
            this.Header = header;
            this.SubHeader = subHeader ?? header;
            this.ScanItems = new VirtualizingCollection<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>(this, pageSize, pageTimeout);
            this.AllScanItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
            ScItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs synchronously on the UI dispatcher at Background priority, so the caller waits
        /// until the reset is done. Both lists are replaced rather than cleared, so code still
        /// holding the old list objects keeps their contents.
        /// </summary>
        public void ClearItems()
        {
            Application.Current.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    ScItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
                    AllScanItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
                    // The paged source is rebuilt before the counts are recomputed, so the count
                    // refresh sees the new empty AllScanItems.
                    this.ResetItemSource();
                    this.RefreshCountExistingAndDeleted();
                    this.RefreshItemsAndCounts();
                }));
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public DataWrapper<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>> SelectedItem
        {
            get
            {
                return this._selectedItem;
            }

            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged for SelectedItem
                // only when the value differs from the current one.
                this.Set(() => this.SelectedItem, ref this._selectedItem, value);
            }
        }

        /// <summary>
        /// When any parent has children, the parents and every child are checked. Otherwise each
        /// item is checked. ToList is used so ForEach can run over any IEnumerable, which means
        /// allItems is enumerated more than once.
        /// </summary>
        public override void CheckAllItems(IEnumerable<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {
            if (allItems.Any(x => x.AllChildren.Count > 0))
            {
                allItems.ToList().ForEach(
                        x =>
                        {
                            x.IsChecked = true;
                        });

                allItems.SelectMany(item => item.AllChildren).ToList().ForEach(
                    y =>
                    {
                        y.IsChecked = true;
                    });
            }
            else
            {
                allItems.ToList().ForEach(
                    x =>
                    {
                        x.IsChecked = true;
                    });
            }
        }

        /// <summary>
        /// Clears IsTrial on every parent, and on every child when children exist, then reruns
        /// Filter to rebuild AllScanItems from ScItems. Filter calls EnsureTrialFlag again, so the
        /// flags come back only if the license is still in trial mode.
        /// </summary>
        public override void RefreshAfterActivation()
        {
            // if selected type does not exist 
            if (this.AllScanItems.Count == 0)
            {
                return;
            }

            if (this.AllScanItems.Any(x => x.AllChildren.Count > 0))
            {
                this.AllScanItems.ForEach(x =>
                {
                    x.IsTrial = false;
                });

                this.AllScanItems.SelectMany(item => item.AllChildren).ToList().ForEach(
                    x =>
                    {
                        x.IsTrial = false;
                    });
            }
            else
            {
                this.AllScanItems.ForEach(x =>
                {
                    x.IsTrial = false;
                });
            }

            this.Filter();
        }

        /// <summary>
        /// Only in trial mode, walks the items in the given order and counts deleted and existing
        /// items separately. The first 5 deleted and first 20 existing stay as they are; every
        /// later one gets IsTrial set. Example: 7 deleted and 25 existing items flag deleted items
        /// 6–7 and existing items 21–25. Flags are only set here, never cleared. When children
        /// exist, only children are counted and flagged; parents are left untouched.
        /// </summary>
        public override void EnsureTrialFlag(IEnumerable<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>> allItems)
        {
            if (!_licenseInfoViewModel.IsTrialMode)
            {
                return;
            }

            var deletedCount = 0;
            var existingCount = 0;

            if (allItems.Any(x => x.AllChildren.Count > 0))
            {
                allItems.SelectMany(item => item.AllChildren).ToList().ForEach(
                    x =>
                    {
                        if (x.Item.IsRemoved)
                        {
                            // Pre-increment means the count already includes this item, so the 6th
                            // deleted item is the first to be flagged.
                            if (++deletedCount > 5)
                            {
                                x.IsTrial = true;
                            }

                            // Inside the ForEach lambda, return acts like continue: a deleted
                            // child is never counted against the existing limit.
                            return;
                        }

                        if (++existingCount > 20)
                        {
                            x.IsTrial = true;
                        }
                    });
            }
            else
            {
                foreach (var outerContainer in allItems)
                {
                    if (outerContainer.Item.IsRemoved)
                    {
                        if (++deletedCount > 5)
                        {
                            outerContainer.IsTrial = true;
                        }

                        continue;
                    }

                    if (++existingCount > 20)
                    {
                        outerContainer.IsTrial = true;
                    }
                }
            }
        }

        /// <summary>
        /// Counts come from AllScanItems, the current filtered list, not from ScItems. Children are
        /// counted when any parent has them; otherwise parents are. The main view model is notified
        /// afterwards so it sees both new values.
        /// </summary>
        public override void RefreshCountExistingAndDeleted()
        {
            if (this.AllScanItems.Any(x => x.AllChildren.Count > 0))
            {
                this.AvailableExistingCount =
                    this.AllScanItems.SelectMany(item => item.AllChildren)
                        .Count(item => !item.Item.IsRemoved);

                this.AvailableDeletedCount =
                    this.AllScanItems.SelectMany(item => item.AllChildren)
                        .Count(item => item.Item.IsRemoved);
            }
            else
            {
                this.AvailableExistingCount =
                    this.AllScanItems.Count(
                        x => !x.Item.IsRemoved);

                this.AvailableDeletedCount =
                    this.AllScanItems.Count(
                        x => x.Item.IsRemoved);
            }

            this.NotifyMainViewModelAboutCountChanges();
        }

        /// <summary>
        /// Clears the selection and replaces ScanItems with a new paged collection over this
        /// instance. Bindings then start paging from scratch instead of reusing pages loaded before
        /// the list changed.
        /// </summary>
        public void ResetItemSource()
        {
            this.IsItemSourceNull = false;
            this.SelectedItem = null;

            this.ScanItems = null;
            this.ScanItems = new VirtualizingCollection<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>(this, pageSize, pageTimeout);
        }

        /// <summary>
        /// A null item clears the selection, which is what Filter and Sort pass when their result
        /// is empty. Otherwise the item is wrapped in a new DataWrapper and set as SelectedItem.
        /// </summary>
        public override void SetSelectedItem(ScanItems.ScanItemWithChildrenViewModelBase<BasicData> selectedItem)
        {
            if (selectedItem == null)
            {
                this.SelectedItem = null;
                return;
            }

            var dataWrapper = new DataWrapper<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>(1) { Data = selectedItem };
            this.SelectedItem = dataWrapper;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Maps the view model's Type to its ScanType: Event maps to StCalendar and Conversation to
        /// StMessages. Any type outside the eleven listed throws ArgumentException.
        /// </summary>
        private ScanType GetScanTypeFromGenericType(Type type)
        {
            if (this.Type == typeof(Call))
            {
                return ScanType.StCall;
            }

            if (this.Type == typeof(Event))
            {
                return ScanType.StCalendar;
            }

            if (this.Type == typeof(Contact))
            {
                return ScanType.StContact;
            }

            if (this.Type == typeof(Note))
            {
                return ScanType.StNote;
            }

            if (this.Type == typeof(BrowserHistoryEntry))
            {
                return ScanType.StBrowserHistory;
            }

            if (this.Type == typeof(Photo))
            {
                return ScanType.StPhoto;
            }

            if (this.Type == typeof(Video))
            {
                return ScanType.StVideo;
            }

            if (this.Type == typeof(Conversation))
            {
                return ScanType.StMessages;
            }

            if (this.Type == typeof(KikConversation))
            {
                return ScanType.StKik;
            }

            if (this.Type == typeof(ViberConversation))
            {
                return ScanType.StViber;
            }

            if (this.Type == typeof(WhatsappConversation))
            {
                return ScanType.StWhatsappMessages;
            }

            throw new ArgumentException("type unknown in GetScanTypeFromGenericType(Type type)");
        }

        /// <summary>
        /// Takes the first child in AllChildren order whose ConversationId equals the parent's Id.
        /// That is the first in list order, not the earliest by date. Its DateStamp is copied to
        /// FirstMessageDate and also formatted as a string. First throws InvalidOperationException
        /// when no child matches, so every parent passed in must hold at least one of its own
        /// messages.
        /// </summary>
        private void RefreshAndSetFirstMessageDate(ScanItems.ScanItemWithChildrenViewModelBase<BasicData> conversation)
        {
            var firstMessage = conversation.AllChildren.First(
                x =>
                {
                    return ((IMessageDataType)x.Item).ConversationId == conversation.Item.Id;
                });
            ((IConversationDataType)conversation.Item).FirstMessageDate = ((IMessageDataType)firstMessage.Item).DateStamp;
            // WhatsApp conversations show the date only; the other conversation kinds show date
            // and time.
            var firstMessageDate = conversation.Item is WhatsappConversation ? FormatUtils.FormatDate(((IMessageDataType)firstMessage.Item).DateStamp) : FormatUtils.FormatDateTime(((IMessageDataType)firstMessage.Item).DateStamp);
            ((IConversationDataType)conversation.Item).FirstMessageDateStr = firstMessageDate;
        }

        /// <summary>
        /// Filtering runs on a thread-pool task while the calling thread pumps the dispatcher. The
        /// result is then applied on the calling thread. Each step narrows the previous step's
        /// filteredItems, so the text filter only sees items that passed the deleted/existing and
        /// date filters.
        /// </summary>
        protected override void Filter()
        {
            // Captured by the task lambda, reassigned inside it, and read again only after the
            // task has completed.
            var filteredItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
            // Taken before the task starts; the wait loop below uses it.
            var objDispatcher = Application.Current.Dispatcher;

            var task = Task.Run(
               () =>
               {
                   // A DeletedExistingFilter value matching no case leaves filteredItems empty,
                   // and the later filters then work on nothing.
                   switch (this.DeletedExistingFilter)
                   {
                       case DeletedExistingTypes.Deleted:
                           // Any children means a conversation category, so deleted messages are
                           // regrouped under new parents instead of filtering the parents
                           // themselves.
                           if (this.ScItems.SelectMany(item => item.AllChildren).Any())
                           {
                               // A lazy query: Any and the foreach each evaluate it again over
                               // ScItems.
                               var matchingMessages = this.ScItems
                                   .SelectMany(item => item.AllChildren)
                                   .Where(x => x.Item.IsRemoved);

                               if (matchingMessages.Any())
                               {
                                   var deletedParents = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
                                   foreach (var matchingMessage in matchingMessages)
                                   {
                                       // First throws if no parent in ScItems has the message's
                                       // ConversationId.
                                       var conversation =
                                           this.ScItems.Select(x => x.Item)
                                               .First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);

                                       // A new parent wrapper is made the first time a
                                       // conversation is seen, and later messages join it.
                                       // Example: deleted messages m1 in c1, m2 in c2 and m3 in c1
                                       // give two parents, c1 holding m1 and m3, and c2 holding
                                       // m2.
                                       if (deletedParents.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                       {
                                           var item = new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(conversation, this._logger);
                                           item.AllChildren.Add(matchingMessage);

                                           deletedParents.Add(item);
                                       }
                                       else
                                       {
                                           deletedParents.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                       }
                                   }

                                   foreach (var parent in deletedParents)
                                   {
                                       this.RefreshAndSetFirstMessageDate(parent);
                                   }

                                   // Marks every regrouped parent's item as removed, so the
                                   // deleted-first ordering after the task puts these
                                   // conversations first.
                                   deletedParents.ForEach(
                                       y =>
                                       {
                                           y.Item.IsRemoved = true;
                                       });

                                   filteredItems = deletedParents;
                               }
                           }
                           else
                           {
                               // Flat categories keep parents by their own IsRemoved flag.
                               filteredItems = this.ScItems.Where(x => x.Item.IsRemoved).ToList();
                           }

                           break;
                       case DeletedExistingTypes.All:
                           // The original parent wrappers are kept with all their children.
                           var tmpScanItems = this.ScItems.ToList();
                           if (this.ScItems.SelectMany(item => item.AllChildren).Any())
                           {
                               tmpScanItems.ForEach(y =>
                               {
                                   // A conversation counts as removed when any of its messages is
                                   // removed. Example: messages with removed flags false, true and
                                   // false make the parent removed.
                                   y.Item.IsRemoved = y.AllChildren.Any(x => x.Item.IsRemoved);
                               });

                               foreach (var item in tmpScanItems)
                               {
                                   // Every parent here must hold at least one child with its own
                                   // Id, or RefreshAndSetFirstMessageDate throws.
                                   this.RefreshAndSetFirstMessageDate(item);
                               }

                               filteredItems = tmpScanItems;
                           }
                           else
                           {
                               filteredItems = this.ScItems.ToList();
                           }

                           break;
                       case DeletedExistingTypes.Existing:
                           // Mirrors the Deleted case with messages that are not removed. Each
                           // resulting parent is marked not removed.
                           if (this.ScItems.SelectMany(item => item.AllChildren).Any())
                           {
                               var matchingParents = this.ScItems
                                   .SelectMany(item => item.AllChildren).Where(x => !x.Item.IsRemoved);

                               if (matchingParents.Any())
                               {
                                   var existingParents = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();

                                   foreach (var matchingMessage in matchingParents)
                                   {
                                       var conversation =
                                           this.ScItems.Select(x => x.Item)
                                               .First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);

                                       if (existingParents.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                       {
                                           var item = new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(conversation, this._logger);
                                           item.AllChildren.Add(matchingMessage);

                                           existingParents.Add(item);
                                       }
                                       else
                                       {
                                           existingParents.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                       }
                                   }

                                   foreach (var item in existingParents)
                                   {
                                       this.RefreshAndSetFirstMessageDate(item);
                                   }

                                   existingParents.ForEach(
                                       y =>
                                       {
                                           y.Item.IsRemoved = false;
                                       });

                                   filteredItems = existingParents;
                               }
                           }
                           else
                           {
                               filteredItems = this.ScItems.Where(x => !x.Item.IsRemoved).ToList();
                           }

                           break;
                   }

                   // Flat categories keep only items whose date falls in DateTimeFilter. Matches
                   // are rewrapped in new wrapper objects, so the wrappers from the previous step
                   // are dropped.
                   if (this.DateTimeFilter != null)
                   {
                       if (this.Type == typeof(Call))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Call>().Where(y => DateTimeFilter.ContainsDateTime(y.DateTime)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Event))
                       {
                           // An event passes if either its start date or its end date is in the
                           // filter.
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Event>().Where(y => DateTimeFilter.ContainsDateTime(y.StartDate) || DateTimeFilter.ContainsDateTime(y.EndDate)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Contact))
                       {
                           // no datetime filtering
                       }
                       else if (this.Type == typeof(Note))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Note>().Where(y => DateTimeFilter.ContainsDateTime(y.Date)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(BrowserHistoryEntry))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<BrowserHistoryEntry>().Where(y => DateTimeFilter.ContainsDateTime(y.LastVisitedDate)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Photo))
                       {
                           // Photos without CreatedAt are dropped whenever a date filter is set.
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Photo>().Where(y => y.CreatedAt.HasValue && DateTimeFilter.ContainsDateTime(y.CreatedAt.Value)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Video))
                       {
                           // Videos without CreatedAt are dropped whenever a date filter is set.
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Video>().Where(y => y.CreatedAt.HasValue && DateTimeFilter.ContainsDateTime(y.CreatedAt.Value)).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Conversation)
                                || this.Type == typeof(WhatsappConversation)
                                || this.Type == typeof(KikConversation)
                                || this.Type == typeof(ViberConversation))
                       {
                           // Conversations are regrouped by message date, looking parents up in
                           // filteredItems from the previous step. Conversations with no message
                           // in range disappear. If no message matches at all, the result is
                           // empty.
                           var matchingMessages = filteredItems.SelectMany(item => item.AllChildren).Where(x => DateTimeFilter.ContainsDateTime(((IMessageDataType)x.Item).DateStamp));
                           if (matchingMessages.Any())
                           {
                               var parents = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();

                               foreach (var matchingMessage in matchingMessages)
                               {
                                   var conversation =
                                       filteredItems.Select(x => x.Item)
                                           .First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);

                                   if (parents.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                   {
                                       var vm = new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(conversation, this._logger);
                                       vm.AllChildren.Add(matchingMessage);

                                       parents.Add(vm);
                                   }
                                   else
                                   {
                                       parents.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                   }
                               }

                               foreach (var item in parents)
                               {
                                   this.RefreshAndSetFirstMessageDate(item);
                               }

                               filteredItems = parents;
                           }
                           else
                           {
                               filteredItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
                           }
                       }
                   }

                   // Matching is a case-insensitive substring search. A null field never matches,
                   // because the lifted comparison of null with 0 is false.
                   if (!string.IsNullOrEmpty(this.TextFilter))
                   {
                       if (this.Type == typeof(Call))
                       {
                           // Calls match on name or phone, compared under the current culture.
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Call>().Where(y => y.Name?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || (y).Phone?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Event))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Event>().Where(y => y.Title?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Location?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Notes?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Contact))
                       {
                           // Name and company are compared under the current culture; email
                           // addresses and phone numbers under the invariant culture. A null
                           // Emails or Phones list yields null, and that null is not equal to
                           // true, so it does not match.
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Contact>().Where(y => y.Name?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Company?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Emails?.Any(x => x.IndexOf(this.TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0) == true || y.Phones?.Any(x => x.Number?.IndexOf(this.TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0) == true).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Note))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Note>().Where(y => y.Title?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Notes?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(BrowserHistoryEntry))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<BrowserHistoryEntry>().Where(y => y.Title?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0 || y.Url?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Photo))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Photo>().Where(y => y.Name?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Video))
                       {
                           filteredItems = filteredItems.Select(x => x.Item).Cast<Video>().Where(y => y.Name?.IndexOf(this.TextFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).Select(z => new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(z, this._logger)).ToList();
                       }
                       else if (this.Type == typeof(Conversation)
                                || this.Type == typeof(WhatsappConversation)
                                || this.Type == typeof(KikConversation)
                                || this.Type == typeof(ViberConversation))
                       {
                           // Conversations match on message text only, under the invariant
                           // culture. Matches are regrouped under new parents the same way as in
                           // the date step.
                           var matchingMessages = filteredItems.SelectMany(item => item.AllChildren).Where(x => ((IMessageDataType)x.Item).Text?.IndexOf(this.TextFilter, StringComparison.InvariantCultureIgnoreCase) >= 0);
                           if (matchingMessages.Any())
                           {
                               var parents = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();

                               foreach (var matchingMessage in matchingMessages)
                               {
                                   var conversation =
                                       filteredItems.Select(x => x.Item)
                                           .First(x => x.Id == ((IMessageDataType)matchingMessage.Item).ConversationId);

                                   if (parents.Select(x => x.Item).All(x => x.Id != conversation.Id))
                                   {
                                       var vm = new ScanItems.ScanItemWithChildrenViewModelBase<BasicData>(conversation, this._logger);
                                       vm.AllChildren.Add(matchingMessage);

                                       parents.Add(vm);
                                   }
                                   else
                                   {
                                       parents.First(x => x.Item.Id == ((IMessageDataType)matchingMessage.Item).ConversationId).AllChildren.Add(matchingMessage);
                                   }
                               }

                               foreach (var item in parents)
                               {
                                   this.RefreshAndSetFirstMessageDate(item);
                               }

                               filteredItems = parents;
                           }
                           else
                           {
                               // No matching message gives an empty result rather than keeping the
                               // previous list.
                               filteredItems = new List<ScanItems.ScanItemWithChildrenViewModelBase<BasicData>>();
                           }
                       }
                   }
               });

            // Waits for the task while pushing empty Background-priority work through the
            // dispatcher, so pending higher-priority UI work keeps running during the wait. A
            // faulted task also ends the loop; its exception is not rethrown here, and
            // filteredItems keeps whatever the task last assigned.
            while (!task.IsCompleted)
            {
                objDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
            }

            // True sorts above false, so deleted items come first. OrderByDescending is stable, so
            // items keep their relative order within each group.
            filteredItems = filteredItems.OrderByDescending(x => x.Item.IsRemoved).ToList();

            // Trial flags follow the final order, so within each group the first 5 deleted or 20
            // existing items shown are the ones left unflagged.
            this.EnsureTrialFlag(filteredItems);

            this.CheckAllItems(filteredItems);

            // Replaced before ResetItemSource, so the new paged collection and the count refresh
            // both work from the filtered list.
            this.AllScanItems = filteredItems;

            this.ResetItemSource();
            // Selects the first result, or clears the selection when the result is empty.
            this.SetSelectedItem(this.AllScanItems.FirstOrDefault());

            this.RefreshCountExistingAndDeleted();

            base.Filter();
        }

        /// <summary>
        /// Reorders AllScanItems, the current filtered list, not ScItems. The key is the last
        /// segment of SortMemberPath, so "Item.DateTime" becomes "DateTime". For Photo, Video, or a
        /// property that has no case below, the list keeps its order, but the finishing steps still
        /// run.
        /// </summary>
        protected override void Sort(CustomSorter customSorter)
        {
            var filteredItems = this.AllScanItems.ToList();

            var sortMemberPath = customSorter.SortMemberPath.Split('.').LastOrDefault();

            if (sortMemberPath == null)
            {
                return;
            }

            try
            {
                // Stops without sorting when the segment is not a public property of Type.
                // GetProperty throws AmbiguousMatchException when several properties share the
                // name; the catch also stops in that case.
                if (this.Type.GetProperty(sortMemberPath) == null)
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            if (this.Type == typeof(Call))
            {
                if (sortMemberPath == "DateTime")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Call).DateTime).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Call).DateTime).ToList();
                    }
                }
                else if (sortMemberPath == "Name")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Call).Name).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Call).Name).ToList();
                    }
                }
                else if (sortMemberPath == "Duration")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Call).Duration).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Call).Duration).ToList();
                    }
                }
                else if (sortMemberPath == "Phone")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Call).Phone).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Call).Phone).ToList();
                    }
                }
                else if (sortMemberPath == "Type")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        // Call types sort by their string form, so the order is alphabetical
                        // rather than by enum value.
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Call).CallTypeToString()).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Call).CallTypeToString()).ToList();
                    }
                }
            }
            else if (this.Type == typeof(Event))
            {
                if (sortMemberPath == "StartDate")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Event).StartDate).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Event).StartDate).ToList();
                    }
                }
                else if (sortMemberPath == "Title")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Event).Title).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Event).Title).ToList();
                    }
                }
            }
            else if (this.Type == typeof(Contact))
            {
                if (sortMemberPath == "Name")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Contact).Name).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Contact).Name).ToList();
                    }
                }
                else if (sortMemberPath == "Phone")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Contact).Phone).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Contact).Phone).ToList();
                    }
                }
            }
            else if (this.Type == typeof(Note))
            {
                if (sortMemberPath == "Date")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Note).Date).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Note).Date).ToList();
                    }
                }
                else if (sortMemberPath == "Title")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as Note).Title).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as Note).Title).ToList();
                    }
                }
            }
            else if (this.Type == typeof(BrowserHistoryEntry))
            {
                if (sortMemberPath == "LastVisitedDate")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as BrowserHistoryEntry).LastVisitedDate).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as BrowserHistoryEntry).LastVisitedDate).ToList();
                    }
                }
                else if (sortMemberPath == "Title")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as BrowserHistoryEntry).Title).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as BrowserHistoryEntry).Title).ToList();
                    }
                }
            }
            else if (this.Type == typeof(Conversation)
                     || this.Type == typeof(WhatsappConversation)
                     || this.Type == typeof(KikConversation)
                     || this.Type == typeof(ViberConversation))
            {
                if (sortMemberPath == "FirstMessageDateStr")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        // The date string is parsed with the current culture. A null or unparsable
                        // string sorts as DateTime.MinValue, which puts it first ascending and
                        // last descending.
                        filteredItems = this.AllScanItems.OrderBy(x =>
                        {
                            try
                            {
                                return DateTime.Parse(((x.Item as IConversationDataType)?.FirstMessageDateStr));
                            }
                            catch (Exception)
                            {
                                return DateTime.MinValue;
                            }
                        }).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x =>
                        {
                            try
                            {
                                return DateTime.Parse(((x.Item as IConversationDataType)?.FirstMessageDateStr));
                            }
                            catch (Exception)
                            {
                                return DateTime.MinValue;
                            }
                        }).ToList();
                    }
                }
                else if (sortMemberPath == "Name")
                {
                    if (customSorter.SortDirection == SortDirection.Ascending)
                    {
                        // Conversation names sort with the default string comparer; null names
                        // come before any text.
                        filteredItems = this.AllScanItems.OrderBy(x => (x.Item as IConversationDataType).Name).ToList();
                    }
                    else
                    {
                        filteredItems = this.AllScanItems.OrderByDescending(x => (x.Item as IConversationDataType).Name).ToList();
                    }
                }
                else
                {
                    // Any other conversation column leaves AllScanItems and the view as they are
                    // and skips the finishing steps.
                    return;
                }
            }

            // Same finishing sequence as Filter, except that deleted items are not moved to the
            // front here. The order chosen by the column decides which items stay under the trial
            // limits.
            this.EnsureTrialFlag(filteredItems);

            this.CheckAllItems(filteredItems);

            // Replaced before ResetItemSource, so the new paged collection shows the sorted order.
            this.AllScanItems = filteredItems;

            this.ResetItemSource();

            this.SetSelectedItem(this.AllScanItems.FirstOrDefault());

            this.RefreshCountExistingAndDeleted();

            // The base Sort runs only after the list, the selection and the counts are all
            // updated.
            base.Sort(customSorter);
        }
        #endregion
    }
}
