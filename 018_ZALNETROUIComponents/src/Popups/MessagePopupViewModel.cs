/*
 * Backs a modal message popup. The caller sets Title, Message and the button and icon flags, the
 * view binds to them, and each button command writes a MessageBoxResult. The MessageBoxResult
 * setter turns that result into DialogResult: OK or Yes gives true, Cancel or No gives false, and
 * anything else gives null. The MvvmDialogs library reads DialogResult through the explicitly
 * implemented interface member. All property setters go through the inherited Set helper.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.UIComponents.Popups
{
    /// <summary>
    /// Implements the MvvmDialogs modal dialog contract so a dialog service can show this popup and
    /// read its outcome.
    /// </summary>
    public class MessagePopupViewModel : CommonDialogViewModel, MvvmDialogs.IModalDialogViewModel
    {
        public MessagePopupViewModel(ILogger logger) : base(logger)
        {
        }

        #region Backing Fields

        private string _message;
        private string _title;
        private ICommand _okCommand;
        private ICommand _cancelCommand;
        private ICommand _yesCommand;
        private ICommand _noCommand;

        /// <summary>
        /// The field starts as MessageBoxResult.None, the enum default, so DialogResult stays
        /// untouched until a button command assigns a result.
        /// </summary>
        private MessageBoxResult _messageBoxResult;

        /// <summary>
        /// Every button and icon flag starts as false until the caller sets it.
        /// </summary>
        private bool _showOkButton;
        private bool _showCancelButton;
        private bool _showYesButton;
        private bool _showNoButton;

        private bool _showQuestionMark;
        private bool _showErrorMark;
        #endregion

        #region Public Properties

        public string Title
        {
            get => _title;
            set => Set(() => Title, ref _title, value);
        }

        public string Message
        {
            get => _message;
            set => Set(() => Message, ref _message, value);
        }
        
        #region Button Visibility

        public bool ShowOkButton
        {
            get => _showOkButton;
            set => Set(() => ShowOkButton, ref _showOkButton, value);
        }
        public bool ShowCancelButton
        {
            get => _showCancelButton;
            set => Set(() => ShowCancelButton, ref _showCancelButton, value);
        }
        public bool ShowYesButton
        {
            get => _showYesButton;
            set => Set(() => ShowYesButton, ref _showYesButton, value);
        }
        public bool ShowNoButton
        {
            get => _showNoButton;
            set => Set(() => ShowNoButton, ref _showNoButton, value);
        }

        #region Type of Message
        public bool ShowQuestionMark
        {
            get => _showQuestionMark;
            set => Set(() => ShowQuestionMark, ref _showQuestionMark, value);
        }

        public bool ShowErrorMark
        {
            get => _showErrorMark;
            set => Set(() => ShowErrorMark, ref _showErrorMark, value);
        }
        #endregion

        #endregion

        public MessageBoxResult MessageBoxResult
        {
            get => _messageBoxResult;
            set
            {
                // The value is stored first so that the switch below reads the new result. For
                // example, Yes stores Yes and then sets DialogResult to true.
                Set<MessageBoxResult>(() => MessageBoxResult, ref _messageBoxResult, value);
                // The switch runs on every assignment, whatever Set returns, so DialogResult is
                // derived again even when the same result is assigned twice.
                switch (MessageBoxResult)
                {
                    case MessageBoxResult.Cancel:
                    case MessageBoxResult.No:
                        DialogResult = false;
                        break;
                    case MessageBoxResult.OK:
                    case MessageBoxResult.Yes:
                        DialogResult = true;
                        break;
                    // None and any other value clear DialogResult to null rather than keep an
                    // earlier outcome.
                    default:
                       DialogResult = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards to the base DialogResult, so the dialog library sees exactly the value that the
        /// MessageBoxResult setter derived.
        /// </summary>
        bool? MvvmDialogs.IModalDialogViewModel.DialogResult => base.DialogResult;

        #region Commands

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings get
        /// the same instance on every read.
        /// </summary>
        public ICommand OkCommand => 
            _okCommand ?? (_okCommand = new RelayCommand(() => 
            {
                MessageBoxResult = MessageBoxResult.OK;
            }));

        public ICommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new RelayCommand(() => 
            {
                MessageBoxResult = MessageBoxResult.Cancel;
            }));

        public ICommand YesCommand =>
            _yesCommand ?? (_yesCommand = new RelayCommand(() => 
            {
                MessageBoxResult = MessageBoxResult.Yes;
            }));

        public ICommand NoCommand =>
            _noCommand ?? (_noCommand = new RelayCommand(() => 
            {
                MessageBoxResult = MessageBoxResult.No;
            }));
        #endregion
        #endregion
    }
}
