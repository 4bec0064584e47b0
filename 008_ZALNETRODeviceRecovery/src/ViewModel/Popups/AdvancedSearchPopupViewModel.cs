/*
 * Collects advanced-search criteria for scan results (a date range, free text and a set of
 * checkable search locations) and sends them through the messenger when the user applies them. The
 * constructor builds the locations once from the child items of the first entry in the scan
 * results view model's Items. That one collection backs both the tri-state AreAllChecked box and
 * the per-item check command that recomputes it. On load, MatchesCount sums the non-null Count
 * values of those same child items.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.Utils.Virtualization.EntityFilter;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ED.Shared.ScanItems.Base;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class AdvancedSearchPopupViewModel : CommonDialogViewModel
    {
        private string _searchText;
        private DateTime _startDate;
        private DateTime _endDate;
        private ICommand _applySearchCommand;
        private bool? _areAllChecked;
        private int _matchesCount;
        private ICommand _searchLocationCheckCommand;
        private readonly IScanResultsViewModel _scanResultsViewModel;

        public bool? AreAllChecked
        {
            get { return _areAllChecked; }
            set
            {
                // Set returns true only when the value actually changed. A null value is the
                // indeterminate state and is never pushed down to the items, so only an explicit
                // true or false checks or clears every location.
                if (Set(() => AreAllChecked, ref _areAllChecked, value) && value != null)
                {
                    foreach (var searchLocation in SearchLocations)
                    {
                        searchLocation.IsChecked = value;
                    }
                }
            }
        }

        public ICommand SearchLocationCommand
        {
            get
            {
                return _searchLocationCheckCommand ?? (_searchLocationCheckCommand = new RelayCommand(() =>
                {
                    // Counts items whose IsChecked is true or null, so an indeterminate item
                    // counts as checked. Example: with three locations of which two are checked,
                    // the count is 2, which is neither 0 nor 3, so the state becomes null.
                    var numberOfChecked = SearchLocations.Count(x => x.IsChecked != false);
                    if (numberOfChecked == 0)
                    {
                        // Writes the backing field directly and raises the change afterwards, so
                        // the recomputed state does not run the setter and cascade back onto the
                        // items.
                        _areAllChecked = false;
                    }
                    else if (numberOfChecked != SearchLocations.Count())
                    {
                        _areAllChecked = null;
                    }
                    else
                    {
                        _areAllChecked = true;
                    }
                    RaisePropertyChanged(() => AreAllChecked);
                }));
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        public ICommand ApplySearchCommand
        {
            get
            {
                return _applySearchCommand ?? (_applySearchCommand = new RelayCommand(() =>
                {
                    // The whole SearchLocations collection goes into the message, each item
                    // carrying its current IsChecked state, rather than a filtered list of checked
                    // ones.
                    MessengerInstance.Send(new ApplyAdvancedSearchMessage(new ScanResultsSearchParameters
                    {
                        DateTimeRange = new DateTimeRange(StartDate, EndDate),
                        SearchText = SearchText,
                        SearchLocations = SearchLocations
                    }));
                    DialogResult = true;
                }));
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        public IEnumerable<CheckableItemViewModel<ScanItemsViewModelBase>> SearchLocations { get; }

        public int MatchesCount
        {
            get { return _matchesCount; }
            private set { Set(() => MatchesCount, ref _matchesCount, value); }
        }

        protected override Task ExecuteOnLoad()
        {
            // Example: child counts 5, null and 3 give MatchesCount 8, because null counts are
            // skipped rather than treated as zero.
            MatchesCount = _scanResultsViewModel.Items[0].Items
                .Where(x => x.Count != null).Sum(x => x.Count.Value);
            return base.ExecuteOnLoad();
        }

        public AdvancedSearchPopupViewModel(ILogger logger, IScanResultsViewModel scanResultsViewModel)
            : base(logger)
        {
            // The default range runs from 1 January 1970 to the last tick of today (tomorrow's
            // midnight minus one tick), so all of today is included.
            StartDate = new DateTime(1970, 1, 1);
            EndDate = DateTime.Today.AddDays(1).AddTicks(-1);
            // ToArray creates the wrappers once, so every enumeration of SearchLocations yields
            // the same objects and their check state persists.
            SearchLocations = scanResultsViewModel.Items[0].Items.Select(x => new CheckableItemViewModel<ScanItemsViewModelBase>(x, logger)).ToArray();
            // Runs after SearchLocations exists, because its setter pushes true to every location;
            // the popup therefore opens with all locations checked.
            AreAllChecked = true;
            _scanResultsViewModel = scanResultsViewModel;
        }
    }
}
