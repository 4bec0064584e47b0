// Stands in for MvvmDialogs (IDialogService, DialogService, IModalDialogViewModel, IDialogTypeLocator): shows the window
// the type locator names for a view model, modally, owned by the owner view model's window (else the active one).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MvvmDialogs
{
    public interface IModalDialogViewModel : INotifyPropertyChanged
    {
        bool? DialogResult { get; }
    }

    public interface IDialogTypeLocator
    {
        Type Locate(INotifyPropertyChanged viewModel);
    }

    public interface IDialogService
    {
        bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel);
    }

    public class DialogService : IDialogService
    {
        readonly Func<INotifyPropertyChanged, Type> _locate;

        public DialogService(IDialogTypeLocator dialogTypeLocator) : this(dialogTypeLocator.Locate) { }

        public DialogService(Func<INotifyPropertyChanged, Type> dialogTypeLocator)
        {
            _locate = dialogTypeLocator;
        }

        /// <summary>Closes the window with the view model's DialogResult once the view model sets one.</summary>
        public bool? ShowDialog(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel)
        {
            var window = (Window)Activator.CreateInstance(_locate(viewModel));
            window.DataContext = viewModel;
            var shown = Application.Current?.Windows.OfType<Window>().Where(w => w.IsVisible).ToList();
            window.Owner = shown?.FirstOrDefault(w => ReferenceEquals(w.DataContext, ownerViewModel)) ?? shown?.FirstOrDefault(w => w.IsActive);
            PropertyChangedEventHandler closeOnResult = (s, e) =>
            {
                if (e.PropertyName == nameof(IModalDialogViewModel.DialogResult) && viewModel.DialogResult.HasValue && window.IsVisible && window.DialogResult == null)
                    window.DialogResult = viewModel.DialogResult;
            };
            viewModel.PropertyChanged += closeOnResult;
            try { return window.ShowDialog(); }
            finally { viewModel.PropertyChanged -= closeOnResult; }
        }
    }
}
