/*
 * Gives the about popup a command that sends the clicked Uri, converted to a string, as an
 * OpenInternetLinkMessage through the messenger.
 */
using System;
using System.Windows.Input;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using GalaSoft.MvvmLight.Command;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
	public sealed class AboutPopupViewModel : CommonViewModel
    {
        private ICommand _openLinkCommand;

        public AboutPopupViewModel(ILogger logger) : base(logger) { }

        /// <summary>
        /// The command parameter must be a non-null Uri, since ToString is called on it.
        /// </summary>
        public ICommand OpenLinkCommand => _openLinkCommand ?? (_openLinkCommand = new RelayCommand<Uri>(uri => MessengerInstance.Send(new OpenInternetLinkMessage(uri.ToString()))));
    }
}
