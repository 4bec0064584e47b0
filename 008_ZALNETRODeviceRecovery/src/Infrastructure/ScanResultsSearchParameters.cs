/*
 * Bundles the criteria of a scan-results search: a date range, search text, size limits and the
 * checkable scan-item groups to look in.
 */
using System.Collections.Generic;
using ED.Shared.Infrastructure;
using ED.Shared.ScanItems.Base;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.Utils.Virtualization.EntityFilter;

namespace ZALNETRO.DeviceRecovery.Infrastructure
{
    public class ScanResultsSearchParameters
    {
        public DateTimeRange DateTimeRange { get; set; }
        public string SearchText { get; set; }
        public SizeParameters SizeParameters { get; set; }
        public IEnumerable<CheckableItemViewModel<ScanItemsViewModelBase>> SearchLocations { get; set; }
    }

}
