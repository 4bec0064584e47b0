/*
 * Hosts a dialog that switches among injected step-based tabs. Constructor messenger registrations
 * let other code reset to the first tab, close the dialog, or toggle the close button. On load and
 * on reset, the tab whose exact type is TabViewModel becomes current, gets this popup as parent,
 * and the title resets.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
	public sealed class ExportAndRestorePopupViewModel : CommonDialogViewModel
	{
		private IDialogService _dialogService;
		private TabWithStepsViewModelBase _currentTab;
		private string _prevTitle;
		private string _title;

		public string PrevTitle
		{
			get => _prevTitle;
			set => Set(() => PrevTitle, ref _prevTitle, value);
		}

		public string Title
		{
			get => _title;
			set => Set(() => Title, ref _title, value);
		}

		public ObservableCollection<TabWithStepsViewModelBase> Tabs { get; } = new ObservableCollection<TabWithStepsViewModelBase>();

		private bool _isCloseButtonEnabled = true;

		public bool IsCloseButtonEnabled
		{
			get => _isCloseButtonEnabled;
			set => Set(() => IsCloseButtonEnabled, ref _isCloseButtonEnabled, value);
		}

		public ExportAndRestorePopupViewModel(ILogger logger, IDialogService dialogService, IEnumerable<TabWithStepsViewModelBase> tabs) 
			: base(logger)
		{
			_dialogService = dialogService;
			// This replaces the empty collection from the property initializer with a new
			// collection holding the injected tabs.
			Tabs = new ObservableCollection<TabWithStepsViewModelBase>(tabs);

			MessengerInstance.Register<RestorePopupResetToFirstTabMessage>(this, (m) =>
			{
				DoFirstSteps();
			});

			MessengerInstance.Register<CloseExportAndRestorePopupMessage>(this, (m) =>
			{
				DialogResult = true;
			});

			MessengerInstance.Register<DialogPopupCloseButtonEnabledMessage>(this, (m) =>
			{
				IsCloseButtonEnabled = m.IsEnabled;
			});
		}

        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();
			DoFirstSteps();
        }

		private void DoFirstSteps()
		{
			// The exact type comparison means a subclass of TabViewModel is not picked.
			CurrentTab = Tabs.FirstOrDefault(x => x.GetType() == typeof(TabViewModel));
			CurrentTab.ParentTab = this;
			Title = GetLocalizedString("ExportAndRestoreTitle");
			PrevTitle = null;
		}

		public TabWithStepsViewModelBase CurrentTab
		{ 
			get => _currentTab;

            set
            {
                var old = _currentTab;

                // Set runs first, so CurrentTab already reports the new tab while the old one is
                // deinitialized and exited. Only then is the new tab initialized and entered. Null
                // on either side skips that side's calls.
                Set(() => CurrentTab, ref _currentTab, value);
				old?.DeinitSteps();
				old?.OnTabExited();
                _currentTab?.InitSteps();
				_currentTab?.OnTabEntered();
            }
		}
	}
}
