using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.DeviceRecovery.View.Popups
{
    /// <summary>
    /// A dialog window that shows its view model through the data templates of PopupTemplates.xaml
    /// (which also show the steps of the popups with steps and of the export/restore wizard).
    /// </summary>
    public class PopupView : DialogWindow
    {
        /// <summary>
        /// Each instance gets its own PopupTemplates. The content shows the view model through
        /// those data templates.
        /// </summary>
        public PopupView(string title)
        {
            Title = title;
            Resources.MergedDictionaries.Add(new PopupTemplates());
            // Width stays between 360 and 640 whatever the template asks for, with a margin of 24
            // all round.
            var content = new ContentControl { Margin = new Thickness(24), MinWidth = 360, MaxWidth = 640 };
            // A binding without a path: the content is the window's DataContext itself.
            content.SetBinding(ContentProperty, new Binding());
            Content = content;
        }
    }

    public partial class PopupTemplates : ResourceDictionary
    {
        /// <summary>
        /// Loads PopupTemplates.xaml; each call makes a new dictionary.
        /// </summary>
        public PopupTemplates()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// True (or Visible) when the value's text is the parameter, e.g. an enum step; with Invert the
    /// other way round. Back, a checked box gives the enum member the parameter names.
    /// </summary>
    public class IsConverter : IValueConverter
    {
        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Compares text, so an enum value matches its member name, and a null value matches
            // only a null parameter. For example, RestoreSteps.Progress with parameter "Progress"
            // gives true, or false with Invert.
            var result = string.Equals(value?.ToString(), parameter?.ToString()) != Invert;
            // For a Visibility target, false gives Collapsed, not Hidden; any other target gets
            // the bool.
            return targetType == typeof(Visibility) ? (result ? Visibility.Visible : Visibility.Collapsed) : (object)result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a checked box writes back; unchecking leaves the source as it is. Parse is
            // case-sensitive and throws when the parameter names no member of targetType.
            return value is bool isChecked && isChecked ? Enum.Parse(targetType, parameter.ToString()) : Binding.DoNothing;
        }
    }

    /// <summary>Titled after the tab it shows (settings, trust the computer, connect the device).</summary>
    public class PopupWithStepsView : PopupView { public PopupWithStepsView() : base(null) { SetBinding(TitleProperty, "CurrentTab.TabViewModelTitle"); } }
    /// <summary>
    /// Titles are fixed English text passed to the base.
    /// </summary>
    public class ActivationPopupView : PopupView { public ActivationPopupView() : base("Activation") { } }
    public class ActivationUpgradePopupView : PopupView { public ActivationUpgradePopupView() : base("Upgrade") { } }
    /// <summary>The activation popup (ActivationPopupViewModel) opened to unlock the restriction code.</summary>
    public class ActivationPopupRestrictionView : PopupView { public ActivationPopupRestrictionView() : base("Activate to view the restriction code") { } }
    public class DeviceCountExceededPopupView : PopupView { public DeviceCountExceededPopupView() : base("Device limit reached") { } }
    public class NewDevicePromptPopupView : PopupView { public NewDevicePromptPopupView() : base("New device") { } }
    public class StopScanConfirmationPopupView : PopupView { public StopScanConfirmationPopupView() : base("Stop scan") { } }
    public class NewScanConfirmationPopupView : PopupView { public NewScanConfirmationPopupView() : base("New scan") { } }
    public class CloseWindowConfirmationPopupView : PopupView { public CloseWindowConfirmationPopupView() : base("Close") { } }
    public class CancelExportConfirmationPopupView : PopupView { public CancelExportConfirmationPopupView() : base("Stop export") { } }
    public class CancelRestoreConfirmationPopupView : PopupView { public CancelRestoreConfirmationPopupView() : base("Stop restore") { } }
    public class CancelConfirmationPopupView : PopupView { public CancelConfirmationPopupView() : base("Cancel") { } }
    public class DeleteScanConfirmationPopupView : PopupView { public DeleteScanConfirmationPopupView() : base("Delete scan") { } }
    public class AdvancedSearchPopupView : PopupView { public AdvancedSearchPopupView() : base("Advanced search") { } }
    public class UnlockContentPopupView : PopupView { public UnlockContentPopupView() : base("Encrypted backup") { } }
    public class ConnectiOSTroubleshootPopupView : PopupView { public ConnectiOSTroubleshootPopupView() : base("Connection help") { } }
    public class DiscountPopupView : PopupView { public DiscountPopupView() : base("Special offer") { } }
    public class NoMessageFoundOnFirstrunPopupView : PopupView { public NoMessageFoundOnFirstrunPopupView() : base("No messages found") { } }
    public class NoDataFoundPopupView : PopupView { public NoDataFoundPopupView() : base("No data found") { } }
    public class ScanCompletedPopupView : PopupView { public ScanCompletedPopupView() : base("Scan completed") { } }
    /// <summary>
    /// Same title as ScanCompletedPopupView; only the view model tells them apart.
    /// </summary>
    public class ScanCompletedFirstRunPopupView : PopupView { public ScanCompletedFirstRunPopupView() : base("Scan completed") { } }
    public class NotEnoughFreeSpacePopupView : PopupView { public NotEnoughFreeSpacePopupView() : base("Not enough free space") { } }
    public class NotEnoughFreeSpaceForExportPopupView : PopupView { public NotEnoughFreeSpaceForExportPopupView() : base("Not enough free space") { } }
    public class ForceUpdatePopupView : PopupView { public ForceUpdatePopupView() : base("Required update") { } }
    public class UpdatePopupView : PopupView { public UpdatePopupView() : base("Update") { } }
    public class NoUpdateAvailablePopupView : PopupView { public NoUpdateAvailablePopupView() : base("Update") { } }
    public class RestartSoftwareConfirmationPopupView : PopupView { public RestartSoftwareConfirmationPopupView() : base("Restart") { } }
    public class ItunesVersionOutOfDateView : PopupView { public ItunesVersionOutOfDateView() : base("Apple drivers out of date") { } }
    public class TurnOnFlightModePopupView : PopupView { public TurnOnFlightModePopupView() : base("Flight mode") { } }
    public class WhatsIsIncrementalBackupView : PopupView { public WhatsIsIncrementalBackupView() : base("Incremental backup") { } }
    public class EncryptedDeviceNotCompatibleWithIncBackupView : PopupView { public EncryptedDeviceNotCompatibleWithIncBackupView() : base("Incremental backup") { } }
    public class GoBackHomeConfirmationPopupView : PopupView { public GoBackHomeConfirmationPopupView() : base("Home") { } }
    public class DeviceGeneralExceptionHandlingPopupView : PopupView { public DeviceGeneralExceptionHandlingPopupView() : base("Error") { } }
}

namespace ZALNETRO.DeviceRecovery.View.ExportRestore
{
    using ZALNETRO.DeviceRecovery.View.Popups;

    /// <summary>
    /// Lives in the ExportRestore namespace but builds on PopupView like the popups.
    /// </summary>
    public class RestorePopupView : PopupView { public RestorePopupView() : base("Restore") { } }
}
