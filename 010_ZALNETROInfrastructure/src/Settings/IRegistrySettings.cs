namespace ZALNETRO.Infrastructure.Settings
{
    /// <summary>
    /// Values of the product's key under HKEY_CURRENT_USER; T names the product and its key names.
    /// </summary>
    public interface IRegistrySettings<T>
    {
        T Settings { get; }

        object GetKeyValueHKCU(string name);

        object GetKeyValueHKCU(string name, T settings);

        void CreateOrUpdateHKCU(string name, object value);

        void CreateOrUpdateHKCU(string name, T settings, object value);
    }
}
