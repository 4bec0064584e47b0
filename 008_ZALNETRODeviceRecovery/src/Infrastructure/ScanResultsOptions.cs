using System;
using ED.Shared.Infrastructure;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.Infrastructure
{
    /// <summary>
    /// Contains parameters which are used to initialize ScanResults pages, these parameters
    /// set what sort of elements will be visible and which will not.
    /// </summary>
    /// <remarks> This is one of the key classes which defines different behaviour of 
    /// the ScanResultsPages for different scanning modes </remarks>
    public class ScanResultsOptions : CommonViewModel
    {
        #region === Private Fields ===
        /// <summary>
        /// Each field backs one public property; write through the property so bound views get a
        /// change notification.
        /// </summary>
        private ZALNETRO.Enums.DeviceType _deviceType;
        private string _scanProcessMessage;
        private string _trialModeMessage;

        private bool _isRestoreButtonAvailable;
        private bool _isExportButtonAvailable;
        private bool _isFilterButtonAvailable;
        private bool _isAdvancedSearchButtonAvailable;
        private bool _isDeleteExistingFilterAvailable;

        private bool _isProgressIndicatorAvailable;
        private bool _isPauseButtonAvailable;
        private bool _isStopButtonAvailable;

        #endregion === Private Fields ===

        #region == Public Properties ===

        /// <summary>
        /// Returns and sets string which is used to define corresponding caption.
        /// </summary>
        public string ScanProcessMessage
        {
            get
            {
                return _scanProcessMessage;
            }
            set
            {
                // Set stores the value and raises change notification only when it differs from
                // the current one, so assigning the same text again does not refresh bindings.
                Set(() => ScanProcessMessage, ref _scanProcessMessage, value);
            }
        }

        /// <summary>
        /// Returns and sets string which is used to show demo mode ( trial version ).
        /// </summary>
        public string TrialModeMessage
        {
            get
            {
                return _trialModeMessage;
            }
            set
            {
                Set(() => TrialModeMessage, ref _trialModeMessage, value);
            }
        }


        #region -- Top Menu Buttons Visibility --
        /// <summary>
        /// These flags only tell the view what to show; nothing here checks them against DeviceType
        /// or against each other.
        /// </summary>
        public bool IsRestoreButtonAvailable
        {
            get
            {
                return _isRestoreButtonAvailable;
            }
            set
            {
                Set(() => IsRestoreButtonAvailable, ref _isRestoreButtonAvailable, value);
            }
        }

        public bool IsExportButtonAvailable
        {
            get
            {
                return _isExportButtonAvailable;
            }
            set
            {
                Set(() => IsExportButtonAvailable, ref _isExportButtonAvailable, value);
            }
        }

        public bool IsFilterButtonAvailable
        {
            get
            {
                return _isFilterButtonAvailable;
            }
            set
            {
                Set(() => IsFilterButtonAvailable, ref _isFilterButtonAvailable, value);
            }
        }

        public bool IsAdvancedSearchButtonAvailable
        {
            get
            {
                return _isAdvancedSearchButtonAvailable;
            }
            set
            {
                Set(() => IsAdvancedSearchButtonAvailable, ref _isAdvancedSearchButtonAvailable, value);
            }
        }

        public bool IsDeleteExistingFilterAvailable
        {
            get
            {
                return _isDeleteExistingFilterAvailable;
            }
            set
            {
                Set(() => IsDeleteExistingFilterAvailable, ref _isDeleteExistingFilterAvailable, value);
            }
        }


        #region -- Progress Indicator-
        /// <summary>
        /// Pause and stop are independent of the progress indicator; hiding the indicator does not
        /// turn them off here.
        /// </summary>
        public bool IsProgressIndicatorAvailable
        {
            get
            {
                return _isProgressIndicatorAvailable;
            }
            set
            {
                Set(() => IsProgressIndicatorAvailable, ref _isProgressIndicatorAvailable, value);
            }
        }

        public bool IsPauseButtonAvailable
        {
            get
            {
                return _isPauseButtonAvailable;
            }
            set
            {
                Set(() => IsPauseButtonAvailable, ref _isPauseButtonAvailable, value);
            }
        }

        public bool IsStopButtonAvailable
        {
            get
            {
                return _isStopButtonAvailable;
            }
            set
            {
                Set(() => IsStopButtonAvailable, ref _isStopButtonAvailable, value);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Returns and sets DeviceType for which current window is created
        /// </summary>
        public ZALNETRO.Enums.DeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                Set(() => DeviceType, ref _deviceType, value);
            }
        }

        #endregion === Public Properties ===


        /// <summary>
        /// Initializes new instance of the ScanResultsOptions class
        /// </summary>
        /// <param name="deviceType">device type for which scan results page is created </param>
        /// <param name="scanProcessMessage">message which is displayed in scan results page</param>
        /// <param name="trialModeMessage">string which is displayed to show demo mode</param>       
        /// <param name="isRestoreButtonAvailable">flag indicating whether restore button is available</param>
        /// <param name="isExportButtonAvailable">flag indicating whether export button is available</param>
        public ScanResultsOptions( ZALNETRO.Enums.DeviceType deviceType,
                                   string scanProcessMessage,
                                   string trialModeMessage,
                                   bool isRestoreButtonAvailable,
                                   bool isExportButtonAvailable,
                                   bool isFilterButtonAvailable,
                                   bool isAdvancedSearchButtonAvailable,
                                   bool isDeleteExistingFilterAvailable,
                                   bool isProgressIndicatorAvailable,
                                   bool isPauseButtonAvailable,
                                   bool isStopButtonAvailable)
            : base((ILogger)null)
        {
            // The base call passes a null logger, cast so that the ILogger constructor overload is
            // chosen. Values are stored through the properties, so the setters' notifications fire
            // here too.
            DeviceType = deviceType;
            ScanProcessMessage = scanProcessMessage;
            TrialModeMessage = trialModeMessage;

            // The eight flags arrive positionally and all have the same type, so a swapped
            // argument still compiles; keep callers in this exact order.
            IsRestoreButtonAvailable = isRestoreButtonAvailable;
            IsExportButtonAvailable = isExportButtonAvailable;
            IsFilterButtonAvailable = isFilterButtonAvailable;
            IsAdvancedSearchButtonAvailable = isAdvancedSearchButtonAvailable;
            IsDeleteExistingFilterAvailable = isDeleteExistingFilterAvailable;

            IsProgressIndicatorAvailable = isProgressIndicatorAvailable;
            IsPauseButtonAvailable = isPauseButtonAvailable;
            IsStopButtonAvailable = isStopButtonAvailable;
        }
    }
}
