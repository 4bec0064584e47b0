/*
 * Manages one product's licence against a remote licensing server, using HTTP GET query URLs for
 * activation, validity and expiry checks, and for registering devices into licence slots.
 * ActivateSoftware stores four parts in a current-user registry value: the product name,
 * activation code, machine ID and Windows user name, joined by '*' and encrypted. The other server
 * calls read that value back through ReadLicenceData and reject it unless it splits into exactly
 * four parts. Init must run first because it supplies the registry location and the identity
 * values that are written and compared. Most server methods throw WebException when offline, and
 * return an invalid, false or null result when no stored licence exists.
 */
using System;
using System.Configuration;
using System.Net;
using Ninject.Extensions.Logging;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Utils;
using Environment = System.Environment;

namespace ZALNETRO.DeviceLicenseManagement.Utils.EnigmaEraser
{
    /// <summary>
    /// Implements IActivation with synchronous methods. The LicenseData property holds only what
    /// CheckLicense last produced.
    /// </summary>
    public class EddActivationEraserProductUtils: IActivation
    {
        #region Private fields

        private readonly ILogger _logger;
        /// <summary>
        /// Registry key path under HKCU that holds the encrypted "data" value. It stays null until
        /// Init runs.
        /// </summary>
        private string _licenseLocationInRegistry;
        /// <summary>
        /// Captured from Environment.UserName in Init and stored as the fourth licence part.
        /// CheckLicense compares it, so a licence written by another Windows user is reported
        /// Invalid.
        /// </summary>
        private string _nameConnectedUserOnWindowsInstance;
        /// <summary>
        /// Machine ID passed to Init. It is stored as the third licence part and compared by
        /// CheckLicense.
        /// </summary>
        private string _windowsUniqueUserID;
        /// <summary>
        /// Joins and splits the four stored licence parts. An activation code or user name
        /// containing '*' splits into more than four parts, and every reader then treats the
        /// licence as missing.
        /// </summary>
        private const char ProductNameAndActivationCodeSeparator = '*';
        
        #endregion

        #region Constants

        private const string EddServerUrl = "https://www.licensing-vendor.example/";
        /// <summary>
        /// The LicenseServerUrl app setting overrides the built-in server address and is read again
        /// on every access. The query strings below are appended to it exactly as configured.
        /// </summary>
        private static string EddServerBaseUrl => ConfigurationManager.AppSettings["LicenseServerUrl"] ?? EddServerUrl;

        /// <summary>
        /// Placeholders are {0} product name, {1} activation code, {2} assembly version and {3} OS
        /// version caption, as filled in by ActivateSoftware.
        /// </summary>
        private static string EddActivateCodeUrlBase =>
            EddServerBaseUrl + "?edd_action=activate_license&item_name={0}&license={1}&url=https://www.licensing-vendor.example&build={2}&os=Win&version={3}";

        /// <summary>
        /// Placeholders are {0} product name and {1} activation code, both taken from the stored
        /// licence. CheckLicense and IsLicenseExpired use this URL.
        /// </summary>
        private static string EddCheckIfActivateValidUrlBase =>
            EddServerBaseUrl + "?edd_action=check_license&item_name={0}&license={1}&url=https://www.licensing-vendor.example";

        /// <summary>
        /// Placeholders are {0} device serial number, {1} product name and {2} activation code.
        /// This request claims a device slot.
        /// </summary>
        private static string CheckDeviceRegisterStateUrlBase =>
            EddServerBaseUrl + "?edd_action=device_register&duid={0}&item_name={1}&license={2}&url=http://www.licensing-vendor.example";

        /// <summary>
        /// Placeholders are {0} device serial number, {1} product name and {2} activation code.
        /// GetSlotAvailableNumber passes null for {0}, which string.Format writes as an empty duid.
        /// </summary>
        private static string CheckIsDeviceRegisteredStateUrlBase =>
            EddServerBaseUrl + "?edd_action=device_check&duid={0}&item_name={1}&license={2}&url=http://www.licensing-vendor.example";
        #endregion

        #region Product list

        /// <summary>
        /// The only product this class activates. CheckLicense maps only this stored name to
        /// SingleComputer.
        /// </summary>
        private const string ProductEraser1year = "Enigma Eraser - 1 year";

        #endregion

        #region Device methods

        public EddActivationEraserProductUtils(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Cached result of the last CheckLicense call. ActivateSoftware returns its result without
        /// setting this.
        /// </summary>
        public LicenseData LicenseData { get; set; }
        /// <summary>
        /// Asks the server to add the device to the licence's slots and returns true only when the
        /// response's registration field is "valid". It returns false without any request when no
        /// four-part licence is stored. A failed request is logged and, like being offline, ends in
        /// WebException.
        /// </summary>
        private bool RegisterDeviceWithCurrentLicence(string deviceSN , out EddDeviceRegisterValueObject deviceRegisterValueObject )
        {
            // Assigned before the early return so callers get an object even when false comes back
            // without a request.
            deviceRegisterValueObject = new EddDeviceRegisterValueObject();
            _logger.Warn("Register device with current license");
            var licenceData = ReadLicenceData();
            if (licenceData == null || licenceData.Length != 4)
                return false;

            if (InternetHelper.IsInternetAvailable())
            {
                try
                {
                    string urlRegisterDevice = string.Format(CheckDeviceRegisterStateUrlBase, deviceSN, licenceData[0],
                        licenceData[1]);


                    deviceRegisterValueObject =
                        GetEDDResponseUtils.GetWebApi<EddDeviceRegisterValueObject>(null,new Uri(urlRegisterDevice));
                    return deviceRegisterValueObject.registration == "valid";
                }
                catch (Exception exception)
                {
                    _logger.WarnException("RegisterDeviceWithCurrentLicence failed.", exception);
                }
            }


            // Reached both when offline and after a request that threw.
            throw new WebException();
        }

        /// <summary>
        /// Queries the server for this device and reports true only when registered equals 1; the
        /// out value is the free slot count. The count stays null only when no four-part licence is
        /// stored, and false is then returned without a request.
        /// </summary>
        private bool IsDeviceRegistered(string deviceSN, out int? slotAvailableNumber)
        {
            slotAvailableNumber = null;
            _logger.Warn("Check if device is allowed to be restored depending on license type");

            var licenceData = ReadLicenceData();
            if (licenceData == null || licenceData.Length != 4)
                return false;

            if (InternetHelper.IsInternetAvailable())
            {
                var urlCheckIsDeviceRegistered = string.Format(CheckIsDeviceRegisteredStateUrlBase, deviceSN, licenceData[0], licenceData[1]);
                try
                {
                    EddDeviceCheckValueObject eddDeviceCheckValueObject =
                        GetEDDResponseUtils.GetWebApi<EddDeviceCheckValueObject>(null,new Uri(urlCheckIsDeviceRegistered));
                    // Free slots are max_devices minus registered_devices; for example, 5 and 3
                    // give 2.
                    slotAvailableNumber = eddDeviceCheckValueObject.max_devices -
                                          eddDeviceCheckValueObject.registered_devices;
                    return eddDeviceCheckValueObject.registered == 1;
                }
                catch (Exception exception)
                {
                    _logger.WarnException("IsDeviceRegistered failed.", exception);
                }
            }
            else
                _logger.Warn("IsDeviceRegistered() method return : Can not reach EDD server");

            // Reached both offline and after a failed request. Callers can tell an unreachable
            // server from an unregistered device only by this exception.
            throw new WebException();
        }

        /// <summary>
        /// Public form that drops the slot count. It still throws WebException when offline, like
        /// the private overload.
        /// </summary>
        public bool IsDeviceRegistered(string serialnumber)
        {
            int? slotAvailableNumber;
            return IsDeviceRegistered(serialnumber, out slotAvailableNumber);
        }

        #endregion

        #region Implementation of IActivation

        /// <summary>
        /// Must be called before any licence method. It sets the registry location that
        /// ReadLicenceData reads and the identity values that WriteActivationCodeToRegistry stores
        /// and CheckLicense compares.
        /// </summary>
        public void Init(string licenseLocationInRegistry, string MachineDistinctID)
        {
            _licenseLocationInRegistry = licenseLocationInRegistry;
            // Environment.UserName returns us the name of the connected user on this windows instance
            _nameConnectedUserOnWindowsInstance = Environment.UserName;
            _windowsUniqueUserID = MachineDistinctID;
        }

        /// <summary>
        /// Sends the device-check request with an empty duid and returns max_devices minus
        /// registered_devices. It returns null only when no four-part licence is stored. Offline or
        /// a failed request is logged and throws WebException.
        /// </summary>
        public int? GetSlotAvailableNumber()
        {
            _logger.Warn("Count how many device licenses are left");
            var licenceData = ReadLicenceData();
            if (licenceData == null || licenceData.Length != 4)
                return null;

            if (InternetHelper.IsInternetAvailable())
            {
                var urlCheckIsDeviceRegistered = string.Format(CheckIsDeviceRegisteredStateUrlBase, null, licenceData[0], licenceData[1]);
                try
                {
                    EddDeviceCheckValueObject eddDeviceCheckValueObject =
                        GetEDDResponseUtils.GetWebApi<EddDeviceCheckValueObject>(null,new Uri(urlCheckIsDeviceRegistered));
                    return eddDeviceCheckValueObject.max_devices -
                                          eddDeviceCheckValueObject.registered_devices;
                    
                }
                catch (Exception exception)
                {
                    _logger.WarnException("GetSlotAvailableNumber failed.", exception);
                }
            }

            _logger.Warn("GetSlotAvailableNumber() method return : Can not reach EDD server");

            throw new WebException();
        }

        /// <summary>
        /// A stored licence written for another machine ID or user is Invalid without any request,
        /// and being offline throws WebException. A "valid" answer whose expiry is before network
        /// time is Invalid; otherwise the product name picks the mode. Other responses, failed
        /// requests and missing licences fall through to Invalid, and each result is also stored in
        /// LicenseData.
        /// </summary>
        public LicenseData CheckLicense()
        {
            _logger.Warn("Checking license validity");
            var licenceData = ReadLicenceData();
            if (licenceData != null && licenceData.Length == 4)
            {
                // Verify if user name is the same on this windows instance                
                if (licenceData[2] != _windowsUniqueUserID ||
                    licenceData[3] != _nameConnectedUserOnWindowsInstance)
                    return LicenseData = new LicenseData(LicenseMode.Invalid, null, 0, 0);

                // Verify License against EDD
                if (InternetHelper.IsInternetAvailable())
                {
                    var urlCheckIsLicenseValid = string.Format(EddCheckIfActivateValidUrlBase, licenceData[0], licenceData[1]);
                    try
                    {
                        EddActivationRecoveryValueObject eddActivationRecoveryValueObject =
                            GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null,new Uri(urlCheckIsLicenseValid));
                        
                        // If License is null, Equals throws, and the catch below turns that into
                        // the Invalid result at the end.
                        if (eddActivationRecoveryValueObject.License.Equals("item_name_mismatch"))
                            _logger.Warn("Licence status check return item_name_mismatch");
                        else if (eddActivationRecoveryValueObject.License.Equals("invalid"))
                            _logger.Warn("Invalid license was found");
                        else if (eddActivationRecoveryValueObject.License.Equals("valid"))
                        {
                            // GetNetworkTime falls back to local time, so this expiry check still
                            // runs when the time server is unreachable.
                            var time = GetNetworkTime();
                            if (eddActivationRecoveryValueObject.Expires < time)
                            {
                                LicenseData = new LicenseData(LicenseMode.Invalid, null, 0, 0);
                                return LicenseData;
                            }

                            var licenseType = LicenseMode.Invalid;
                            // An unrecognised product name still returns the server's expiry and
                            // counts, only with mode Invalid.
                            switch (licenceData[0])
                            {
                                case ProductEraser1year:
                                    _logger.Warn("Valid license found : single ");
                                    licenseType = LicenseMode.SingleComputer;
                                    break;
                                default:
                                    _logger.Error("Not a valid license found.");
                                    break;
                            }
                            LicenseData = new LicenseData(licenseType, eddActivationRecoveryValueObject.Expires,
                                eddActivationRecoveryValueObject.Activations_left,
                                eddActivationRecoveryValueObject.License_limit);
                            return LicenseData;
                        }
                        else
                            _logger.Warn("Error: " + eddActivationRecoveryValueObject.Error);
                    }
                    catch (Exception exception)
                    {
                        // The exception is only logged, so control falls to the Invalid result at
                        // the end instead of throwing.
                        _logger.Error(exception.Message);
                    }
                }
                else
                {
                    _logger.Warn("CheckLicense() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            LicenseData = new LicenseData(LicenseMode.Invalid, null, 0, 0);
            return LicenseData;
        }

        /// <summary>
        /// Returns the stored parts in write order: product name, activation code, machine ID and
        /// user name. A missing value, failed decryption or any other exception gives null, which
        /// callers treat like malformed data.
        /// </summary>
        private string[] ReadLicenceData()
        {
            try
            {
                var licenceData = RegistryUtils.GetKeyValueHKCU(_licenseLocationInRegistry, "data");
                if (licenceData == null)
                    return null;
                return CryptorEngine.DecryptToString(licenceData.ToString(), true).Split(ProductNameAndActivationCodeSeparator);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites any previously stored licence. The four parts must stay in this order because
        /// readers index them as 0 to 3.
        /// </summary>
        private void WriteActivationCodeToRegistry(string activationCode, string productName)
        {
            // Write activation code and also username of the user in the account
            var valueToStore = CryptorEngine.Encrypt(
                                productName + ProductNameAndActivationCodeSeparator +
                                activationCode + ProductNameAndActivationCodeSeparator +
                                _windowsUniqueUserID + ProductNameAndActivationCodeSeparator +
                                _nameConnectedUserOnWindowsInstance, true);
            RegistryUtils.CreateOrUpdateHKCU(_licenseLocationInRegistry, "data", valueToStore);

        }

        /// <summary>
        /// Activates the fixed product with the given code, sending the assembly version and OS
        /// caption. On "valid" the code is stored and a SingleComputer result is returned. Any
        /// exception inside the try is logged and rethrown as a new WebException, including the
        /// offline one thrown there. A rejected or unrecognised response ends in LicenseException
        /// instead.
        /// </summary>
        public LicenseData ActivateSoftware(string activationCode)
        {
            try
            {
                var osVersionAndCaption = SysUtil.GetOSVersionAndCaption();
                string urlActiveLicence = null;

                // Check if it's the correct license for the software and activate if OK
                if (InternetHelper.IsInternetAvailable())
                {
                    urlActiveLicence = string.Format(
                         EddActivateCodeUrlBase,
                         ProductEraser1year,
                         activationCode,
                        AssemblyInfo.Version,
                        osVersionAndCaption.Value);
                   
                    EddActivationRecoveryValueObject eddActivationRecoveryValueObject =
                        GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null,new Uri(urlActiveLicence));

                     if (eddActivationRecoveryValueObject.License.Equals("item_name_mismatch") ||
                            eddActivationRecoveryValueObject.License.Equals("invalid"))
                     {
                         _logger.Warn("Invalid single license");
                        }
                     else if (eddActivationRecoveryValueObject.License.Equals("valid"))
                     {
                         _logger.Debug("Valid single license");
                         // Stored only after the server accepts the code, so a rejected activation
                         // leaves any earlier licence in place.
                         WriteActivationCodeToRegistry(activationCode, ProductEraser1year);
                         return new LicenseData(LicenseMode.SingleComputer,
                             eddActivationRecoveryValueObject.Expires, eddActivationRecoveryValueObject.Activations_left,
                             eddActivationRecoveryValueObject.License_limit);
                     }
                     else
                         _logger.Error("Activation Error: " + eddActivationRecoveryValueObject.Error);
                }
                else
                {
                    _logger.Warn("ActivateForDeviceRecoveryProducts() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            catch (Exception exception)
            {
                _logger.WarnException("ActivateForDeviceRecoveryProducts failed.", exception);
                throw new WebException();
            }
            // Reached only for item_name_mismatch, invalid or another non-valid response.
            // LicenseException marks a bad key, as distinct from the WebException used for
            // connection problems.
            _logger.Warn("Error when trying to activate software, serial number can not active all our products ");
            throw new LicenseException("Not valid license key.");
        }

        /// <summary>
        /// Unlike most server checks, this returns false rather than throwing when offline or when
        /// no licence is stored. Only a failed request throws WebException. It returns true only
        /// for a "valid" answer whose expiry is before network time; mismatch, invalid and error
        /// answers give false.
        /// </summary>
        public bool IsLicenseExpired()
        {
            _logger.Warn("Checking if license is expired");
            var licenceData = ReadLicenceData();
            if (licenceData != null && licenceData.Length == 4)
            {
                // Verify License against EDD
                if (InternetHelper.IsInternetAvailable())
                {
                    var url = string.Format(EddCheckIfActivateValidUrlBase, licenceData[0], licenceData[1]);
                    EddActivationRecoveryValueObject eddActivationRecoveryValueObject;
                    try
                    {
                        eddActivationRecoveryValueObject =
                            GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null,new Uri(url));

                    }
                    catch (Exception)
                    {
                        _logger.Warn("IsLicenseExpired() method return : Can not reach EDD server");
                        throw new WebException();
                    }

                    switch (eddActivationRecoveryValueObject.License)
                    {
                        case "item_name_mismatch":
                            _logger.Warn(
                                "Licence status check return item_name_mismatch, can not determine if license has expired");
                            break;
                        case "invalid":
                            _logger.Warn("Invalid license was found, can not determine if license has expired");
                            break;
                        case "valid":
                            var time = GetNetworkTime();
                            return eddActivationRecoveryValueObject.Expires < time;
                        default:
                            // error
                            _logger.Warn("Error: " + eddActivationRecoveryValueObject.Error);
                            break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// On any failure it returns DateTime.Now, and expiry is then judged against the machine's
        /// own clock.
        /// </summary>
        private static DateTime GetNetworkTime()
        {
            try
            {
                return NetworkTimeServerUtil.GetNetworkTime();
            }
            catch
            {
                return DateTime.Now;
            }
        }

        #endregion


        /// <summary>
        /// Returns true without calling the server again if the device is already registered.
        /// IsDeviceRegistered throws when offline, so this also throws instead of returning false.
        /// </summary>
        public bool RegisterDevice(string serialnumber)
        {
            // An already registered device returns true at once. Otherwise the slot count from
            // this call decides whether a new registration is tried.
            int? slotAvailableNumber;
            if (!IsDeviceRegistered(serialnumber, out slotAvailableNumber))
            {
                // Null here means no four-part licence is stored, because the check otherwise
                // either throws or sets the count.
                if (slotAvailableNumber == null)
                {
                    _logger.Warn("Checking the number of devices remaining with this licence failed.");
                    return false;
                }
                // Only exactly zero free slots stops here; for example, max_devices 2 with
                // registered_devices 2 gives 0.
                if (slotAvailableNumber == 0)
                {
                    _logger.Warn("Failed to register device, all slots used.");
                    return false;
                }
                {
                    // The registration request can also throw WebException when offline or when
                    // the server call fails.
                    EddDeviceRegisterValueObject deviceRegisterValueObject;
                    if (!RegisterDeviceWithCurrentLicence(serialnumber, out deviceRegisterValueObject))
                    {
                        _logger.Warn("Registering device with serial number : " + serialnumber +
                                     " for the current licence failed.");
                        return false;
                    }                    
                }
            }
            return true;
        }
    }
}
