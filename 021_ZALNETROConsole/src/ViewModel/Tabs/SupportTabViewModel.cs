/*
 * Supports the support tab: each configuration update copies the FAQ list for display, a command
 * reports which FAQ question the user expanded, and support link types are resolved to URLs from
 * configuration. Every click or expansion is reported to the tracking service.
 */
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using ZALNETRO.Enums;

namespace ZALNETRO.Console.ViewModel.Tabs
{
    public class SupportTabViewModel : TabWithInetCheckBase<SupportLinkType>
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly ITrackingService _trackingService;

        /// <summary>
        /// Null until the first ConfigUpdated, and set back to null whenever configuration has no
        /// FaqsLinks.
        /// </summary>
        private List<SupportFaq> _faqs;
        private ICommand _faqExpandedCommand;

        public List<SupportFaq> Faqs
        {
            get { return _faqs; }
            private set { Set(() => Faqs, ref _faqs, value); }
        }

        public SupportTabViewModel(ILogger logger, ConfigurationViewModel configurationViewModel, ITrackingService trackingService)
            : base(logger)
        {
            _configurationViewModel = configurationViewModel;
            _trackingService = trackingService;

            configurationViewModel.ConfigUpdated += (s, e) =>
            {
                // ToList builds a new list on each update, so Set sees a different reference and
                // the view rebinds.
                Faqs = _configurationViewModel.FaqsLinks?.ToList();
            };
        }

        public ICommand FaqExpandedCommand
        {
            get
            {
                // The command parameter is the question text from the view, sent as the tracking
                // label.
                return _faqExpandedCommand ?? (_faqExpandedCommand = new RelayCommand<string>(question =>
                {
                    _trackingService.PublishGUIEvent(ApplicationNames.Console, "Support", question, "selected - expanded");
                }));
            }
        }

        public override int Order => 2;

        /// <summary>
        /// The click is tracked first; a link type missing from SupportLinks yields an empty
        /// string.
        /// </summary>
        protected override string GetLink(SupportLinkType linkType)
        {
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Support", linkType.ToString(), "clicked");
            var link = _configurationViewModel.SupportLinks.FirstOrDefault(l => l.Type == linkType);
            return link?.Link ?? string.Empty;
        }

        public override void OnTabEntered()
        {
            // Entering the tab only records a tracking event.
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Support", "clicked");
        }
    }
}
