using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.UIComponents.Popups;

namespace ZALNETRO.UIComponents.Extensions
{
    public static class DialogServiceExtensions
    {
        /// <summary>Shows the dialog on the UI thread; completes with its result once it is closed.</summary>
        public static Task<bool?> ShowDialogAsync(this IDialogService dialogService, INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel)
        {
            return Application.Current.Dispatcher.InvokeAsync(() => dialogService.ShowDialog(ownerViewModel, viewModel)).Task;
        }

        /// <summary>Shows a message with an OK button.</summary>
        public static Task ShowNotificationBoxAsync(this IDialogService dialogService, ILogger logger, INotifyPropertyChanged ownerViewModel, string message)
        {
            return dialogService.ShowDialogAsync(ownerViewModel, new MessagePopupViewModel(logger) { Message = message, ShowOkButton = true });
        }

        /// <summary>The installer's message with an OK button, marked as an error when isError.</summary>
        public static Task ShowInstallerNotificationBoxAsync(this IDialogService dialogService, ILogger logger, INotifyPropertyChanged ownerViewModel, string message, bool isError)
        {
            return dialogService.ShowDialogAsync(ownerViewModel, new MessagePopupViewModel(logger) { Message = message, ShowOkButton = true, ShowErrorMark = isError });
        }

        /// <summary>How many TreeViewItems contain this one (0 for a top-level item).</summary>
        public static int GetNestingDepth(this TreeViewItem item)
        {
            var depth = 0;
            for (var parent = ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem; parent != null; parent = ItemsControl.ItemsControlFromItemContainer(parent) as TreeViewItem)
                depth++;
            return depth;
        }
    }
}
