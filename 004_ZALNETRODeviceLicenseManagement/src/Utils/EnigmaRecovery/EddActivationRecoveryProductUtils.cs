/*
 * Implements IActivation against a remote license server queried by HTTP GET. The activated
 * license is kept in the current user's registry as one encrypted record of four '*'-separated
 * fields: product name, activation code, machine ID and Windows user name. Init must run first,
 * because it sets the registry path and the identity values used to write and check that record.
 * ActivateSoftware tries the code under each known product name until the server answers "valid",
 * then writes the record. The check and device methods read the record back and send its name and
 * code to the server, reporting unreachable servers mostly as WebException.
 */
using System;
using System.Configuration;
using System.Net;
using Ninject.Extensions.Logging;
using ZALNETRO.Utils;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;

namespace ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery
{
    public class EddActivationRecoveryProductUtils : IActivation
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Registry key path under HKCU, set by Init. ReadLicenceData and
        /// WriteActivationCodeToRegistry both use it with the value name "data".
        /// </summary>
        private string _licenseLocationInRegistry;

        /// <summary>
        /// Windows user name taken from Environment.UserName when Init runs. It is written as field
        /// 3 of the record and compared with it in CheckLicense, so a record written under another
        /// account counts as unlicensed.
        /// </summary>
        private string _nameConnectedUserOnWindowsInstance;
        /// <summary>
        /// Machine ID passed to Init. It is written as field 2 of the record and compared with that
        /// field in CheckLicense.
        /// </summary>
        private string _windowsUniqueUserID;

        #region Constant

        /// <summary>
        /// Joins the four record fields. A product name or activation code containing '*' would
        /// split into more than four parts, and every reader rejects a record whose split length is
        /// not 4.
        /// </summary>
        private const Char ProductNameAndActivationCodeSeparator = '*';
        private const string EddServerUrl = @"https://www.licensing-service.example/";
        /// <summary>
        /// Read from app settings on every access, so a "LicenseServerUrl" entry overrides the
        /// built-in base. All the URL templates below are built on it.
        /// </summary>
        private static string EddServerBaseUrl => ConfigurationManager.AppSettings["LicenseServerUrl"] ?? EddServerUrl;
        /// <summary>
        /// Placeholders are {0} product name, {1} activation code, {2} assembly version and {3} the
        /// OS value from SysUtil.GetOSVersionAndCaption.
        /// </summary>
        private static string EddActivateCodeUrlBase => EddServerBaseUrl + @"?edd_action=activate_license&item_name={0}&license={1}&url=https://www.licensing-service.example&build={2}&os=Win&version={3}";
        /// <summary>
        /// Placeholders are {0} product name and {1} activation code. Both CheckLicense and
        /// IsLicenseExpired use this template.
        /// </summary>
        private static string EddCheckIfActivateValidUrlBase => EddServerBaseUrl + @"?edd_action=check_license&item_name={0}&license={1}&url=http://www.licensing-service.example";
        /// <summary>
        /// Placeholders are {0} device ID, {1} product name and {2} activation code.
        /// </summary>
        private static string CheckDeviceRegisterStateUrlBase => EddServerBaseUrl + @"?edd_action=device_register&duid={0}&item_name={1}&license={2}&url=http://www.licensing-service.example";
        /// <summary>
        /// Same placeholders as the register template. GetSlotAvailableNumber fills {0} with null,
        /// which String.Format renders as an empty string.
        /// </summary>
        private static string CheckIsDeviceRegisteredStateUrlBase => EddServerBaseUrl + @"?edd_action=device_check&duid={0}&item_name={1}&license={2}&url=http://www.licensing-service.example";

        /// <summary>
        /// These exact strings are sent as item_name and stored as field 0 of the record.
        /// CheckLicense maps field 0 back to a mode by matching them, so changing one stops
        /// existing records from mapping to that mode.
        /// </summary>
        private const string ProductDeviceRecoverySingle = "Enigma Recovery - Single (1 year)";
        private const string ProductDeviceRecoveryMulti = "Enigma Recovery - Multi (1 year)";
        private const string ProductDeviceRecoveryProfessional = "Enigma Recovery - Professional (1 year)";

        /// <summary>
        /// The lifetime names map to the same three LicenseMode values as the yearly names.
        /// </summary>
        private const string ProductDeviceRecoverySingleLifetime = "Enigma Recovery - Single (lifetime)";
        private const string ProductDeviceRecoveryMultiLifetime = "Enigma Recovery - Multi (lifetime)";
        private const string ProductDeviceRecoveryProfessionalLifetime = "Enigma Recovery - Professional (lifetime)";
        
        #endregion

        #region Constructor

        public EddActivationRecoveryProductUtils(ILogger logger)
        {
            _logger = logger;
        }
        #endregion

        #region IActivation implementation
        /// <summary>
        /// Holds the result of the last CheckLicense call, including its None results.
        /// ActivateSoftware returns its result without storing it here.
        /// </summary>
        public LicenseData LicenseData { get; set; }

        /// <summary>
        /// Method used to register an existing device to the current EDD serial number
        /// </summary>
        /// <param name="deviceSN">Device serial number</param>
        /// <param name="deviceRegisterValueObject"></param>
        /// <returns>Whether the device registration succeeded or not</returns>
        private bool RegisterDeviceWithCurrentLicence(string deviceSN, out EddDeviceRegisterValueObject deviceRegisterValueObject)
        {
            // Assigned first so the out value is a non-null empty object on the early return.
            deviceRegisterValueObject = new EddDeviceRegisterValueObject();
            _logger.Warn("Check if device is allowed to be restored depending on license type");

            // Record fields are 0 product name, 1 activation code, 2 machine ID and 3 user name.
            string[] licenceLineSplit = ReadLicenceData();

            // If the file does not contain what appears to be valid data
            if ((licenceLineSplit == null) || (licenceLineSplit.Length != 4))
            {
                // With no usable record, this reports not registered without contacting the
                // server.
                return false;
            }

            // When offline, or when the request throws, control reaches the WebException at the
            // end. So false only ever means there is no record or the answer was not "valid".
            if (InternetHelper.IsInternetAvailable())
            {
                try
                {
                    // Fills duid with the device serial, item_name with field 0 and license with
                    // field 1.
                    var url = String.Format(CheckDeviceRegisterStateUrlBase, deviceSN, licenceLineSplit[0], licenceLineSplit[1]);
                    // Check by webservice that license is still valid
                    deviceRegisterValueObject = GetEDDResponseUtils.GetWebApi<EddDeviceRegisterValueObject>(null, new Uri(url));
                    // Only the exact string "valid" counts as success, and a null registration
                    // gives false.
                    return deviceRegisterValueObject.registration == "valid";
                }
                catch (Exception ex)
                {
                    _logger.WarnException("RegisterDeviceWithCurrentLicence failed.", ex);
                }
            }

            // Reached when offline or after the logged failure, so callers see the network problem
            // as an exception rather than as false.
            throw new WebException();
        }

        /// <summary>
        /// Method used to know if existing device is already registered to the current EDD serial number
        /// </summary>
        /// <param name="deviceSN">Device serial number</param>
        /// <param name="slotAvailableNumber"></param>
        /// <returns>Whether the device is registered or not</returns>
        private bool IsDeviceRegistered(string deviceSN, out int? slotAvailableNumber)
        {
            // Stays null on every path that does not get a server answer, and RegisterDevice reads
            // that as a failed check.
            slotAvailableNumber = null;
            _logger.Warn("Check if device is allowed to be restored depending on license type");
            string[] licenceLineSplit = ReadLicenceData();

            // If the file does not contain what appears to be valid data
            if ((licenceLineSplit == null) || (licenceLineSplit.Length != 4))
            {
                // With no usable record, this returns false and slotAvailableNumber stays null.
                return false;
            }

            if (InternetHelper.IsInternetAvailable())
            {
                var url = string.Format(CheckIsDeviceRegisteredStateUrlBase, deviceSN, licenceLineSplit[0], licenceLineSplit[1]);

                try
                {
                    var obj = GetEDDResponseUtils.GetWebApi<EddDeviceCheckValueObject>(null, new Uri(url));
                    // Remaining slots are the server's maximum minus the registered count:
                    // max_devices 3 and registered_devices 2 give 1. Fields missing from the
                    // response stay 0.
                    slotAvailableNumber = obj.max_devices - obj.registered_devices;
                    // The device counts as registered only when the server's registered flag is
                    // exactly 1.
                    return obj.registered == 1;
                }
                catch (Exception ex)
                {
                    _logger.WarnException("IsDeviceRegistered failed.", ex);
                }
            }

            else
            {
                _logger.Warn("IsDeviceRegistered() method return : Can not reach EDD server");
            }

            // Reached after a logged request failure or when offline, and slotAvailableNumber is
            // null on both paths.
            throw new WebException();
        }

        /// <summary>
        /// Method used to know if existing device is already registered to the current EDD serial number
        /// </summary>
        /// <param name="serialnumber"></param>
        /// <returns>Whether the device is registered or not</returns>
        public bool IsDeviceRegistered(string serialnumber)
        {
            int? slotAvailableNumber;
            // Public form for callers that need only the flag. It keeps the same WebException
            // behavior when the server cannot be reached.
            return IsDeviceRegistered(serialnumber, out slotAvailableNumber);
        }

        /// <summary>
        /// Method called to initialize the activation logic
        /// </summary>
        /// <param name="licenseLocationInRegistry">Path in registry where the activation code is stored</param>
        /// <param name="MachineDistinctID">Unique ID for the current computer (hard drive S&N)</param>
        public void Init(string licenseLocationInRegistry, string MachineDistinctID)
        {
            // Must run before any other member; without it the registry path and both identity
            // fields are null.
            _licenseLocationInRegistry = licenseLocationInRegistry;
            // Captured once here, so a later change of Windows account within the same process is
            // not picked up.
            _nameConnectedUserOnWindowsInstance = Environment.UserName;
            _windowsUniqueUserID = MachineDistinctID;
        }

        /// <summary>
        /// Method used to know how many device slots are left for the current EDD serial number
        /// </summary>
        /// <returns>How many slots are still available</returns>
        public int? GetSlotAvailableNumber()
        {
            _logger.Warn("Count how many device licenses are left");
            string[] licenceLineSplit = ReadLicenceData();

            // If the file does not contain what appears to be valid data
            if ((licenceLineSplit == null) || (licenceLineSplit.Length != 4))
            {
                // A missing or malformed record gives null rather than an exception.
                return null;
            }

            if (InternetHelper.IsInternetAvailable())
            {
                // Queries the device-check endpoint with an empty duid and reads only the
                // license-wide counts from the answer.
                var url = String.Format(CheckIsDeviceRegisteredStateUrlBase, null, licenceLineSplit[0], licenceLineSplit[1]);

                try
                {
                    var obj = GetEDDResponseUtils.GetWebApi<EddDeviceCheckValueObject>(null, new Uri(url));
                    // For example, max_devices 5 and registered_devices 5 give 0.
                    var rest = obj.max_devices - obj.registered_devices;
                    return rest;
                }
                catch (Exception ex)
                {
                    _logger.WarnException("GetSlotAvailableNumber failed.", ex);
                }
            }

            _logger.Warn("GetSlotAvailableNumber() method return : Can not reach EDD server");
            // Reached when offline or after a logged request failure.
            throw new WebException();
        }

        /// <summary>
        /// Method used to check if an existing user with a valid serial is using purchased products
        /// </summary>
        /// <returns>The license data with the license mode, or no license mode if not licensed or expired</returns>
        public LicenseData CheckLicense()
        {
            _logger.Warn("Checking license validity");
            string[] licenceLineSplit = ReadLicenceData();

            // If the file contains what appears to be valid data
            if ((licenceLineSplit != null) && (licenceLineSplit.Length == 4))
            {
                // Check if device has been properly registered by the same Windows user and same machine
                if (licenceLineSplit[2] != _windowsUniqueUserID || licenceLineSplit[3] != _nameConnectedUserOnWindowsInstance)
                {
                    // A record copied from another machine, or written by another user, is treated
                    // as no license without a server call. LicenseData is updated as well.
                    return LicenseData = new LicenseData(LicenseMode.None, null, 0, 0);
                }

                // Being offline is the only case where CheckLicense throws. A failing request is
                // logged and falls through to a None result.
                if (InternetHelper.IsInternetAvailable())
                {
                    // Append the serial code to the edd url
                    var url = String.Format(EddCheckIfActivateValidUrlBase, licenceLineSplit[0], licenceLineSplit[1]);

                    try
                    {
                        // Check by webservice that license is still valid
                        var eddObj = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));
                        // A null License from a malformed response throws here and is caught
                        // below, giving a None result.
                        if (eddObj.License.Equals("item_name_mismatch"))
                        {
                            _logger.Warn("Licence status check return item_name_mismatch");
                        }
                        else if (eddObj.License.Equals("invalid"))
                        {
                            _logger.Warn("Invalid license was found");
                        }
                        else if (eddObj.License.Equals("valid"))
                        {
                            // Expiry is compared with network time, or with the local clock if
                            // that lookup throws.
                            DateTime uTC = GetNetworkTime();


                            // Expires is nullable, so a missing expiry makes this comparison false
                            // and the license is kept. For example, Expires one day before the
                            // network time gives a None result.
                            if (eddObj.Expires < uTC)
                            {
                                LicenseData = new LicenseData(LicenseMode.None, null, 0, 0);
                                return LicenseData;
                            }

                            var licenseMode = LicenseMode.None;
                            // The stored product name, not the server's reply, decides the mode.
                            switch (licenceLineSplit[0])
                            {

                                case ProductDeviceRecoveryProfessional:
                                    {
                                        _logger.Warn("Valid license found : professional ");
                                        licenseMode = LicenseMode.Professional;
                                        break;
                                    }

                                case ProductDeviceRecoverySingle:
                                    {
                                        _logger.Warn("Valid license found : single ");
                                        licenseMode = LicenseMode.Single;
                                        break;
                                    }

                                case ProductDeviceRecoveryMulti:
                                    {
                                        _logger.Warn("Valid license found : multi ");
                                        licenseMode = LicenseMode.Multi;
                                        break;
                                    }

                                case ProductDeviceRecoveryProfessionalLifetime:
                                    {
                                        _logger.Warn("Valid license found : professional (lifetime)");
                                        licenseMode = LicenseMode.Professional;
                                        break;
                                    }

                                case ProductDeviceRecoverySingleLifetime:
                                    {
                                        _logger.Warn("Valid license found : single (lifetime)");
                                        licenseMode = LicenseMode.Single;
                                        break;
                                    }
                                case ProductDeviceRecoveryMultiLifetime:
                                    {
                                        _logger.Warn("Valid license found : multi (lifetime) ");
                                        licenseMode = LicenseMode.Multi;
                                        break;
                                    }

                                // An unknown stored name still produces license data below, with
                                // mode None but with the server's expiry and counts.
                                default:
                                    _logger.Error("Not a valid license found.");
                                    break;
                            }

                            // The mode comes from the switch, while expiry, activations left and
                            // the license limit come from the server reply.
                            LicenseData = new LicenseData(licenseMode, eddObj.Expires, eddObj.Activations_left, eddObj.License_limit);
                            return LicenseData;
                        }
                        else
                        {
                            _logger.Warn("Error: " + eddObj.Error);
                        }
                    }
                    catch (Exception wex)
                    {
                        _logger.Error(wex.Message);
                    }
                }
                else
                {
                    _logger.Warn("CheckLicense() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }

            // Reached with no usable record, a status other than "valid", or a caught request
            // failure.
            LicenseData = new LicenseData(LicenseMode.None, null, 0, 0);
            return LicenseData;
        }

        /// <summary>
        /// Reads the encrypted "data" value, decrypts it and splits it on '*'. Any exception, such
        /// as a failed decryption, yields null, and the field count is left for callers to check.
        /// </summary>
        private string[] ReadLicenceData()
        {
            try
            {
                var dataFromregistry = RegistryUtils.GetKeyValueHKCU(_licenseLocationInRegistry, "data");
                if (dataFromregistry != null)
                {
                    var data = dataFromregistry.ToString();
                    var value = CryptorEngine.DecryptToString(data, true);
                    var licenceLineSplit = value.Split(ProductNameAndActivationCodeSeparator); // 0 : product name,  1 : activation code
                    return licenceLineSplit;
                }
            }
            catch
            { // ignored
            }

            return null;
        }

        private void WriteActivationCodeToRegistry(string activationCode, string productName)
        {
            // Field order must match what the readers expect. For example, product name P, code C,
            // machine ID M and user U are stored as "P*C*M*U" before encryption.
            var value = productName + ProductNameAndActivationCodeSeparator + activationCode + ProductNameAndActivationCodeSeparator + _windowsUniqueUserID + ProductNameAndActivationCodeSeparator + _nameConnectedUserOnWindowsInstance;
            // Uses the same true flag that ReadLicenceData passes when decrypting.
            var encryptedValue = CryptorEngine.Encrypt(value, true);
            RegistryUtils.CreateOrUpdateHKCU(_licenseLocationInRegistry, "data", encryptedValue);
        }

        /// <summary>
        /// Method used to activate the current serial
        /// </summary>
        /// <param name="activationCode">user serial number</param>
        /// <returns>return the license type</returns>
        public LicenseData ActivateSoftware(string activationCode)
        {
            try
            {
                // The OS value fills {3} in every activation URL below.
                var info = SysUtil.GetOSVersionAndCaption();
                var eddUrl = $"{EddActivateCodeUrlBase}";

                // The first attempt uses the yearly professional name. The order is professional,
                // multi, then single for yearly names, then the same order for lifetime names,
                // stopping at the first "valid" answer.
                var url = String.Format(eddUrl, ProductDeviceRecoveryProfessional, activationCode, AssemblyInfo.Version, info.Value);

                if (InternetHelper.IsInternetAvailable())
                {
                    // Each service has a timeout when trying to reach EDD server
                    var eddObj = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));
                    // An item_name_mismatch or invalid answer moves on to the next product name.
                    if (eddObj.License.Equals("item_name_mismatch") || eddObj.License.Equals("invalid"))
                    {
                        url = String.Format(eddUrl, ProductDeviceRecoveryMulti, activationCode, AssemblyInfo.Version, info.Value);
                        var eddObjMulti = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));

                        if (eddObjMulti.License.Equals("item_name_mismatch") || eddObjMulti.License.Equals("invalid"))
                        {
                            url = String.Format(eddUrl, ProductDeviceRecoverySingle, activationCode, AssemblyInfo.Version, info.Value);
                            var eddObjSIngle = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));

                            if (eddObjSIngle.License.Equals("item_name_mismatch") || eddObjSIngle.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid single license");
                            }
                            else if (eddObjSIngle.License.Equals("valid"))
                            {
                                _logger.Debug("Valid single license");
                                // Only a "valid" answer writes the registry record. The name
                                // written is the one that succeeded, which CheckLicense later maps
                                // back to a mode.
                                WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoverySingle);
                                return new LicenseData(LicenseMode.Single, eddObjSIngle.Expires, eddObjSIngle.Activations_left, eddObjSIngle.License_limit);
                            }
                            else
                            {
                                _logger.Error("Activation Error: " + eddObjSIngle.Error);
                            }
                        }
                        else if (eddObjMulti.License.Equals("valid"))
                        {
                            _logger.Warn("Valid multi license");
                            WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryMulti);
                            return new LicenseData(LicenseMode.Multi, eddObjMulti.Expires, eddObjMulti.Activations_left, eddObjMulti.License_limit);
                        }
                        else
                        {
                            if (eddObjMulti.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid multi license");
                            }
                            else
                            {
                                _logger.Error("Error: " + eddObjMulti.Error);
                            }
                        }
                    }
                    else if (eddObj.License.Equals("valid"))
                    {
                        _logger.Debug("Valid professional license");
                        WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryProfessional);
                        return new LicenseData(LicenseMode.Professional, eddObj.Expires, eddObj.Activations_left, eddObj.License_limit);
                    }

                    // Reached when no yearly name gave "valid", including when the professional or
                    // multi answer was an error status rather than mismatch or invalid.
                    url = String.Format(eddUrl, ProductDeviceRecoveryProfessionalLifetime, activationCode, AssemblyInfo.Version, info.Value);
                    var eddObjPL = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));

                    if (eddObjPL.License.Equals("item_name_mismatch") || eddObjPL.License.Equals("invalid"))
                    {
                        url = String.Format(eddUrl, ProductDeviceRecoveryMultiLifetime, activationCode, AssemblyInfo.Version, info.Value);
                        var eddObjMultiL = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));

                        if (eddObjMultiL.License.Equals("item_name_mismatch") || eddObjMultiL.License.Equals("invalid"))
                        {
                            url = String.Format(eddUrl, ProductDeviceRecoverySingleLifetime, activationCode, AssemblyInfo.Version, info.Value);
                            var eddObjSIngleL = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));

                            if (eddObjSIngleL.License.Equals("item_name_mismatch") || eddObjSIngleL.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid single lifetime license");
                            }
                            else if (eddObjSIngleL.License.Equals("valid"))
                            {
                                _logger.Debug("Valid single lifetime license");
                                WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoverySingleLifetime);
                                return new LicenseData(LicenseMode.Single, eddObjSIngleL.Expires, eddObjSIngleL.Activations_left, eddObjSIngleL.License_limit);
                            }
                            else
                            {
                                _logger.Error("Activation Error: " + eddObjSIngleL.Error);
                            }
                        }
                        else if (eddObjMultiL.License.Equals("valid"))
                        {
                            _logger.Debug("Valid multi lifetime license");
                            WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryMultiLifetime);
                            return new LicenseData(LicenseMode.Multi, eddObjMultiL.Expires, eddObjMultiL.Activations_left, eddObjMultiL.License_limit);
                        }
                        else
                        {
                            if (eddObjMultiL.License.Equals("invalid"))
                            {
                                _logger.Warn("Invalid multi lifetime license");
                            }
                            else
                            {
                                _logger.Warn("Error: " + eddObjMultiL.Error);
                            }
                        }
                    }
                    else if (eddObjPL.License.Equals("valid"))
                    {
                        _logger.Debug("Valid professional lifetime license");
                        WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryProfessionalLifetime);
                        return new LicenseData(LicenseMode.Professional, eddObjPL.Expires, eddObjPL.Activations_left, eddObjPL.License_limit);
                    }
                }
                else
                {
                    _logger.Warn("ActivateForDeviceRecoveryProducts() method return : Can not reach EDD server");
                    // This throw is inside the try, so the catch below logs it and throws a fresh
                    // WebException.
                    throw new WebException();
                }
            }
            catch (Exception ex)
            {
                _logger.WarnException("ActivateForDeviceRecoveryProducts failed.", ex);
                // Every exception during the attempts ends here as a new WebException, including a
                // null License from a malformed reply. The original exception appears only in the
                // log.
                throw new WebException();
            }

            _logger.Warn("Error when trying to activate software, serial number can not active all our products ");
            // Reached when the attempts end with neither a "valid" answer nor an exception. An
            // error status on the lifetime professional or multi answer ends the attempts early.
            throw new LicenseException("Not valid license key.");
        }

        /// <summary>
        /// Method used to know if the license is expired
        /// </summary>
        /// <returns>return if the license is expired (true) or not (false)</returns>
        public bool IsLicenseExpired()
        {
            _logger.Warn("Checking if license is expired");
            string[] licenceLineSplit = ReadLicenceData();
            // A missing or malformed record gives false.
            if ((licenceLineSplit != null) && (licenceLineSplit.Length == 4))
            {
                // Unlike CheckLicense, being offline returns false instead of throwing; only a
                // failed request throws.
                if (InternetHelper.IsInternetAvailable())
                {
                    // append the serial number to the constant edd string url
                    var url = String.Format(EddCheckIfActivateValidUrlBase, licenceLineSplit[0], licenceLineSplit[1]);
                    EddActivationRecoveryValueObject eddResponse;

                    try
                    {
                        eddResponse = GetEDDResponseUtils.GetWebApi<EddActivationRecoveryValueObject>(null, new Uri(url));
                    }
                    catch (Exception)
                    {
                        _logger.Warn("IsLicenseExpired() method return : Can not reach EDD server");
                        throw new WebException();
                    }

                    // A null License from a malformed reply matches no case and goes to default,
                    // giving false.
                    switch (eddResponse.License)
                    {
                        case "item_name_mismatch":
                            _logger.Warn("Licence status check return item_name_mismatch, can not determine if license has expired");
                            break;

                        case "invalid":
                            _logger.Warn("Invalid license was found, can not determine if license has expired");
                            break;

                        case "valid":
                            DateTime uTC = GetNetworkTime();

                            // For example, Expires a day earlier than network time gives true. A
                            // null Expires gives false because the lifted comparison with null is
                            // false.
                            return eddResponse.Expires < uTC;

                        default:
                            _logger.Warn("Error: " + eddResponse.Error);
                            break;
                    }
                }
            }

            // No info so cannot say if is expired or not.. so return false (not valid).
            return false;
        }

        #region Private methods

        /// <summary>
        /// Returns the time from NetworkTimeServerUtil, or DateTime.Now when that call throws.
        /// CheckLicense and IsLicenseExpired compare expiry against it.
        /// </summary>
        private static DateTime GetNetworkTime()
        {
            try
            {
                DateTime dateTime = NetworkTimeServerUtil.GetNetworkTime();
                return dateTime;
            }
            catch
            {
                return DateTime.Now;
            }
        }
        #endregion

        /// <summary>
        /// An already registered device gives true at once, and a null or zero slot count gives
        /// false. Otherwise the device is registered through RegisterDeviceWithCurrentLicence, and
        /// a WebException from either server call propagates.
        /// </summary>
        public bool RegisterDevice(string serialnumber)
        {
            int? theoreticalSlots;
            // Also yields the slot count; a missing record returns false with a null count, which
            // is handled next.
            if (!IsDeviceRegistered(serialnumber, out theoreticalSlots))
            {
                if (!theoreticalSlots.HasValue)
                {
                    _logger.Warn("Checking the number of devices remaining with this licence failed.");
                    return false;
                }
                // For example, max_devices 2 with 2 registered gives 0, so no register request is
                // sent.
                if (theoreticalSlots == 0)
                {
                    _logger.Warn("Failed to register device, all slots used.");
                    return false;
                }
                if (theoreticalSlots == 1)
                {
                    // Either outcome of this mode check leads to the same registration call.
                    // CheckLicense here also refreshes LicenseData and throws WebException when
                    // offline.
                    if (CheckLicense().Mode == LicenseMode.Single)
                    {
                        // reconfiguration of the device registration on the EDD server
                        EddDeviceRegisterValueObject obj;
                        if (!RegisterDeviceWithCurrentLicence(serialnumber, out obj))
                        {
                            _logger.Warn($"Registering device with serial number : {serialnumber} for the current licence failed.");
                            return false;
                        }
                    }
                    else
                    {
                        // single slot license, existing license is with a serial number from another device
                        EddDeviceRegisterValueObject obj;
                        if (!RegisterDeviceWithCurrentLicence(serialnumber, out obj))
                        {
                            _logger.Warn($"Registering device with serial number : {serialnumber} for the current licence failed.");
                            return false;
                        }
                    }
                }
                else
                {
                    // Any other count, such as two or more free slots, registers directly.
                    EddDeviceRegisterValueObject obj;
                    if (!RegisterDeviceWithCurrentLicence(serialnumber, out obj))
                    {
                        _logger.Warn($"Registering device with serial number : {serialnumber} for the current licence failed.");
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
