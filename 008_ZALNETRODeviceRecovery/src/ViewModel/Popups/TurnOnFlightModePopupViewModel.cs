/*
 * Popup view model with no state or commands of its own; everything the dialog binds to or returns
 * comes from CommonDialogViewModel.
 */
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using ED.Shared.Messages;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// Declares IModalDialogViewModel so it can be shown modally.
    /// </summary>
    public sealed class TurnOnFlightModePopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public TurnOnFlightModePopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
