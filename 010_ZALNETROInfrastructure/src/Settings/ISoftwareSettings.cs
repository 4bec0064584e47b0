namespace ZALNETRO.Infrastructure.Settings
{
    using ZALNETRO.Utils;
    using Ninject.Extensions.Logging;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.IO;

    /// <summary>
    /// Init must be called before Save or Upgrade, because both depend on the folder and file name
    /// that Init sets.
    /// </summary>
    public interface ISoftwareSettings
    {
        string SettingsFileNamePrefix { get; }

        /// <summary>
        /// Set by Init and ends with the running assembly version.
        /// </summary>
        string UserSettingsPreferredName { get; }

        Settings Settings { get; set; }

        void Init(DirectoryInfo userFolder);

        void Save();

        void Upgrade();
    }

    /// <summary>
    /// A product's settings of type T, read and saved by the software.
    /// </summary>
    public interface ISoftwareSettings<T> where T : Settings
    {
        T Settings { get; }

        void Save();
    }
}
