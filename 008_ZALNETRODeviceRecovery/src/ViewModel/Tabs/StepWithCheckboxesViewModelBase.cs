/*
 * This abstract view-model base keeps track of which kinds of device data the user has ticked for
 * recovery. It turns that selection into a ScanType flag set, analytics events and a
 * DataSelectionTypeMessage. Each checkbox setter goes through MvvmLight's Set. Only when the value
 * really changes does it raise notifications for the computed IsAnythingSelected and
 * IsStartScanEnabled, then call CheckSelected. Derived steps read the selection through
 * GetScanType and GetActionNameForStartScanAction, convert between ScanType values and string
 * keys, and clear everything with ResetSelection. Entering the step ticks messages.
 */
using System;
using System.Windows.Input;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Tracking;
using ZALNETRO.DeviceRecovery.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using ED.Shared.Messages;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.Enums;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs
{
    /// <summary>
    /// Derived tab steps inherit the twelve checkbox properties and the select-all flag, and must
    /// call the logger-taking base constructor through this one.
    /// </summary>
    public abstract class StepWithCheckboxesViewModelBase : TabStepViewModelBase
    {
        /// <summary>
        /// Shared with derived classes and used by PublishGUIEvent to report GUI control events.
        /// </summary>
        protected readonly IMixPanelAnalyticsApi MixPanelAnalyticsApi;
        #region private fields

        /// <summary>
        /// The backing fields are read directly by IsAnythingSelected, so they must stay in sync
        /// with the properties that notify on change.
        /// </summary>
        private bool _isMessagesSelected;
        private bool _isCallHistorySelected;
        private bool _isContactsSelected;
        private bool _isNotesSelected;
        private bool _isCalendarSelected;
        private bool _isWhatsAppSelected;
        private bool _isPhotosSelected;
        private bool _isVideosSelected;
        private bool _isInternetHistorySelected;
        private bool _isKikSelected;
        private bool _isViberSelected;
        private bool _isRestrictionCodeSelected;
        /// <summary>
        /// Unlike IsAnythingSelected, this flag is not computed from the others; it changes only
        /// through the IsAllSelected setter.
        /// </summary>
        private bool _isAllSelected;		
        #endregion

        #region constructor

        /// <summary>
        /// The logger goes to the base class; the analytics API is kept for every PublishGUIEvent
        /// call.
        /// </summary>
        protected StepWithCheckboxesViewModelBase(ILogger logger, IMixPanelAnalyticsApi mixPanelAnalyticsApi)
            : base(logger)
        {
            MixPanelAnalyticsApi = mixPanelAnalyticsApi;
        }

        #endregion


        #region properties

        /// <summary>
        /// Computed, so it raises no change event of its own; each checkbox setter raises it
        /// explicitly after the underlying field changes.
        /// </summary>
        public bool IsStartScanEnabled => IsAnythingSelected;

        public bool IsMessagesSelected
        {
            get { return _isMessagesSelected; }
            set
            {
                // Set returns false when the new value equals the old one, so assigning the same
                // value sends no notification, no message and no analytics event.
                if (!Set(() => IsMessagesSelected, ref _isMessagesSelected, value))
                    return;
                // These two properties derive from the fields and would show stale values in
                // bindings without these explicit notifications.
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                // The string is the control name passed to analytics when the box is ticked.
                CheckSelected("Select messages", value);
            }
        }


        public bool IsCallHistorySelected
        {
            get { return _isCallHistorySelected; }
            set
            {
                if (!Set(() => IsCallHistorySelected, ref _isCallHistorySelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select call history", value);
            }
        }

        public bool IsContactsSelected
        {
            get { return _isContactsSelected; }
            set
            {
                if (!Set(() => IsContactsSelected, ref _isContactsSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select contacts", value);
            }
        }

        public bool IsNotesSelected
        {
            get { return _isNotesSelected; }
            set
            {
                if (!Set(() => IsNotesSelected, ref _isNotesSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select notes", value);
            }
        }

        public bool IsCalendarSelected
        {
            get { return _isCalendarSelected; }
            set
            {
                if (!Set(() => IsCalendarSelected, ref _isCalendarSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select calendar", value);
            }
        }

        public bool IsWhatsAppSelected
        {
            get { return _isWhatsAppSelected; }
            set
            {
                if (!Set(() => IsWhatsAppSelected, ref _isWhatsAppSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select whatsapp", value);
            }
        }

        public bool IsPhotosSelected
        {
            get { return _isPhotosSelected; }
            set
            {
                if (!Set(() => IsPhotosSelected, ref _isPhotosSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select photos", value);
            }
        }

        public bool IsVideosSelected
        {
            get { return _isVideosSelected; }
            set
            {
                if (!Set(() => IsVideosSelected, ref _isVideosSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select videos", value);
            }
        }

        public bool IsInternetHistorySelected
        {
            get { return _isInternetHistorySelected; }
            set
            {
                if (!Set(() => IsInternetHistorySelected, ref _isInternetHistorySelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select internet history", value);
            }
        }

        public bool IsKikSelected
        {
            get { return _isKikSelected; }
            set
            {
                if (!Set(() => IsKikSelected, ref _isKikSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select kik messages", value);
            }
        }

        public bool IsViberSelected
        {
            get { return _isViberSelected; }
            set
            {
                if (!Set(() => IsViberSelected, ref _isViberSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select viber messages", value);
            }
        }

        /// <summary>
        /// IsAnythingSelected reads this one through the property rather than the field, which
        /// yields the same value.
        /// </summary>
        public bool IsRestrictionCodeSelected
        {
            get { return _isRestrictionCodeSelected; }
            set
            {
                if (!Set(() => IsRestrictionCodeSelected, ref _isRestrictionCodeSelected, value))
                    return;
                RaisePropertyChanged(() => IsAnythingSelected);
                RaisePropertyChanged(() => IsStartScanEnabled);
                CheckSelected("Select Restriction/screen time code", value);
            }
        }

        /// <summary>
        /// A shared tail for every checkbox setter, run only after a real change. Unticking clears
        /// the select-all flag. Ticking publishes an analytics event unless select-all is set. Both
        /// paths then broadcast the current selection. For example, with IsAllSelected true,
        /// ticking Kik publishes nothing but still sends the message.
        /// </summary>
        private void CheckSelected(string consoleName, bool value)
        {
            if (value == false)
            {
                // Once any single box is cleared, the select-all state can no longer be accurate.
                IsAllSelected = false;
            }
            else if (!IsAllSelected)
            {
                // While select-all is set, individual ticks are not reported separately.
                PublishGUIEvent(consoleName);
            }

            // Carries whether at least one box is still ticked after this change. For example,
            // unticking the last ticked box sends false.
            MessengerInstance.Send(new DataSelectionTypeMessage(IsAnythingSelected));
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            //we have to prevent clicking sub options, and than clicking Select all
            //which would send up command back to IsAllSelected = false
            set { Set(() => IsAllSelected, ref _isAllSelected, value); }
        }

        /// <summary>
        /// Created on first access and cached in _selectAllCommand. Its action only publishes a
        /// "Select all" analytics event.
        /// </summary>
        public ICommand SelectAllCommand => _selectAllCommand ??
                                            (_selectAllCommand = new RelayCommand(() =>
                                                {
                                                    PublishGUIEvent("Select all");
                                                }
                                                ));

        private ICommand _selectAllCommand;

        /// <summary>
        /// True when at least one of the twelve flags is set; false after ResetSelection or before
        /// anything is ticked.
        /// </summary>
        public bool IsAnythingSelected => _isMessagesSelected ||
                                          _isCallHistorySelected || _isContactsSelected || _isNotesSelected ||
                                          _isCalendarSelected || _isWhatsAppSelected || _isPhotosSelected ||
                                          _isVideosSelected ||
                                          _isInternetHistorySelected || _isKikSelected || _isViberSelected||IsRestrictionCodeSelected;
        #endregion

		
        #region protected methods
        /// <summary>
        /// Starts from the zero value, meaning no flags, and ORs in one flag per ticked box. For
        /// example, messages and photos ticked gives ScanType.Messages | ScanType.Photo. With
        /// nothing ticked, it returns 0.
        /// </summary>
        protected ScanType GetScanType()
        {
            ScanType scanType = 0;

            if (IsMessagesSelected)
                scanType |= ScanType.Messages;

            if (IsCallHistorySelected)
                scanType |= ScanType.CallHistory;

            if (IsContactsSelected)
                scanType |= ScanType.Contacts;

            if (IsNotesSelected)
                scanType |= ScanType.Notes;

            if (IsCalendarSelected)
                scanType |= ScanType.Calendar;

            if (IsWhatsAppSelected)
                scanType |= ScanType.WhatsApp;

            if (IsPhotosSelected)
                scanType |= ScanType.Photo;

            if (IsVideosSelected)
                scanType |= ScanType.Video;

            if (IsInternetHistorySelected)
                scanType |= ScanType.InternetHistory;

            if (IsKikSelected)
                scanType |= ScanType.Kik;

            if (IsViberSelected)
                scanType |= ScanType.Viber;

            if (IsRestrictionCodeSelected)
                scanType |= ScanType.RestrictionCode;

            return scanType;
        }

        /// <summary>
        /// Maps one string key to a single ScanType. Null or empty input throws
        /// ArgumentNullException, and any unmatched key throws ArgumentOutOfRangeException. Only
        /// eight keys are recognised; photos, videos, internet history and restriction code have
        /// none. string.Equals(string) compares ordinally and is case-sensitive, so "SMS" throws.
        /// </summary>
        protected ScanType GetReversedScanTypeFromString(string str)
        {
            if (string.IsNullOrEmpty(str)) throw new ArgumentNullException();

            if (str.Equals("sms"))
                return ScanType.Messages;
            if (str.Equals("call_history"))
                return ScanType.CallHistory;
            if (str.Equals("address_book"))
                return ScanType.Contacts;
            if (str.Equals("notes"))
                return ScanType.Notes;
            if (str.Equals("calendar"))
                return ScanType.Calendar;
            if (str.Equals("whatsapp"))
                return ScanType.WhatsApp;
            if (str.Equals("kik"))
                return ScanType.Kik;
            if (str.Equals("viber"))
                return ScanType.Viber;

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The reverse of the key lookup, using equality rather than a flag test. A combined value
        /// such as Messages | Contacts therefore matches no branch and throws, as do Photo, Video,
        /// InternetHistory and RestrictionCode.
        /// </summary>
        protected string GetScanTypeStringFromEnum(ScanType scanType)
        {
            if (scanType == ScanType.Messages)
                return "sms";

            if (scanType == ScanType.CallHistory)
                return "call_history";

            if (scanType == ScanType.Contacts)
                return "address_book";

            if (scanType == ScanType.Notes)
                return "notes";

            if (scanType == ScanType.Calendar)
                return "calendar";

            if (scanType == ScanType.Kik)
                return "kik";

            if (scanType == ScanType.WhatsApp)
                return "whatsapp";

            if (scanType == ScanType.Viber)
                return "viber";


            throw new ArgumentOutOfRangeException();
        }

        #endregion

        /// <summary>
        /// The state argument is ignored. Every entry into the step ticks messages, and if it is
        /// already ticked, Set makes this a no-op.
        /// </summary>
        public override void OnStepEntered(object state)
        {
            PreselectItemsForIos();
        }

        /// <summary>
        /// Assigning through the property, not the field, makes the preselection behave like a user
        /// click: notifications, the analytics event (unless select-all is set) and the selection
        /// message all fire.
        /// </summary>
        private void PreselectItemsForIos()
        {
            IsMessagesSelected = true;
        }

        #region private methods

        /// <summary>
        /// The app name comes from the DeviceType of the current WPF Application cast to App, so
        /// the cast throws InvalidCastException if Application.Current is not an App.
        /// </summary>
        private void PublishGUIEvent(string controlName)
        {
            MixPanelAnalyticsApi.PublishGUIControlEvent(((App)System.Windows.Application.Current).DeviceType.GetAppName(),
                "Recovery from device",
                controlName,
                "selected - check");
        }

        /// <summary>
        /// Reports a single label even when several boxes are ticked. Select-all wins, then the
        /// first ticked box in this fixed order. For example, contacts and photos ticked gives
        /// "clicked - contacts manually selected".
        /// </summary>
        protected string GetActionNameForStartScanAction()
        {
            string actionName = string.Empty;
            if (IsAllSelected)
            {
                actionName = "clicked - all data types selected";
            }
            else if (IsMessagesSelected)
            {
                actionName = "clicked - messages manually selected";
            }
            else if (IsCallHistorySelected)
            {
                actionName = "clicked - call history manually selected";
            }
            else if (IsContactsSelected)
            {
                actionName = "clicked - contacts manually selected";
            }
            else if (IsNotesSelected)
            {
                actionName = "clicked - notes manually selected";
            }
            else if (IsCalendarSelected)
            {
                actionName = "clicked - calendar manually selected";
            }
            else if (IsWhatsAppSelected)
            {
                actionName = "clicked - whatsapp manually selected";
            }
            else if (IsPhotosSelected)
            {
                actionName = "clicked - photos manually selected";
            }
            else if (IsVideosSelected)
            {
                actionName = "clicked - videos manually selected";
            }
            else if (IsInternetHistorySelected)
            {
                actionName = "clicked - internet history manually selected";
            }
            else if (IsKikSelected)
            {
                actionName = "clicked - kik manually selected";
            }
            else if (IsViberSelected)
            {
                actionName = "clicked - viber manually selected";
            }
            else if (IsRestrictionCodeSelected)
            {
                actionName = "clicked - restriction/screen time code manually selected";
            }

            // With nothing ticked and select-all unset, no branch assigns a label, so the plain
            // "clicked" is used.
            if (string.IsNullOrWhiteSpace(actionName))
                actionName = "clicked";

            return actionName;
        }
        #endregion

        /// <summary>
        /// Each box that was actually ticked goes through CheckSelected on being cleared, so one
        /// DataSelectionTypeMessage is sent per such box, and the last one reports false. Unticking
        /// never publishes analytics, and boxes already clear send nothing.
        /// </summary>
        protected void ResetSelection()
        {
            IsAllSelected = false;
            IsMessagesSelected = false;
            IsKikSelected = false;
            IsViberSelected = false;
            IsWhatsAppSelected = false;
            IsPhotosSelected = false;
            IsVideosSelected = false;
            IsContactsSelected = false;
            IsCalendarSelected = false;
            IsCallHistorySelected = false;
            IsInternetHistorySelected = false;
            IsRestrictionCodeSelected = false;
            IsNotesSelected = false;
        }
    }
}
