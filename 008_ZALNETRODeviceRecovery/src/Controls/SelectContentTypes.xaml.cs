/*
 * Presents a set of content categories as checkboxes with a tri-state select-all box, and keeps
 * the two in step. Each category has an Is*Enabled flag and a two-way Select* flag. A change to
 * either runs OnCheckboxesChanged, which calls RecalculateSelectAll to set the box to checked when
 * every enabled category is ticked, unchecked when none is, and indeterminate otherwise. Checking
 * or unchecking the box works the other way, through SetAllCheckboxes, which writes every Select*
 * flag and ticks only enabled categories. SelectAll is the flag shared by both paths, and
 * SelectAllClicked runs when select-all turns on from off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZALNETRO.Enums;

namespace ZALNETRO.DeviceRecovery.Controls
{
    /// <summary>
    /// Interaction logic for SelectContentTypes.xaml
    /// </summary>
    public partial class SelectContentTypes : UserControl
    {
        public SelectContentTypes()
        {
            // InitializeComponent creates the named elements ChkSelectAll and
            // checkBoxRestrictionCode, which RecalculateSelectAll and SetAllCheckboxes
            // dereference.
            InitializeComponent();
        }

        #region Dependency Properties

        /// <summary>
        /// Defaults to FromApp and has no change callback, so setting it does not recalculate the
        /// select-all state.
        /// </summary>
        public static readonly DependencyProperty BackupSourceProperty =
            DependencyProperty.Register("BackupSource", typeof(BackupSource), typeof(SelectContentTypes),
                new PropertyMetadata(BackupSource.FromApp));

        public BackupSource BackupSource
        {
            get { return (BackupSource)GetValue(BackupSourceProperty); }
            set { SetValue(BackupSourceProperty, value); }
        }

        /// <summary>
        /// Each Is*Enabled flag defaults to true and shares OnCheckboxesChanged with the Select*
        /// flags, so enabling or disabling a category recalculates the select-all box. For example,
        /// disabling the only unticked category turns the box fully checked.
        /// </summary>
        public static readonly DependencyProperty IsMessageEnabledProperty =
            DependencyProperty.Register("IsMessageEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsCallEnabledProperty =
            DependencyProperty.Register("IsCallEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsContactEnabledProperty =
            DependencyProperty.Register("IsContactEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsCalendarEnabledProperty =
            DependencyProperty.Register("IsCalendarEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsNoteEnabledProperty =
            DependencyProperty.Register("IsNoteEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsPhotoEnabledProperty =
            DependencyProperty.Register("IsPhotoEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsVideoEnabledProperty =
            DependencyProperty.Register("IsVideoEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsInternetEnabledProperty =
            DependencyProperty.Register("IsInternetEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsKikEnabledProperty =
            DependencyProperty.Register("IsKikEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        public static readonly DependencyProperty IsViberEnabledProperty =
            DependencyProperty.Register("IsViberEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        /// <summary>
        /// This flag alone does not make the restriction-code category count. SetAllCheckboxes and
        /// RecalculateSelectAll also require the checkBoxRestrictionCode element itself to be
        /// enabled.
        /// </summary>
        public static readonly DependencyProperty IsRestrictionCodeEnabledProperty =
            DependencyProperty.Register("IsRestrictionCodeEnabled", typeof(Boolean), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(true, OnCheckboxesChanged));

        /// <summary>
        /// Every Is*Enabled and Select* property follows the same wrapper pattern: writing false
        /// through the setter also clears SelectAll. WPF bindings and styles write the dependency
        /// property directly and bypass CLR setters, so this clearing happens only when code
        /// assigns the property. The change callback fires either way.
        /// </summary>
        public bool IsMessageEnabled
        {
            get { return (bool)GetValue(IsMessageEnabledProperty); }
            set
            {
                SetValue(IsMessageEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsCallEnabled
        {
            get { return (bool)GetValue(IsCallEnabledProperty); }
            set
            {
                SetValue(IsCallEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsContactEnabled
        {
            get { return (bool)GetValue(IsContactEnabledProperty); }
            set
            {
                SetValue(IsContactEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsCalendarEnabled
        {
            get { return (bool)GetValue(IsCalendarEnabledProperty); }
            set
            {
                SetValue(IsCalendarEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsNoteEnabled
        {
            get { return (bool)GetValue(IsNoteEnabledProperty); }
            set
            {
                SetValue(IsNoteEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsPhotoEnabled
        {
            get { return (bool)GetValue(IsPhotoEnabledProperty); }
            set
            {
                SetValue(IsPhotoEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsVideoEnabled
        {
            get { return (bool)GetValue(IsVideoEnabledProperty); }
            set
            {
                SetValue(IsVideoEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set
            {
                SetValue(IsWhatsAppEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsInternetEnabled
        {
            get { return (bool)GetValue(IsInternetEnabledProperty); }
            set
            {
                SetValue(IsInternetEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsKikEnabled
        {
            get { return (bool)GetValue(IsKikEnabledProperty); }
            set
            {
                SetValue(IsKikEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsViberEnabled
        {
            get { return (bool)GetValue(IsViberEnabledProperty); }
            set
            {
                SetValue(IsViberEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        public bool IsRestrictionCodeEnabled
        {
            get { return (bool)GetValue(IsRestrictionCodeEnabledProperty); }
            set
            {
                SetValue(IsRestrictionCodeEnabledProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectMessages.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectMessagesProperty =
            DependencyProperty.Register("SelectMessages", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        /// <summary>
        /// Binds two-way by default, so a binding on this property both feeds it and receives the
        /// writes made by SetAllCheckboxes.
        /// </summary>
        public bool SelectMessages
        {
            get { return (bool)GetValue(SelectMessagesProperty); }
            set
            {
                SetValue(SelectMessagesProperty, value);

                // Reached when SetAllCheckboxes writes false, including for a disabled category
                // during select-all; OnSelectAllChecked then recalculates SelectAll.
                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectCallHistory.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectCallHistoryProperty =
            DependencyProperty.Register("SelectCallHistory", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectCallHistory
        {
            get { return (bool)GetValue(SelectCallHistoryProperty); }
            set
            {
                SetValue(SelectCallHistoryProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectContacts.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectContactsProperty =
            DependencyProperty.Register("SelectContacts", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectContacts
        {
            get { return (bool)GetValue(SelectContactsProperty); }
            set
            {
                SetValue(SelectContactsProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectNotes.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectNotesProperty =
            DependencyProperty.Register("SelectNotes", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectNotes
        {
            get { return (bool)GetValue(SelectNotesProperty); }
            set
            {
                SetValue(SelectNotesProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectCalendar.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectCalendarProperty =
            DependencyProperty.Register("SelectCalendar", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectCalendar
        {
            get { return (bool)GetValue(SelectCalendarProperty); }
            set
            {
                SetValue(SelectCalendarProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectWhatsAppChat.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectWhatsAppChatProperty =
            DependencyProperty.Register("SelectWhatsAppChat", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectWhatsAppChat
        {
            get { return (bool)GetValue(SelectWhatsAppChatProperty); }
            set
            {
                SetValue(SelectWhatsAppChatProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectPhotos.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectPhotosProperty =
            DependencyProperty.Register("SelectPhotos", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectPhotos
        {
            get { return (bool)GetValue(SelectPhotosProperty); }
            set
            {
                SetValue(SelectPhotosProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        // Using a DependencyProperty as the backing store for SelectVideos.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectVideosProperty =
            DependencyProperty.Register("SelectVideos", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectVideos
        {
            get { return (bool)GetValue(SelectVideosProperty); }
            set
            {
                SetValue(SelectVideosProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }
        // Using a DependencyProperty as the backing store for SelectInternetHistory.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectInternetHistoryProperty =
            DependencyProperty.Register("SelectInternetHistory", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectInternetHistory
        {
            get { return (bool)GetValue(SelectInternetHistoryProperty); }
            set
            {
                SetValue(SelectInternetHistoryProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }
        // Using a DependencyProperty as the backing store for SelectKik.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectKikProperty =
            DependencyProperty.Register("SelectKik", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectKik
        {
            get { return (bool)GetValue(SelectKikProperty); }
            set
            {
                SetValue(SelectKikProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }
        /// <summary>
        /// Same shape as the other Select* properties: it defaults to false, binds two-way and
        /// shares OnCheckboxesChanged.
        /// </summary>
        public static readonly DependencyProperty SelectViberProperty =
            DependencyProperty.Register("SelectViber", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectViber
        {
            get { return (bool)GetValue(SelectViberProperty); }
            set
            {
                SetValue(SelectViberProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }
        /// <summary>
        /// Select-all ticks this only when checkBoxRestrictionCode is enabled and
        /// IsRestrictionCodeEnabled is true; otherwise SetAllCheckboxes writes false here.
        /// </summary>
        public static readonly DependencyProperty SelectRestrictionCodeProperty =
            DependencyProperty.Register("SelectRestrictionCode", typeof(bool), typeof(SelectContentTypes),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckboxesChanged));

        public bool SelectRestrictionCode
        {
            get { return (bool)GetValue(SelectRestrictionCodeProperty); }
            set
            {
                SetValue(SelectRestrictionCodeProperty, value);

                if (!value)
                {
                    SelectAll = false;
                }
            }
        }

        /// <summary>
        /// Flag for whether select-all is on. It has no change callback, so setting it does not by
        /// itself change any category or ChkSelectAll. OnSelectAllChecked reads it to decide
        /// whether SelectAllClicked runs. Every false write through a Select* or Is*Enabled setter
        /// clears it, and RecalculateSelectAll sets it true when every enabled category is ticked.
        /// </summary>
        public static readonly DependencyProperty SelectAllProperty = DependencyProperty.Register("SelectAll", typeof(bool), typeof(SelectContentTypes), new PropertyMetadata(false));

        public bool SelectAll
        {
            get { return (bool)GetValue(SelectAllProperty); }
            set { SetValue(SelectAllProperty, value); }
        }

        /// <summary>
        /// Command that OnSelectAllChecked runs with a null parameter, and only when SelectAll was
        /// false at that moment. A null command is skipped.
        /// </summary>
        public static readonly DependencyProperty SelectAllClickedProperty = DependencyProperty.Register("SelectAllClicked", typeof(ICommand), typeof(SelectContentTypes), new PropertyMetadata(null));

        public ICommand SelectAllClicked
        {
            get { return (ICommand)GetValue(SelectAllClickedProperty); }
            set { SetValue(SelectAllClickedProperty, value); }
        }

        #endregion

        /// <summary>
        /// Handles the select-all box becoming checked. The SelectAll test makes the command fire
        /// once per off-to-on change; a check that arrives while SelectAll is already true skips
        /// it. SetAllCheckboxes(true) then ticks each enabled category. The closing
        /// RecalculateSelectAll settles SelectAll and the box after the per-property recalculations
        /// made during those writes.
        /// </summary>
        private void OnSelectAllChecked(object sender, RoutedEventArgs e)
        {
            if (!SelectAll)
            {
                // The command runs before any category flag changes, so it sees the selection as
                // it was before select-all.
                SelectAllClicked?.Execute(null);
                SelectAll = true;
            }

            // Each disabled category gets false here, and its setter clears SelectAll, which the
            // next line can restore. Example: every category is enabled except Kik. SelectKik
            // becomes false and SelectAll false. RecalculateSelectAll then sees SelectKik false
            // but IsKikEnabled also false, so the condition holds and SelectAll returns to true.
            SetAllCheckboxes(true);
            RecalculateSelectAll(this);
        }

        /// <summary>
        /// Handles the box becoming unchecked: every Select* flag is written false through its
        /// setter, and SelectAll ends false. Unlike the checked path, SelectAllClicked is not run.
        /// </summary>
        private void OnSelectAllUnchecked(object sender, RoutedEventArgs e)
        {
            SetAllCheckboxes(false);
            SelectAll = false;
        }

        /// <summary>
        /// Writes every Select* flag through its CLR setter as that category's enabled flag AND
        /// newValue, so false clears all of them and true ticks only enabled ones. Each write that
        /// changes a value triggers OnCheckboxesChanged, so the box passes through intermediate
        /// states during the sequence. OnSelectAllChecked recalculates once more at the end.
        /// </summary>
        private void SetAllCheckboxes(bool newValue)
        {
            SelectMessages = IsMessageEnabled & newValue;
            SelectCallHistory = IsCallEnabled & newValue;
            SelectContacts = IsContactEnabled & newValue;
            SelectNotes = IsNoteEnabled & newValue;
            SelectCalendar = IsCalendarEnabled & newValue;
            SelectWhatsAppChat = IsWhatsAppEnabled & newValue;
            SelectPhotos = IsPhotoEnabled & newValue;
            SelectVideos = IsVideoEnabled & newValue;
            SelectInternetHistory = IsInternetEnabled & newValue;
            SelectKik = IsKikEnabled & newValue;
            SelectViber = IsViberEnabled & newValue;
            // & binds tighter than &&, so this reads checkBoxRestrictionCode.IsEnabled &&
            // (IsRestrictionCodeEnabled & newValue).
            SelectRestrictionCode = checkBoxRestrictionCode.IsEnabled && IsRestrictionCodeEnabled & newValue;
        }

        /// <summary>
        /// Shared change callback of every Is*Enabled and Select* property. WPF runs it only when
        /// the effective value actually changes, so writing the same value twice recalculates once.
        /// </summary>
        private static void OnCheckboxesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only with properties owned by this control, so d is
            // always a SelectContentTypes.
            var control = (SelectContentTypes)d;
            RecalculateSelectAll(control);
        }

        /// <summary>
        /// Maps the twelve categories onto the tri-state select-all box. The full branch is tested
        /// first, so when every category is disabled the box shows checked even with nothing
        /// ticked. Only the full branch writes SelectAll; the empty and partial branches change
        /// only ChkSelectAll.IsChecked and leave SelectAll as it was.
        /// </summary>
        private static void RecalculateSelectAll(SelectContentTypes control)
        {
            // Every enabled category must be ticked; disabled categories are not required.
            if ((control.SelectMessages || !control.IsMessageEnabled) &&
                (control.SelectCallHistory || !control.IsCallEnabled) &&
                (control.SelectContacts || !control.IsContactEnabled) &&
                (control.SelectNotes || !control.IsNoteEnabled) &&
                (control.SelectCalendar || !control.IsCalendarEnabled) &&
                (control.SelectWhatsAppChat || !control.IsWhatsAppEnabled) &&
                (control.SelectPhotos || !control.IsPhotoEnabled) &&
                (control.SelectVideos || !control.IsVideoEnabled) &&
                (control.SelectInternetHistory || !control.IsInternetEnabled) &&
                (control.SelectKik || !control.IsKikEnabled) &&
                (control.SelectViber || !control.IsViberEnabled) &&
                (control.SelectRestrictionCode || !(control.checkBoxRestrictionCode.IsEnabled && control.IsRestrictionCodeEnabled)))
            {
                control.SelectAll = true;
                control.ChkSelectAll.IsChecked = true;
            }
            else if (!control.SelectMessages && !control.SelectCallHistory &&
                     !control.SelectContacts && !control.SelectNotes && !control.SelectCalendar &&
                     !control.SelectWhatsAppChat && !control.SelectPhotos && !control.SelectVideos &&
                     !control.SelectInternetHistory && !control.SelectKik && !control.SelectViber &&
                     !control.SelectRestrictionCode)
            {
                // Nothing is ticked, counting disabled categories too. For example, with all
                // twelve enabled and every Select* false, the box is unchecked. SelectAll is not
                // written here.
                control.ChkSelectAll.IsChecked = false;
            }
            else
            {
                // Some but not all enabled categories are ticked, or only a disabled one is.
                // Example: twelve enabled and three ticked. Null puts the three-state box into its
                // indeterminate state.
                control.ChkSelectAll.IsChecked = null;
            }
        }
    }
}
