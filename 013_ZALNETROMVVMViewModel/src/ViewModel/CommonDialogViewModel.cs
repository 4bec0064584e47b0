using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// View model of a modal dialog: setting DialogResult closes the dialog with that result.
    /// </summary>
    public abstract class CommonDialogViewModel : CommonViewModel, IModalDialogViewModel
    {
        private bool? _dialogResult;

        protected CommonDialogViewModel(ILogger logger) : base(logger)
        {
        }

        public bool? DialogResult
        {
            get => _dialogResult;
            set => Set(() => DialogResult, ref _dialogResult, value);
        }
    }
}
