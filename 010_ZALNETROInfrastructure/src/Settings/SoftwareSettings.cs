/*
 * Loads, stores and migrates a settings object of type T, kept as encrypted JSON in a user folder
 * with one file per assembly version. Init must run first. It fixes the folder and the file name,
 * then reads that file, or writes and adopts defaults when the file is missing or unreadable. Save
 * re-encrypts the current Settings into the same file. Upgrade finds another file with the same
 * prefix, copies its differing values onto Settings except for properties that FindNewSetting
 * reports as new, saves, and deletes that file.
 */
namespace ZALNETRO.Infrastructure.Settings
{
    using ZALNETRO.Utils;
    using Ninject.Extensions.Logging;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// T must derive from Settings and have a parameterless constructor, which LoadDefaults uses to
    /// create the base defaults.
    /// </summary>
    public class SoftwareSettings<T> : ISoftwareSettings<T> where T : Settings, new()
    {
        /// <summary>
        /// Only Init sets this, so Save and Upgrade depend on Init having run first.
        /// </summary>
        private DirectoryInfo _userFolder = null;

        public T Settings { get; set; }

        /// <summary>
        /// Every settings file name starts with this prefix, and Upgrade uses it to spot files left
        /// by other versions.
        /// </summary>
        public string SettingsFileNamePrefix { get { return "EnigmaSettings_"; } }

        public string UserSettingsPreferredName { get; set; }
        private ILogger _logger;

        public SoftwareSettings(ILogger logger)
        {
            _logger = logger;
        }

        public void Init(DirectoryInfo userFolder)
        {
            _userFolder = userFolder;
            // The version comes from the assembly that contains SoftwareSettings<T>, so each
            // release reads and writes its own file.
            this.UserSettingsPreferredName = SettingsFileNamePrefix + this.GetType().Assembly.GetName().Version.ToString();
            try
            {
                string filePath = Path.Combine(userFolder.FullName, this.UserSettingsPreferredName);
                // When no file exists for this version, defaults are encrypted and written first,
                // and that same object becomes Settings.
                if (!File.Exists(filePath))
                { 
                    
                   T LastSoftware = LoadDefaults();
                    string settings = CryptorEngine.Encrypt(JsonConvert.SerializeObject(LastSoftware),true);
                    File.WriteAllText(filePath, settings);
                    this.Settings = LastSoftware;
                }
                else
                {
                    try
                    {
                        // A decryption or JSON failure here falls into the catch below, which
                        // replaces the file with defaults.
                        string settingsContent = CryptorEngine.DecryptToString(File.ReadAllText(filePath),true);
                        this.Settings = JsonConvert.DeserializeObject<T>(settingsContent);

                    }
                    catch(Exception e)
                    {

                        _logger.Info("An error occured when trying to read and deserialize software settings, it might be corrupted");
                        _logger.ErrorException(e.Message, e);
                        _logger.Info("Let's delete the old corrupted file and generate a new one");

                        try
                        {
                            // A failed delete is only logged, and WriteAllText below overwrites
                            // the file anyway.
                            File.Delete(filePath);
                        }
                        catch (Exception)
                        {
                            _logger.Info("An error occured when trying to delete old corrupted settings file");
                            _logger.ErrorException(e.Message, e);
                        }
                        string settings = CryptorEngine.Encrypt(JsonConvert.SerializeObject(LoadDefaults()), true);
                        File.WriteAllText(filePath, settings);
                        // Calls LoadDefaults a second time, so Settings is a separate object from
                        // the one just written, with equal values.
                        this.Settings = LoadDefaults();

                           

                    }

                }
            }
            catch (Exception ex)
            {
                // Failures that escape the inner handling, such as a null userFolder or an
                // unwritable folder, are only logged, and Settings keeps its previous value, which
                // is null on a new instance.
                _logger.Info("An error occured when trying to initialize software settings");
                _logger.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Settings defaults as a T: members T adds keep their own defaults.
        /// </summary>
        private static T LoadDefaults() => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(new T().LoadDefaults()));

        public void Save()
        {
            // Needs _userFolder and UserSettingsPreferredName from Init.
            string filePath = Path.Combine(_userFolder.FullName, this.UserSettingsPreferredName);
            if (!string.IsNullOrEmpty(filePath))
            {
                try
                {
                    // Uses the same encryption call and flag as Init, so Init can read back what
                    // Save writes.
                    string settings = CryptorEngine.Encrypt(JsonConvert.SerializeObject(this.Settings),true);
                    File.WriteAllText(filePath, settings);
                }
                catch (Exception ex)
                {

                    // I/O and encryption errors are logged here and not rethrown.
                    _logger.Info("An error occured when trying to save software settings");
                    _logger.ErrorException(ex.Message, ex);
                }
            }
            else
            {
                throw new ArgumentException("Settings file does not exist, please Init Settings first !");
            }
        }

        /// <summary>
        /// Returns the names of top-level properties that are present in Current but absent from
        /// Model; for example, Current {A,B,C} and Model {A,B} give [C]. Deeply equal tokens, or a
        /// Current that is not an object, give an empty list, and nested objects are not compared.
        /// </summary>
        public List<string> FindNewSetting(JToken Current, JToken Model)
        {
            List<string> addedSettings = new List<string>();
            if(JToken.DeepEquals(Current, Model))
            {
                return addedSettings;
            }
            switch(Current.Type)
            {
                case JTokenType.Object:
                    var current = Current as JObject;
                    var model = Model as JObject;
                    var addedKeys = current.Properties().Select(c=>c.Name).Except(model.Properties().Select(c=>c.Name));
                    foreach(var key in addedKeys)
                    {
                        addedSettings.Add(key);
                    }
                break;
            }
            return addedSettings;
       
        }
        public void Upgrade()
        {

            try
            {
                //Get Old setting file, if exist
                var OldSettingsFiles = this._userFolder.GetFiles().Where(x => x.FullName.Contains(this.SettingsFileNamePrefix)
                    && Path.GetFileName(x.FullName) != this.UserSettingsPreferredName);
                // Any file whose path contains the prefix and whose name differs from the current
                // one qualifies, whether it comes from an older or a newer version.
                if (OldSettingsFiles.Count() > 0)
                {
                    // Recomputes the same name Init set, so this filter selects the same files;
                    // when several match, each call migrates only the first.
                    this.UserSettingsPreferredName = SettingsFileNamePrefix + this.GetType().Assembly.GetName().Version.ToString();
                    FileInfo OldFile = this._userFolder.GetFiles().Where(x => x.FullName.Contains(this.SettingsFileNamePrefix) 
                    && Path.GetFileName(x.FullName) != this.UserSettingsPreferredName).First();

                    string sOldSettings = CryptorEngine.DecryptToString(File.ReadAllText(OldFile.FullName),true);
                    // The old content is parsed twice: as a JToken to list its keys, and as a T to
                    // read typed values.
                    JToken oldSettingsObject = JToken.Parse(sOldSettings);
                    string sLastSoftwareInstalled=JsonConvert.SerializeObject(this.Settings);
                    T OldSetting = JsonConvert.DeserializeObject<T>(sOldSettings);
                    JToken lastSoftwareInstalled = JToken.Parse(sLastSoftwareInstalled);
                    // Keys present in the current settings but missing from the old file keep
                    // their current values; otherwise the old T's constructor defaults for those
                    // keys would overwrite them.
                    var addedSettings=FindNewSetting(lastSoftwareInstalled,oldSettingsObject);
                    
                   
                    var props = OldSetting.GetType().GetProperties();


                    // For each public property of T, old values that differ from the current ones
                    // are copied onto Settings when Settings has a property with the same name and
                    // type.
                    foreach (var prop in props)
                    {
                        Console.Out.WriteLine(prop.Name);
                        //Dont' apply settings that are new in the last version
                        if (!addedSettings.Any(x => x.Equals(prop.Name)))
                        {
                            var oldSettingvalue = prop.GetValue(OldSetting, null);
                            var lastSoftwareSettingValue = prop.GetValue(this.Settings, null);
                            if(oldSettingvalue!=null || lastSoftwareSettingValue!=null)//We must controle  null ref
                            {
                                if (!object.Equals(oldSettingvalue, lastSoftwareSettingValue))
                                {
                                    if (this.Settings.GetType().GetProperties().Any(x => x.Name == prop.Name && x.PropertyType == prop.PropertyType))
                                    {
                                        this.Settings.GetType().GetProperties().First(x => x.Name == prop.Name && x.PropertyType == prop.PropertyType)
                                            .SetValue(this.Settings, oldSettingvalue);
                                    }
                                }
                            }
                            
                        }
                    }

                   

                    // Saves the merged values under the current name before deleting the old file,
                    // so the next Upgrade call no longer finds it.
                    this.Save();
                    File.Delete(OldFile.FullName);
                }
            }
            catch (Exception ex)
            {

                // Any error, including a missing Init or an unreadable old file, is only logged,
                // and the old file stays in place.
                _logger.Info("No settings upgrade needed...");
                _logger.ErrorException(ex.Message, ex);
            }

        }
    }
}
