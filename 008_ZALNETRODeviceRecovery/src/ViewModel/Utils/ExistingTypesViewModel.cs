/*
 * Holds a string Key paired with a DeletedExistingTypes Value as an observable item; each setter
 * goes through ViewModelBase.Set, which stores the value and raises PropertyChanged for that
 * property only when it actually changes.
 */
using GalaSoft.MvvmLight;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.Utils.Enums;

namespace ZALNETRO.DeviceRecovery.ViewModel.Utils
{
    public class ExistingTypesViewModel : ViewModelBase
    {
        private string _key;
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                Set(() => Key, ref _key, value);
            }
        }

        private DeletedExistingTypes _value;
        public DeletedExistingTypes Value
        {
            get
            {
                return _value;
            }
            set
            {
                Set(() => Value, ref _value, value);
            }
        }
    }
}
