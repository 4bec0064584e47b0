using System;
using System.Collections.Generic;
using System.ComponentModel;
using MvvmDialogs;

namespace ZALNETRO.MVVM.Infrastructure
{
    /// <summary>
    /// Finds the window that shows a dialog view model, in the view model's assembly:
    /// "X.ViewModel.Popups.FooViewModel" is shown by "X.View.Popups.FooView" ("X.Popups.FooView"
    /// for "X.Popups.FooViewModel"), except the irregular pairs below. Throws when there is none.
    /// </summary>
    public class DialogTypeLocator : IDialogTypeLocator
    {
        private static readonly Dictionary<string, string> IrregularViews = new Dictionary<string, string>
        {
            { "UpgradePopupViewModel", "ActivationUpgradePopupView" },
        };

        public Type Locate(INotifyPropertyChanged viewModel) => LocateDialogType(viewModel);

        public static Type LocateDialogType(INotifyPropertyChanged viewModel)
        {
            var type = viewModel.GetType();
            var ns = (type.Namespace + ".").Replace(".ViewModel.", ".View.");
            var name = IrregularViews.TryGetValue(type.Name, out var view) ? view : type.Name.Substring(0, type.Name.Length - "Model".Length);
            return type.Assembly.GetType(ns + name, true);
        }
    }
}
