using ZALNETRO.Utils;

namespace ZALNETRO.Infrastructure.Settings.Base
{
    /// <summary>
    /// A product's registry settings: the HKCU key and the value names, serving itself as Settings.
    /// </summary>
    public abstract class RegistrySettings<T> : IRegistrySettings<T> where T : RegistrySettings<T>
    {
        /// <summary>
        /// Virtual, but neither shown subclass overrides it, so Recovery and Eraser share this key.
        /// </summary>
        public virtual string RegistryKey => @"SOFTWARE\Enigma Recovery\ER01";

        public string SoftwareDefaultLanguageKeyName => "DefaultLanguage";

        public string SoftwareSelectedLanguageKeyName => "SelectedLanguage";

        public string BuyNowLinkClickedKeyName => "BuyNowLinkClicked";

        public string SoftwareUIDKeyName => "UID";

        /// <summary>
        /// Succeeds when the object is a T, as for a class declared X : RegistrySettings&lt;X&gt;;
        /// otherwise throws InvalidCastException.
        /// </summary>
        public T Settings => (T)this;

        public object GetKeyValueHKCU(string name) => GetKeyValueHKCU(name, Settings);

        /// <summary>
        /// The settings argument picks the key; name picks the value under it.
        /// </summary>
        public object GetKeyValueHKCU(string name, T settings) => RegistryUtils.GetKeyValueHKCU(settings.RegistryKey, name);

        public void CreateOrUpdateHKCU(string name, object value) => CreateOrUpdateHKCU(name, Settings, value);

        public void CreateOrUpdateHKCU(string name, T settings, object value) => RegistryUtils.CreateOrUpdateHKCU(settings.RegistryKey, name, value);
    }
}
