using System.ComponentModel;
using Xunit;
using ZALNETRO.MVVM.Infrastructure;

namespace Tests.Mvvm.ViewModel.Popups
{
    /// <summary>
    /// These namespaces mirror ViewModel and View, so the locator can swap one for the other in the
    /// full type name.
    /// </summary>
    public class NoDataFoundPopupViewModel : INotifyPropertyChanged { public event PropertyChangedEventHandler PropertyChanged; }
    public class UpgradePopupViewModel : INotifyPropertyChanged { public event PropertyChangedEventHandler PropertyChanged; }
}

namespace Tests.Mvvm.View.Popups
{
    public class NoDataFoundPopupView { }
    public class ActivationUpgradePopupView { }
}

namespace Tests.Mvvm
{
    public class DialogTypeLocatorTests
    {
        [Fact]
        public void ViewModelIsShownByTheViewOfTheSameNameInTheViewNamespace()
        {
            Assert.Equal(typeof(View.Popups.NoDataFoundPopupView), DialogTypeLocator.LocateDialogType(new ViewModel.Popups.NoDataFoundPopupViewModel()));
            // The upgrade popup is the asserted exception to the same-name rule: its view is
            // ActivationUpgradePopupView.
            Assert.Equal(typeof(View.Popups.ActivationUpgradePopupView), new DialogTypeLocator().Locate(new ViewModel.Popups.UpgradePopupViewModel()));
        }
    }
}
