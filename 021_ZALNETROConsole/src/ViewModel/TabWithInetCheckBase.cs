/*
 * Base for tabs whose links open in a browser. OpenLinkCommand passes an enum value to
 * NavigateToBrowser, which asks the derived class for the URL through GetLink and sends it as an
 * OpenInternetLinkMessage. The command is built on first access and cached.
 */
using System;
using System.Windows.Input;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using GalaSoft.MvvmLight.Command;

namespace ZALNETRO.Console.ViewModel
{
    public abstract class TabWithInetCheckBase<TLinkType> : TabViewModelBase where TLinkType : struct
    {
        #region Constructors

        protected TabWithInetCheckBase(ILogger logger) : base(logger)
        {
            // The struct constraint cannot require an enum, so a non-enum type argument is
            // rejected at construction with an ArgumentException.
            if (!typeof(TLinkType).IsEnum)
                throw new ArgumentException("TLinkType");
        }

        #endregion Constructors

        #region Properties & Indexers

        public ICommand OpenLinkCommand
        {
            get { return _openLinkCommand ?? (_openLinkCommand = new RelayCommand<TLinkType>(NavigateToBrowser)); }
        }
        #endregion Properties & Indexers

        #region Methods

        protected abstract string GetLink(TLinkType linkType);

        protected void NavigateToBrowser(TLinkType linkType)
        {
            string link = GetLink(linkType);
            MessengerInstance.Send(new OpenInternetLinkMessage(link));
        }

        #endregion Methods

        #region Data

        private ICommand _openLinkCommand;

        #endregion Data
    }
}
