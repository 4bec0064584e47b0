/*
 * Implements IActivation against a remote license server that it reaches by plain HTTP GET,
 * reading JSON replies into the EddObjects types. A successful activation stores the product name
 * and the activation code as one encrypted line in a file in the folder given to Init. The status
 * and device methods read that file back, format a query URL from its two parts, and act on the
 * reply. Init must run before any method that touches the file. A missing or malformed file
 * generally yields null, false or a None license. If the server cannot be reached, most methods
 * throw a WebException; IsLicenseExpired instead returns false. CheckLicense is the only method
 * that updates the LicenseData property.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Utils;
using Legacy.IW.DeviceLicenseManagement.Exceptions;
using Legacy.IW.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ninject.Extensions.Logging;

namespace Legacy.IW.DeviceLicenseManagement.Utils
{
    public class EddActivationUtils : IActivation
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Null until Init is called. GetLicenseFilePath reads it on every file access.
        /// </summary>
        private DirectoryInfo _licenseFolder;

        /// <summary>
        /// Joins the product name and the activation code in the stored line. Every reader requires
        /// exactly two parts after splitting, so a '*' inside either value makes the file
        /// unreadable as a license.
        /// </summary>
        private const char ProductNameAndActivationCodeSeparator = '*';

        /// <summary>
        /// Licence activation base url
        /// </summary>
        private const string EddActivateCodeUrlBase = "https://www.licensing-store.example/?edd_action=activate_license&item_name={0}&license={1}&url=http://www.licensing-store.example";

        /// <summary>
        /// Licence status check base url
        /// </summary>
        private const string EddCheckIfActivateValidUrlBase = "https://www.licensing-store.example/?edd_action=check_license&item_name={0}&license={1}&url=http://www.licensing-store.example";

        /// <summary>
        /// Device register check base url
        /// </summary>
        private const string CheckDeviceRegisterStateUrlBase = "https://www.licensing-store.example/?edd_action=device_register&duid={0}&item_name={1}&license={2}&url=http://www.licensing-store.example";

        /// <summary>
        /// Is Device registered base url
        /// </summary>
        private const string CheckIsDeviceRegisteredStateUrlBase = "https://www.licensing-store.example/?edd_action=device_check&duid={0}&item_name={1}&license={2}&url=http://www.licensing-store.example";

        //RECOVERY
        private const string ProductDeviceRecoverySingle = "Enigma Recovery - Single (1 year)";
        private const string ProductDeviceRecoveryMulti = "Enigma Recovery - Multi (1 year)";
        /// <summary>
        /// The yearly product names are sent as item_name and also stored as the first part of the
        /// license file. CheckLicense maps them back to LicenseMode values by exact string
        /// equality.
        /// </summary>
        private const string ProductDeviceRecoveryProfessional = "Enigma Recovery - Professional (1 year)";

        /// <summary>
        /// The lifetime names map to the same modes as the yearly ones, but with the lifetime flag
        /// set to true.
        /// </summary>
        private const string ProductDeviceRecoverySingleLifetime = "Enigma Recovery - Single (lifetime)";
        private const string ProductDeviceRecoveryMultiLifetime = "Enigma Recovery - Multi (lifetime)";
        private const string ProductDeviceRecoveryProfessionalLifetime = "Enigma Recovery - Professional (lifetime)";

        public EddActivationUtils(ILogger logger)
        {
            _logger = logger;
        }

        #region Implementation of IActivation

        /// <summary>
        /// Only CheckLicense assigns this. Activation returns its own LicenseData without storing
        /// it here.
        /// </summary>
        public LicenseData LicenseData { get; private set; }

        /// <summary>
        /// Sends a GET request with caching disabled and deserializes the reply text as JSON into
        /// T. Deserialization errors are marked as handled, so a reply member that fails to parse
        /// does not throw. Network failures from DownloadString do propagate to the caller.
        /// </summary>
        private static T GetWebApi<T>(System.Collections.Generic.Dictionary<String, String> data, Uri webApiUrl)
        {
            var requestToken = new WebClient();
            requestToken.Headers[HttpRequestHeader.ContentType] = "application/json";
            requestToken.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            requestToken.Headers.Add("Cache-Control", "no-cache");

            var param = "";
            // Pairs are joined as key=value with '&' and are not escaped. For example, {a:1, b:2}
            // gives "a=1&b=2". Every caller in this class passes null, which leaves the string
            // empty.
            if (data != null)
            {
                foreach (var item in data)
                {
                    if (param.Length != 0)
                        param += "&";
                    param += item.Key + "=" + item.Value;
                }
            }

            // The URL text is followed by '?' and the joined pairs, so with null data only a
            // trailing '?' is added.
            var reply = requestToken.DownloadString(webApiUrl + "?" + param);

            return JsonConvert.DeserializeObject<T>(reply, new JsonSerializerSettings { Error = (sender, args) => { args.ErrorContext.Handled = true; } });
        }

        /// <summary>
        /// Asks the server to register the device under the stored product and code. It returns
        /// true only when registration is "valid", and false when the license file is missing or
        /// malformed. If the machine is offline, or any exception occurs and is logged, it throws a
        /// WebException. deviceRegister starts as an empty object, so the out value is set on every
        /// path.
        /// </summary>
        private bool RegisterDeviceWithCurrentLicence(string deviceSN, out EddDeviceRegister deviceRegister)
        {
            deviceRegister = new EddDeviceRegister();

            _logger.Warn("Check if device is allowed to be restored depending on license type");
            var licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails == null || licenceDetails.Length != 2)
            {
                return false;
            }
            if (InternetHelper.IsInternetAvailable())
            {
                try
                {
                    var checkEddUrl = string.Format(CheckDeviceRegisterStateUrlBase, deviceSN, licenceDetails[0], licenceDetails[1]);

                    deviceRegister = GetWebApi<EddDeviceRegister>(null, new Uri(checkEddUrl));

                    return deviceRegister.registration == "valid";
                }
                catch (Exception ex)
                {
                    _logger.WarnException("RegisterDeviceWithCurrentLicence failed.", ex);
                }
            }
            // Reached both when the machine is offline and after a caught exception.
            throw new WebException();
        }

        /// <summary>
        /// Queries the device_check endpoint for this device. It returns true when registered
        /// equals 1, and reports the free slots as max_devices minus registered_devices; for
        /// example, 3 and 1 give 2. The slot count stays null only when the license file is missing
        /// or malformed. Offline or failed requests throw a WebException.
        /// </summary>
        private bool IsDeviceRegistered(string deviceSN, out int? slotAvailableNumber)
        {
            slotAvailableNumber = null;
            _logger.Warn("Check if device is allowed to be restored depending on license type");

            var licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails == null || licenceDetails.Length != 2)
            {
                return false;
            }
            if (InternetHelper.IsInternetAvailable())
            {
                var checkEddUrl = string.Format(CheckIsDeviceRegisteredStateUrlBase, deviceSN, licenceDetails[0], licenceDetails[1]);
                try
                {
                    var eddDeviceRegister = GetWebApi<EddDeviceCheck>(null, new Uri(checkEddUrl));
                    slotAvailableNumber = eddDeviceRegister.max_devices - eddDeviceRegister.registered_devices;
                    return eddDeviceRegister.registered == 1;
                }
                catch (Exception ex)
                {
                    _logger.WarnException("IsDeviceRegistered failed.", ex);
                    throw new WebException();
                }
            }
            _logger.Warn("IsDeviceRegistered() method return : Can not reach EDD server");
            throw new WebException();
        }

        /// <summary>
        /// Runs the same check as the private overload but discards the slot count.
        /// </summary>
        public bool IsDeviceRegistered(string serialnumber)
        {
            int? slotAvailableNumberDummy;
            return IsDeviceRegistered(serialnumber, out slotAvailableNumberDummy);
        }

        public void Init(DirectoryInfo licenseFolder)
        {
            _licenseFolder = licenseFolder;
        }

        /// <summary>
        /// Uses the same device_check endpoint with a null device id, which string.Format renders
        /// as an empty value. It returns max_devices minus registered_devices. It returns null when
        /// there is no usable license file, and throws a WebException when offline or when the
        /// request fails.
        /// </summary>
        public int? GetSlotAvailableNumber()
        {
            _logger.Warn("Count how many device licenses are left");

            var licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails == null || licenceDetails.Length != 2)
            {
                return null;
            }

            if (InternetHelper.IsInternetAvailable())
            {
                var checkEddUrl = string.Format(CheckIsDeviceRegisteredStateUrlBase, null, licenceDetails[0], licenceDetails[1]);
                try
                {
                    var eddDeviceRegister = GetWebApi<EddDeviceCheck>(null, new Uri(checkEddUrl));
                    return eddDeviceRegister.max_devices - eddDeviceRegister.registered_devices;
                }
                catch (Exception ex)
                {
                    _logger.WarnException("GetSlotAvailableNumber failed.", ex);
                }
            }
            _logger.Warn("GetSlotAvailableNumber() method return : Can not reach EDD server");
            throw new WebException();
        }

        /// <summary>
        /// Returns the second stored part, or null when the file is missing or does not split into
        /// two parts.
        /// </summary>
        public string GetActivationCodeFromLicenceFile()
        {
            string[] licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails != null && licenceDetails.Length == 2)
            {
                return licenceDetails[1];
            }
            return null;
        }

        /// <summary>
        /// CheckStatus if license is valid or not
        /// </summary>
        public LicenseData CheckLicense()
        {
            _logger.Warn("Checking license validity");

            // Read outside the try block, so decryption or Base64 errors from a corrupt file
            // propagate to the caller.
            var licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails != null && licenceDetails.Length == 2)
            {
                if (InternetHelper.IsInternetAvailable())
                {
                    var checkEddUrl = string.Format(EddCheckIfActivateValidUrlBase, licenceDetails[0], licenceDetails[1]);

                    try
                    {
                        var eddActivation = GetWebApi<EddActivation>(null, new Uri(checkEddUrl));

                        if (eddActivation.License.Equals("item_name_mismatch"))
                        {
                            _logger.Warn("Licence status check return item_name_mismatch");
                        }
                        else if (eddActivation.License.Equals("invalid"))
                        {
                            _logger.Warn("Invalid license was found");
                        }
                        else if (eddActivation.License.Equals("valid"))
                        {
                            System.DateTime now = GetNetworkTime();
                            // A negative result means the expiry falls before the current time.
                            // For example, an expiry on the 1st checked on the 2nd counts as
                            // expired. The current time comes from a network clock, with the local
                            // clock as a fallback.
                            if (eddActivation.Expires.CompareTo(now) < 0)
                            {
                                //license is expired
                                LicenseData = new LicenseData(LicenseMode.None, false, DateTime.Now, 0, 0);
                                return LicenseData;
                            }

                            var mode     = LicenseMode.None;
                            var lifetime = false;

                            //professional license
                            if (licenceDetails[0].Equals(ProductDeviceRecoveryProfessional))
                            {
                                _logger.Warn("Valid license found : professional ");
                                mode = LicenseMode.Premium;
                                lifetime = false;
                            }

                            //single license
                            if (licenceDetails[0].Equals(ProductDeviceRecoverySingle))
                            {
                                _logger.Warn("Valid license found : single ");
                                mode = LicenseMode.SingleRecovery;
                                lifetime = false;
                            }

                            //multi license
                            if (licenceDetails[0].Equals(ProductDeviceRecoveryMulti))
                            {
                                _logger.Warn("Valid license found : multi ");
                                mode = LicenseMode.FullRecovery;
                                lifetime = false;
                            }

                            //lifetime license
                            if (licenceDetails[0].Equals(ProductDeviceRecoveryProfessionalLifetime))
                            {
                                _logger.Warn("Valid license found : professional (lifetime)");
                                mode = LicenseMode.Premium;
                                lifetime = true;
                            }

                            if (licenceDetails[0].Equals(ProductDeviceRecoverySingleLifetime))
                            {
                                _logger.Warn("Valid license found : single (lifetime)");
                                mode = LicenseMode.SingleRecovery;
                                lifetime = true;
                            }

                            //multi license
                            if (licenceDetails[0].Equals(ProductDeviceRecoveryMultiLifetime))
                            {
                                _logger.Warn("Valid license found : multi (lifetime) ");
                                mode = LicenseMode.FullRecovery;
                                lifetime = true;
                            }

                            // An unknown product name keeps mode None, but the server's expiry and
                            // counts are still returned.
                            if (mode == LicenseMode.None)
                            {
                                _logger.Error("Not a valid license found.");
                            }

                            LicenseData = new LicenseData(mode, lifetime, eddActivation.Expires, eddActivation.Activations_left, eddActivation.License_limit);
                            return LicenseData;
                        }
                        else
                        {
                            _logger.Warn("Error: " + eddActivation.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.Message);
                    }
                }
                else
                {
                    _logger.Warn("CheckLicense() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            // Reached when the file is missing or malformed, when the status is not "valid", or
            // after a caught exception.
            LicenseData = new LicenseData(LicenseMode.None, false, DateTime.Now, 0, 0);
            return LicenseData;
        }

        /// <summary>
        /// Decrypts only the first line of the license file, with the default hashed key, and
        /// splits it on the separator. For example, "Name*CODE" gives ["Name", "CODE"]. It returns
        /// null when the file does not exist. Decryption and read errors are not caught here.
        /// </summary>
        private string[] ReadLicenceDataFromFile()
        {
            string[] items = null;

            // open file
            var fi = new FileInfo(GetLicenseFilePath());
            if (fi.Exists)
            {
                using (var fs = new FileStream(GetLicenseFilePath(), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (TextReader tr = new StreamReader(fs))
                    {
                        items = CryptorEngine.Decrypt(tr.ReadLine()).Split(ProductNameAndActivationCodeSeparator);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Get file path where to save standard license code of EDD
        /// </summary>
        private string GetLicenseFilePath()
        {
            // The file name is fixed, so each license folder holds at most one stored license.
            var FileLicensePath = Path.Combine(_licenseFolder.FullName, "EddLicense.cdm");
            return FileLicensePath;
        }

        /// <summary>
        /// File.Create replaces any existing license file, so a new activation overwrites the
        /// previous product and code.
        /// </summary>
        private void WriteActivationCodeToLicenseFile(string activationCode, string productName)
        {
            // open/create file
            using (var fs = File.Create(GetLicenseFilePath()))
            {
                using (TextWriter tw = new StreamWriter(fs))
                {
                    // The encrypted result is one Base64 line, which matches
                    // ReadLicenceDataFromFile reading only the first line.
                    var license = CryptorEngine.Encrypt(productName + ProductNameAndActivationCodeSeparator + activationCode);
                    tw.WriteLine(license);
                }
            }
        }

        /// <summary>
        /// Tries the code against up to six product names in a fixed order: professional, multi and
        /// single yearly, then professional, multi and single lifetime. Each try is a separate
        /// activation request. The first product that replies "valid" is written to the license
        /// file and returned. Any exception inside, including the offline WebException, is logged
        /// and rethrown as a new WebException. A LicenseException is thrown only after every
        /// attempt finishes without a valid reply.
        /// </summary>
        public LicenseData ActivateForDeviceRecoveryProducts(string activationCode)
        {
            try
            {
                //RECOVERY
                //Professional licence
                var activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryProfessional, activationCode);
                if (InternetHelper.IsInternetAvailable())
                {
                    var eddActivation = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));

                    //multi
                    if (eddActivation.License.Equals("item_name_mismatch") || eddActivation.License.Equals("invalid"))
                    {
                        activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryMulti, activationCode);

                        var eddActivation2 = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));

                        if (eddActivation2.License.Equals("item_name_mismatch") || eddActivation2.License.Equals("invalid"))
                        {
                            //single
                            activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoverySingle, activationCode);

                            var eddActivation3 = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));

                            if (eddActivation3.License.Equals("item_name_mismatch") || eddActivation3.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid single license");
                            }
                            else if (eddActivation3.License.Equals("valid"))
                            {
                                _logger.Debug("Valid single license");
                                WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoverySingle);
                                return new LicenseData(LicenseMode.SingleRecovery, false, eddActivation3.Expires, eddActivation3.Activations_left, eddActivation3.License_limit);
                            }
                            else
                            {
                                _logger.Error("Activation Error: " + eddActivation3.Error);
                            }
                        }
                        else if (eddActivation2.License.Equals("valid"))
                        {
                            _logger.Warn("Valid multi license");
                            WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoveryMulti);
                            return new LicenseData(LicenseMode.FullRecovery, false, eddActivation2.Expires, eddActivation2.Activations_left, eddActivation2.License_limit);
                        }
                        else if (eddActivation2.License.Equals("invalid"))
                        {
                            _logger.Warn("Invalid multi license");
                        }
                        else
                        {
                            _logger.Error("Error: " + eddActivation2.Error);
                        }
                    }
                    else if ( eddActivation.License.Equals("valid") )
                    {
                        _logger.Debug("Valid professional license");
                        WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoveryProfessional);
                        return new LicenseData(LicenseMode.Premium, false, eddActivation.Expires, eddActivation.Activations_left, eddActivation.License_limit);
                    }
                    //lifetime key
                    activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryProfessionalLifetime, activationCode);

                    var eddActivation4 = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));

                    if (eddActivation4.License.Equals("item_name_mismatch") || eddActivation4.License.Equals("invalid"))
                    {
                        activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryMultiLifetime, activationCode);

                        var eddActivation5 = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));
                        
                        if (eddActivation5.License.Equals("item_name_mismatch") || eddActivation5.License.Equals("invalid"))
                        {
                            activateEddUrl = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoverySingleLifetime, activationCode);

                            var eddActivation6 = GetWebApi<EddActivation>(null, new Uri(activateEddUrl));
                            
                            if (eddActivation6.License.Equals("item_name_mismatch") || eddActivation6.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid single lifetime license");
                            }
                            else if (eddActivation6.License.Equals("valid"))
                            {
                                _logger.Debug("Valid single lifetime license");
                                WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoverySingleLifetime);
                                return new LicenseData(LicenseMode.SingleRecovery, true, eddActivation6.Expires, eddActivation6.Activations_left, eddActivation6.License_limit);
                            }
                            else
                            {
                                _logger.Error("Activation Error: " + eddActivation6.Error);
                            }
                        }
                        else if (eddActivation5.License.Equals("valid"))
                        {
                            _logger.Debug("Valid multi lifetime license");
                            WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoveryMultiLifetime);
                            return new LicenseData(LicenseMode.FullRecovery, true, eddActivation5.Expires, eddActivation5.Activations_left, eddActivation5.License_limit);
                        }
                        else if (eddActivation5.License.Equals("invalid"))
                        {
                            _logger.Warn("Invalid multi lifetime license");
                        }
                        else
                        {
                            _logger.Warn("Error: " + eddActivation5.Error);
                        }
                    }
                    else if ( eddActivation4.License.Equals("valid") )
                    {
                        _logger.Debug("Valid professional lifetime license");
                        WriteActivationCodeToLicenseFile(activationCode, ProductDeviceRecoveryProfessionalLifetime);
                        return new LicenseData(LicenseMode.Premium, true, eddActivation4.Expires, eddActivation4.Activations_left, eddActivation4.License_limit);
                    }
                }
                else
                {
                    _logger.Warn("ActivateForDeviceRecoveryProducts() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            catch (Exception ex)
            {
                _logger.WarnException("ActivateForDeviceRecoveryProducts failed.", ex);
                throw new WebException();
            }

            _logger.Warn("Error when trying to activate software, serial number can not active all our products ");
            throw new LicenseException("Not valid license key.");
        }

        /// <summary>
        /// Test if current license is expired
        /// </summary>
        public bool IsLicenseExpired()
        {
            _logger.Warn("Checking if license is expired");

            var licenceDetails = ReadLicenceDataFromFile();
            if (licenceDetails != null && licenceDetails.Length == 2)
            {
                if (InternetHelper.IsInternetAvailable())
                {
                    var checkEddUrl = string.Format(EddCheckIfActivateValidUrlBase, licenceDetails[0], licenceDetails[1]);
                    EddActivation eddActivation;

                    try
                    {
                        eddActivation = GetWebApi<EddActivation>(null, new Uri(checkEddUrl));
                    }
                    catch (Exception)
                    {
                        _logger.Warn("IsLicenseExpired() method return : Can not reach EDD server");
                        throw new WebException();
                    }

                    switch (eddActivation.License)
                    {
                        case "item_name_mismatch":
                            _logger.Warn("Licence status check return item_name_mismatch, can not determine if license has expired");
                            break;

                        case "invalid":
                            _logger.Warn("Invalid license was found, can not determine if license has expired");
                            break;

                        case "valid":
                            System.DateTime now = GetNetworkTime();
                            return eddActivation.Expires.CompareTo(now) < 0;

                        default:
                            _logger.Warn("Error: " + eddActivation.Error);
                            break;
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// Any failure of the network time lookup falls back to the local clock, so expiry checks
		/// always get a time.
		/// </summary>
		private static System.DateTime GetNetworkTime()
		{
			try
			{
				return NetworkTimeServerUtil.GetNetworkTime();
			}
			catch
			{
				return System.DateTime.Now;
			}
		}

		/// <summary>
		/// Clear the license info (license file)
		/// </summary>
		public void ClearLicenseInfo()
        {
            var fileLicensePath = GetLicenseFilePath();
            try
            {
                File.Delete(fileLicensePath);
            }
            catch (Exception ex)
            {
                _logger.InfoException("ClearLicenseInfo", ex);
            }
        }

        /// <summary>
        /// Returns true immediately if the device is already registered. Otherwise it registers the
        /// device only when free slots remain. A null slot count means the license file was
        /// unusable, and 0 means every slot is taken; both return false. With exactly one slot
        /// left, CheckLicense runs first, which also refreshes LicenseData, before registration.
        /// Any other slot count registers directly. WebExceptions from the server calls are not
        /// caught here.
        /// </summary>
        public bool RegisterDevice(string serialnumber)
        {
            int? slotAvailableNumber;
            var isRegistered = IsDeviceRegistered(serialnumber, out slotAvailableNumber);
            
            if (!isRegistered)
            {
                if (slotAvailableNumber == null)
                {
                    _logger.Warn("Checking the number of devices remaining with this licence failed.");
                    return false;
                }

                if (slotAvailableNumber == 0)
                {
                    _logger.Warn("Failed to register device, all slots used.");
                    return false;
                }

                if (slotAvailableNumber == 1)
                {
                    var info = CheckLicense();
                    if (info.Mode == LicenseMode.SingleRecovery)
                    {
                        EddDeviceRegister deviceRegister;
                        var res = RegisterDeviceWithCurrentLicence(serialnumber, out deviceRegister);
                        if (!res)
                        {
                            _logger.Warn("Registering device with serial number : " + serialnumber + " for the current licence failed.");
                            return false;
                        }
                    }
                    else
                    {
                        EddDeviceRegister deviceRegister;
                        var res = RegisterDeviceWithCurrentLicence(serialnumber, out deviceRegister);
                        if (!res)
                        {
                            _logger.Warn("Registering device with serial number : " + serialnumber + " for the current licence failed.");
                            return false;
                        }
                    }
                }
                else
                {
                    EddDeviceRegister deviceRegister;
                    var res = RegisterDeviceWithCurrentLicence(serialnumber, out deviceRegister);
                    if (!res)
                    {
                        _logger.Warn("Registering device with serial number : " + serialnumber + " for the current licence failed.");
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion RECOVERY
    }
}
