/*
 * Holds the per-feature availability flags for one compatibility result and reduces them to a
 * three-level rating. Assigning CompatibilityItem sets each flag from whether its compatibility
 * array is non-empty, then raises the change for CompatibilityType. CompatibilityType has no
 * backing field and is computed from the four flags each time it is read. Reset clears the flags
 * and raises the same notification, so bound views see Incompatible. Neither path touches
 * NotCompatibleText, which the caller sets on its own.
 */
using GalaSoft.MvvmLight.Messaging;
using ZALNETRO.Console.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Tabs
{
    public class CompatibilityStateViewModel : CommonViewModel
    {
        private CompatibilityItem _compatibilityItem;
        private bool _isRecoverDeletedAvailable;
        private bool _isRetrieveExistingAvailable;
        private bool _isRestoreBackAvailable;
        private bool _isExportAvailable;
        /// <summary>
        /// Caption shown when nothing is compatible; the tab view model sets it to null whenever a
        /// real item is assigned.
        /// </summary>
        private string _notCompatibleText;

        public CompatibilityItem CompatibilityItem
        {
            get { return _compatibilityItem; }
            set
            {
                // Set stores the value first, so the flag lines below read the new item. The item
                // and its four arrays must not be null, because their Length is read directly. The
                // flags are recomputed even when Set finds the same value.
                Set(() => CompatibilityItem, ref _compatibilityItem, value);

                IsRecoverDeletedAvailable = _compatibilityItem.RecoveryCompatibilities.Length != 0;
                IsRetrieveExistingAvailable = _compatibilityItem.RetrieveCompatibilities.Length != 0;
                IsRestoreBackAvailable = _compatibilityItem.RestoreCompatibilities.Length != 0;
                IsExportAvailable = _compatibilityItem.ExportCompatibilities.Length != 0;

                // The individual flag setters do not notify this derived property, so it has to be
                // raised by hand once all four flags are updated.
                RaisePropertyChanged(() => CompatibilityType);
            }
        }

        /// <summary>
        /// For example, Recover and Retrieve true with Restore and Export false gives
        /// PartiallyCompatible. All four true gives Compatible, and none true gives Incompatible.
        /// </summary>
        public CompatibilityType CompatibilityType
        {
            get
            {
                if (IsRecoverDeletedAvailable
                    && IsRetrieveExistingAvailable
                    && IsRestoreBackAvailable
                    && IsExportAvailable)
                {
                    return CompatibilityType.Compatible;
                }
                if (IsRecoverDeletedAvailable
                    || IsRetrieveExistingAvailable
                    || IsRestoreBackAvailable
                    || IsExportAvailable)
                {
                    return CompatibilityType.PartiallyCompatible;
                }
                return CompatibilityType.Incompatible;
            }
        }

        public bool IsRecoverDeletedAvailable
        {
            get { return _isRecoverDeletedAvailable; }
            set { Set(() => IsRecoverDeletedAvailable, ref _isRecoverDeletedAvailable, value); }
        }

        public bool IsRetrieveExistingAvailable
        {
            get { return _isRetrieveExistingAvailable; }
            set { Set(() => IsRetrieveExistingAvailable, ref _isRetrieveExistingAvailable, value); }
        }

        public bool IsRestoreBackAvailable
        {
            get { return _isRestoreBackAvailable; }
            set { Set(() => IsRestoreBackAvailable, ref _isRestoreBackAvailable, value); }
        }

        public bool IsExportAvailable
        {
            get { return _isExportAvailable; }
            set { Set(() => IsExportAvailable, ref _isExportAvailable, value); }
        }

        public string NotCompatibleText
        {
            get { return _notCompatibleText; }
            set { Set(() => NotCompatibleText, ref _notCompatibleText, value); }
        }

        public CompatibilityStateViewModel(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Clearing all flags makes CompatibilityType read Incompatible. The notification is raised
        /// here because the flag setters do not raise it.
        /// </summary>
        public void Reset()
        {
            IsRecoverDeletedAvailable = false;
            IsRetrieveExistingAvailable = false;
            IsRestoreBackAvailable = false;
            IsExportAvailable = false;

            RaisePropertyChanged(() => CompatibilityType);
        }
    }
}
