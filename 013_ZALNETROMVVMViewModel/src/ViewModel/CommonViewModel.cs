using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using Ninject.Extensions.Logging;

[assembly: InternalsVisibleTo("ZALNETRO.UIComponents")]

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// Base of the view models: logger, busy flag, localized resources, and ExecuteOnLoad, which
    /// runs each time the view showing this view model loads (018 WindowBase hooks every view's Loaded).
    /// </summary>
    public abstract class CommonViewModel : ViewModelBase
    {
        protected ILogger _logger;
        private bool _isBusy;

        protected CommonViewModel(ILogger logger)
        {
            _logger = logger;
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(() => IsBusy, ref _isBusy, value);
        }

        /// <summary>The application resource of that key; the key itself when there is none.</summary>
        public string GetLocalizedString(string key) => Application.Current?.TryFindResource(key) as string ?? key;

        public T GetLocalized<T>(string key) => Application.Current?.TryFindResource(key) is T value ? value : default(T);

        protected virtual Task ExecuteOnLoad() => Task.CompletedTask;

        internal Task OnViewLoaded() => ExecuteOnLoad();
    }
}
