using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using MvvmDialogs;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.UIComponents.Controls.Window;

namespace ZALNETRO.DeviceRecovery.View
{
    /// <summary>
    /// When IsOpen turns true, shows a new view model of ViewModelType (given Context when it takes one)
    /// as a dialog owned by this element's view model, then clears IsOpen and runs ClosedCommand with
    /// the dialog's result.
    /// </summary>
    public class PopupOpener : FrameworkElement
    {
        /// <summary>
        /// Binds two-way, so clearing IsOpen after the dialog also resets the view model's flag.
        /// Only a change to true opens the dialog.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(PopupOpener),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => { if ((bool)e.NewValue) ((PopupOpener)d).Open(); }));

        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register(nameof(Context), typeof(object), typeof(PopupOpener));

        public static readonly DependencyProperty ClosedCommandProperty = DependencyProperty.Register(nameof(ClosedCommand), typeof(ICommand), typeof(PopupOpener));

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public object Context
        {
            get => GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }

        public ICommand ClosedCommand
        {
            get => (ICommand)GetValue(ClosedCommandProperty);
            set => SetValue(ClosedCommandProperty, value);
        }

        public Type ViewModelType { get; set; }

        /// <summary>
        /// Queued on the dispatcher, so the dialog opens after the property change has finished
        /// rather than inside its callback.
        /// </summary>
        private void Open() => Dispatcher.BeginInvoke(new Action(() =>
        {
            // ViewModelType must be bound in the container and implement IModalDialogViewModel, or
            // this line throws.
            var viewModel = (IModalDialogViewModel)ServiceLocator.Current.GetInstance(ViewModelType);
            (viewModel as IDialogWindowPopupWithStepContext)?.SetContext(Context);
            var result = ServiceLocator.Current.GetInstance<IDialogService>().ShowDialog(DataContext as INotifyPropertyChanged, viewModel);
            // Cleared after the modal dialog returns, so setting IsOpen to true again reopens it.
            IsOpen = false;
            ClosedCommand?.Execute(new DialogClosedEventArgs(result));
        }));
    }
}
