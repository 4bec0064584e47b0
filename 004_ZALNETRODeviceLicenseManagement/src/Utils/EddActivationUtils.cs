/*
 * Talks to a remote licensing server to activate a license key, re-check a stored license and
 * register devices against it, keeping the activated key in an encrypted registry value. Init must
 * run first: it records the registry location, the current Windows user name and a machine id,
 * which WriteActivationCodeToRegistry stores with the product name and key as four '*'-separated
 * fields. ReadLicenceData decrypts and splits that record, and most check methods need exactly
 * four parts before building a query URL for GetWebApi, which downloads JSON and maps it onto
 * EddActivation, EddDeviceRegister or EddDeviceCheck. Most network paths throw WebException when
 * offline or when a request fails, while a missing or unreadable record gives a None license, null
 * or false instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Utils;
using Legacy.IW.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceLicenseManagement.Utils
{
    #region Request Classes

    /// <summary>
    /// Response of the activate_license and check_license requests; Json.NET matches property names
    /// to JSON fields without regard to case, so Max_sites is filled from max_sites.
    /// </summary>
    public class EddActivation
    {
        public string Success { get; set; }
        public string Error { get; set; }
        public string Max_sites { get; set; }
        /// <summary>
        /// The server value is read through BoolToIntConverter into this int, which is then passed
        /// on as the license limit of the LicenseData built by CheckLicense and
        /// ActivateForDeviceRecoveryProducts.
        /// </summary>
        [JsonConverter(typeof(BoolToIntConverter))]
        public int License_limit { get; set; }
        public string Site_count { get; set; }
        /// <summary>
        /// Compared against network time to decide expiry; if the field is absent it stays
        /// DateTime.MinValue, which compares earlier than any network time and so reads as expired.
        /// </summary>
        public DateTime Expires { get; set; }
        public int Activations_left { get; set; }
        /// <summary>
        /// Status text every caller branches on: "valid", "invalid", "item_name_mismatch", or any
        /// other value, which callers treat as an error and answer by logging Error.
        /// </summary>
        public string License { get; set; }
        public string Item_name { get; set; }
        public string Payment_id { get; set; }
        public string Customer_name { get; set; }
        public string Customer_email { get; set; }
    }

    /// <summary>
    /// Response of the device_register request; RegisterDeviceWithCurrentLicence only tests
    /// registration, which must equal "valid" for success.
    /// </summary>
    public class EddDeviceRegister
    {
        public string duid { get; set; }
        public string serial { get; set; }
        public string registration { get; set; }
        public int max_devices { get; set; }
        public int registered_devices { get; set; }
        public string licence { get; set; }
        public string item_name { get; set; }
        public DateTime expires { get; set; }
        public string payment_id { get; set; }
        public string customer_name { get; set; }
        public string customer_email { get; set; }
        public int license_limit { get; set; }
        public int site_count { get; set; }
        public int activations_left { get; set; }

    }

    /// <summary>
    /// Response of the device_check request, used both to learn whether a device is registered and
    /// to compute free slots as max_devices minus registered_devices.
    /// </summary>
    public class EddDeviceCheck
    {
        public string duid { get; set; }
        public int max_devices { get; set; }
        /// <summary>
        /// 1 means the queried device is already registered; any other value, including a missing
        /// field left at 0, is read as not registered.
        /// </summary>
        public int registered { get; set; }
        public int registered_devices { get; set; }
    }

    #endregion

    /// <summary>
    /// Implements IActivation on top of the server's query-string API; it keeps no connection, only
    /// the registry location, user and machine identity set by Init and the last LicenseData
    /// produced by CheckLicense.
    /// </summary>
    public class EddActivationUtils : IActivation
    {
        #region Fields etc..

        private readonly ILogger _logger;
        /// <summary>
        /// Registry key path given to Init; reading and writing both use the value named "data"
        /// under it.
        /// </summary>
        private string _licenseLocationInRegistry;
        /// <summary>
        /// User name captured by Init; written into the license record and compared against it in
        /// CheckLicense, so a different Windows user sees no license.
        /// </summary>
        private string _nameConnectedUserOnWindowsInstance;
        /// <summary>
        /// Machine id from SoftwareUniqueIDUtils captured by Init; stored and compared like the
        /// user name, so a record from another machine is rejected.
        /// </summary>
        private string _windowsUniqueUserID;
        /// <summary>
        /// Joins the four record fields; a product name, key, id or user name that itself contains
        /// '*' would split into more than four parts and the record would be treated as absent.
        /// </summary>
        private const char ProductNameAndActivationCodeSeparator = '*';
        
        /// <summary>
        /// Activation template: {0} product name, {1} activation code, {2} assembly version, {3}
        /// the OS description from SysUtil. Each use sends an activation request to the server for
        /// that product.
        /// </summary>
        private const string EddActivateCodeUrlBase =
                "https://www.licensing-server.example/?edd_action=activate_license&item_name={0}&license={1}&url=https://www.licensing-server.example&build={2}&os=Win&version={3}";

        // {0}= ProductDeviceRecoverySingle|ProductDeviceRecoveryMulti|ProductDeviceRecoveryProfessional, {1} = activation code
        private const string EddCheckIfActivateValidUrlBase =
            "https://www.licensing-server.example/?edd_action=check_license&item_name={0}&license={1}&url=http://www.licensing-server.example";

        // {0}= duid {1}=item_name, {2}= licence
        private const string CheckDeviceRegisterStateUrlBase =
            "https://www.licensing-server.example/?edd_action=device_register&duid={0}&item_name={1}&license={2}&url=http://www.licensing-server.example";

        // {0}= duid {1}=item_name, {2}= licence
        private const string CheckIsDeviceRegisteredStateUrlBase =
            "https://www.licensing-server.example/?edd_action=device_check&duid={0}&item_name={1}&license={2}&url=http://www.licensing-server.example";

        // product names
        private const string ProductDeviceRecoverySingle = "Enigma Recovery - Single (1 year)";
        /// <summary>
        /// These exact strings are sent as item_name and also stored as the first record field, so
        /// the switch in CheckLicense must match them character for character.
        /// </summary>
        private const string ProductDeviceRecoveryMulti = "Enigma Recovery - Multi (1 year)";
        private const string ProductDeviceRecoveryProfessional = "Enigma Recovery - Professional (1 year)";

        /// <summary>
        /// Lifetime counterparts, tried after the yearly names during activation and mapped by
        /// CheckLicense to the same modes with the lifetime flag set.
        /// </summary>
        private const string ProductDeviceRecoverySingleLifetime = "Enigma Recovery - Single (lifetime)";
        private const string ProductDeviceRecoveryMultiLifetime = "Enigma Recovery - Multi (lifetime)";
        private const string ProductDeviceRecoveryProfessionalLifetime = "Enigma Recovery - Professional (lifetime)";

        #endregion

        #region Constructors

        /// <summary>
        /// Only the logger is set here; Init must still be called before any registry or license
        /// method.
        /// </summary>
        public EddActivationUtils(ILogger logger)
        {
            this._logger = logger;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by CheckLicense on most of its return paths; activation and device methods return
        /// their results without storing them here.
        /// </summary>
        public LicenseData LicenseData { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Downloads the URL with a GET and deserializes the body into T. When data is given, its
        /// pairs are joined as key=value&amp;key=value and appended after a '?'; every caller
        /// passes null, so only '?' is added to the already complete URL.
        /// </summary>
        private static T GetWebApi<T>(Dictionary<string, string> data, Uri webApiUrl)
        {
            var webClient = new WebClient();
            webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
            // The no-store cache policy and the no-cache header both ask for a fresh response, so
            // a changed license status is not served from a local cache.
            webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            webClient.Headers.Add("Cache-Control", "no-cache");

            // A process-wide static setting, so it also changes the protocols allowed for every
            // other connection the process opens afterwards.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            
            string query = "";
            if(data != null)
            {
                foreach (KeyValuePair<string, string> pair in data)
                {
                    if (query.Length != 0)
                    {
                        query += "&";
                    }
                    query += pair.Key + "=" + pair.Value;
                }
            }
            // Every deserialization error is marked handled, so a bad field is skipped and left at
            // its default rather than failing the call; exceptions from DownloadString itself
            // still propagate to the caller.
            var x = JsonConvert.DeserializeObject<T>(webClient.DownloadString(webApiUrl + "?" + query)
                                              , new JsonSerializerSettings()
                                              {
                                                  Error = delegate (object sender, ErrorEventArgs args)
                                                          {
                                                              args.ErrorContext.Handled = true;
                                                          }
                                              });
            return x;
        }

        /// <summary>
        /// Asks the server to register the serial under the stored product name and key. Returns
        /// false without a request when there is no four-part record and true only when
        /// registration is "valid"; offline, or when the request throws, it logs and throws
        /// WebException.
        /// </summary>
        private bool RegisterDeviceWithCurrentLicence(string deviceSN, out EddDeviceRegister deviceRegister)
        {
            // Assigned first because an out parameter must be set before the early return below.
            deviceRegister = new EddDeviceRegister();
            _logger.Warn("Check if device is allowed to be restored depending on license type");
            string[] data = this.ReadLicenceData();
            if (data == null || data.Length != 4)
                return false;

            if (InternetHelper.IsInternetAvailable())
            {
                string url = string.Format(CheckDeviceRegisterStateUrlBase, deviceSN, data[0], data[1]);
                try
                {
                    // The out value is replaced by the server response, so callers can inspect the
                    // registration details even when the result is false.
                    deviceRegister = GetWebApi<EddDeviceRegister>(null, new Uri(url));
                    return deviceRegister.registration == "valid";
                }
                catch (Exception exc)
                {
                    _logger.WarnException("RegisterDeviceWithCurrentLicence failed.", exc);
                }
            }
            throw new WebException();
        }

        /// <summary>
        /// Queries device_check for the serial and reports free slots as max_devices minus
        /// registered_devices, e.g. 3 allowed and 2 used gives 1. With no usable record it returns
        /// false and leaves the slots null without contacting the server; offline or on failure it
        /// throws WebException.
        /// </summary>
        private bool IsDeviceRegistered(string deviceSN, out int? slotAvailableNumber)
        {
            slotAvailableNumber = null;
            _logger.Warn("Check if device is allowed to be restored depending on license type");
            string[] data = this.ReadLicenceData();
            if (data == null || data.Length != 4)
                return false;

            string url = string.Format(CheckIsDeviceRegisteredStateUrlBase, deviceSN, data[0], data[1]);
            if (InternetHelper.IsInternetAvailable())
            {
                try
                {
                    EddDeviceCheck deviceCheck = GetWebApi<EddDeviceCheck>(null, new Uri(url));
                    // Zero means every slot is taken; RegisterDevice refuses only on exactly zero.
                    slotAvailableNumber = (deviceCheck.max_devices - deviceCheck.registered_devices);
                    return deviceCheck.registered == 1;
                }
                catch (Exception exc)
                {
                    _logger.WarnException("IsDeviceRegistered failed.", exc);
                }
            }
            else
            {
                _logger.Warn("IsDeviceRegistered() method return : Can not reach EDD server");
            }
            throw new WebException();
        }

        /// <summary>
        /// Public wrapper that discards the slot count; it throws WebException under the same
        /// conditions as the private overload.
        /// </summary>
        public bool IsDeviceRegistered(string serialnumber)
        {
            int? s;
            return IsDeviceRegistered(serialnumber, out s);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before every other public method: the path is needed to read or write the
        /// record, and the user name and machine id are what activation stores and CheckLicense
        /// compares.
        /// </summary>
        public void Init(string licenseLocationInRegistry)
        {
            _licenseLocationInRegistry = licenseLocationInRegistry;
            _nameConnectedUserOnWindowsInstance = Environment.UserName;
            _windowsUniqueUserID = SoftwareUniqueIDUtils.GetMachineDistinctID();
        }

        /// <summary>
        /// Returns free device slots for the stored license, or null when there is no four-part
        /// record. The query is built with a null device id, which string.Format renders as empty,
        /// and only the license totals are used; offline or on a failed request it logs and throws
        /// WebException.
        /// </summary>
        public int? GetSlotAvailableNumber()
        {
            this._logger.Warn("Count how many device licenses are left");
            var data = this.ReadLicenceData();
            
            if (data != null && data.Length == 4)
            {
                if (InternetHelper.IsInternetAvailable())
                {
                    string url = string.Format(CheckIsDeviceRegisteredStateUrlBase, null, data[0], data[1]);
                    try
                    {
                        var deviceLicense = GetWebApi<EddDeviceCheck>(null, new Uri(url));
                        return (deviceLicense.max_devices - deviceLicense.registered_devices);
                    }
                    catch (Exception exc)
                    {
                        _logger.WarnException("GetSlotAvailableNumber failed.", exc);
                    }
                }
                this._logger.Warn("GetSlotAvailableNumber() method return : Can not reach EDD server");
                throw new WebException();
            }
            return null;
        }

        /// <summary>
        /// Checks that the machine id and the windows user stored when activated are still the current ones,
        /// then checks the license with the EDD server, including its expiry date.
        /// </summary>
        public LicenseData CheckLicense()
        {
            // Returns None when the record is missing or malformed, belongs to another machine or
            // user, is not valid on the server, or has expired against network time. It throws
            // WebException only when offline; request or parsing failures are logged and end in
            // None.
            this._logger.Warn("Checking license validity");

            string[] data = this.ReadLicenceData();
            
            if (data != null && data.Length == 4)
            {
                // A record copied from another machine or activated under another Windows user
                // fails here; this return leaves the LicenseData property unchanged.
                if (data[2] != _windowsUniqueUserID || data[3] != _nameConnectedUserOnWindowsInstance)
                        return new LicenseData(LicenseMode.None, false, null, 0, 0);
                
                if (InternetHelper.IsInternetAvailable())
                {
                    // Only the product name and key from the record go to the server; the machine
                    // id and user parts are checked locally above.
                    string url = string.Format(EddCheckIfActivateValidUrlBase, data[0], data[1]);

                    try
                    {
                        var eddActivation = GetWebApi<EddActivation>(null, new Uri(url));

                        // A null License, for example from a response lacking that field, throws
                        // here and is caught below, ending in the None result at the end.
                        if (eddActivation.License.Equals("item_name_mismatch"))
                        {
                            this._logger.Warn("Licence status check return item_name_mismatch");
                        }
                        else if (eddActivation.License.Equals("invalid"))
                        {
                            this._logger.Warn("Invalid license was found");
                        }
                        else if (eddActivation.License.Equals("valid"))
                        {
                            // Uses network time with a local-clock fallback; an expiry one day
                            // before that time compares below zero and yields None.
                            var _networkDate = GetNetworkTime();
                            if (eddActivation.Expires.CompareTo(_networkDate) < 0)
                                return this.LicenseData = new LicenseData(LicenseMode.None, false, null, 0, 0);

                            LicenseMode mode = LicenseMode.None;
                            bool islifetime = false;
                            // The stored product name decides the mode; yearly and lifetime names
                            // give the same mode and differ only in the lifetime flag.
                            switch (data[0])
                            {
                                // regular (once a year)
                                case ProductDeviceRecoveryProfessional:
                                    this._logger.Warn("Valid license found : professional ");
                                    mode = LicenseMode.Professional;
                                    islifetime = false;
                                    break;
                                case ProductDeviceRecoverySingle:
                                    this._logger.Warn("Valid license found : single ");
                                    mode = LicenseMode.Single;
                                    islifetime = false;
                                    break;
                                case ProductDeviceRecoveryMulti:
                                    this._logger.Warn("Valid license found : multi ");
                                    mode = LicenseMode.Multi;
                                    islifetime = false;
                                    break;

                                // lifetime
                                case ProductDeviceRecoveryProfessionalLifetime:
                                    this._logger.Warn("Valid license found : professional (lifetime)");
                                    mode = LicenseMode.Professional;
                                    islifetime = true;
                                break;
                                case ProductDeviceRecoverySingleLifetime:
                                    this._logger.Warn("Valid license found : single (lifetime)");
                                    mode = LicenseMode.Single;
                                    islifetime = true;
                                break;
                                case ProductDeviceRecoveryMultiLifetime:
                                    this._logger.Warn("Valid license found : multi (lifetime) ");
                                    mode = LicenseMode.Multi;
                                    islifetime = true;
                                break;
                                // An unknown stored name leaves mode None but still returns the
                                // server's expiry and counts below.
                                default:
                                    this._logger.Error("Not a valid license found.");
                                    break;
                            }

                            return this.LicenseData = new LicenseData(mode, islifetime, eddActivation.Expires, eddActivation.Activations_left, eddActivation.License_limit);

                        }
                        else
                        {
                            this._logger.Warn("Error: " + eddActivation.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged; execution falls through to the None result
                        // at the end, so callers see a failed check the same way as an invalid
                        // license.
                        this._logger.Error(ex.Message);
                    }
                }
                else
                {
                    this._logger.Warn("CheckLicense() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            // Reached for a missing or malformed record and for every non-valid server answer or
            // caught failure.
            return this.LicenseData = new LicenseData(LicenseMode.None, false, null, 0, 0);

        }

        /// <summary>
        /// Reads the encrypted "data" value, decrypts it and splits it on '*'. A missing value or
        /// any decrypt failure gives null, so callers cannot tell a missing license from a corrupt
        /// one; each caller then checks the part count itself.
        /// </summary>
        private string[] ReadLicenceData()
        {
            var value = RegistryUtils.GetKeyValueFromRegistry(_licenseLocationInRegistry, "data");
            if (value == null) return null;
            
            try
            {
                return CryptorEngine.DecryptToString(value.ToString(), true).Split(ProductNameAndActivationCodeSeparator);
            }
            catch { return null; }
        }

        /// <summary>
        /// Builds product*code*machineId*user, encrypts it and creates or overwrites the "data"
        /// value, so a new activation replaces the previous record. If Init has not run, the id and
        /// user fields are null and concatenate as empty.
        /// </summary>
        private void WriteActivationCodeToRegistry(string activationCode, string productName)
        {
            string valueToEncrypt = productName + ProductNameAndActivationCodeSeparator + activationCode + ProductNameAndActivationCodeSeparator + _windowsUniqueUserID + ProductNameAndActivationCodeSeparator + _nameConnectedUserOnWindowsInstance;
            var encryptedValue = CryptorEngine.Encrypt(valueToEncrypt, true);
            RegistryUtils.CreateOrUpdateKeyInRegistry(_licenseLocationInRegistry, "data", encryptedValue.ToString());
        }

        /// <summary>
        /// Does a check on Internet access and activation with the EDD server, trying each product in turn.
        /// When the activation is valid, an encrypted string is saved in the registry that holds:
        /// a) the product name and the activation code
        /// b) the machine's distinct id
        /// c) the current user name
        /// </summary>
        /// <exception cref="LicenseException">when activation of key is not valid for any of our products </exception>
        /// <exception cref="WebException">Internet not reachable or the activation request failed</exception>
        /// <returns>The new license data when the key is valid</returns>
        public LicenseData ActivateForDeviceRecoveryProducts(string activationCode)
        {
            // Everything runs inside this try, so the offline WebException below and any other
            // failure, such as a null License in a response, is logged and rethrown as a new
            // WebException; only the LicenseException after the try reports that no product
            // accepted the key.
            try
            {
                // Activation for PROFESSIONAL
                var currentOSInfo = SysUtil.GetOSVersionAndCaption();

                // Products are tried in a fixed order: yearly professional, multi, single, then
                // lifetime professional, multi, single. Each try is an activation request, and the
                // first "valid" answer writes the record and returns.
                string url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryProfessional,
                                           activationCode, AssemblyInfo.Version, currentOSInfo.Value);

                if (InternetHelper.IsInternetAvailable())
                {
                    EddActivation eddActivation = GetWebApi<EddActivation>(null, new Uri(url));
                    
                    // Only "item_name_mismatch" or "invalid" moves on to the next yearly product;
                    // any other non-valid answer skips the remaining yearly tries and goes
                    // straight to the lifetime checks.
                    if (eddActivation.License.Equals("item_name_mismatch") || eddActivation.License.Equals("invalid"))
                    {   // try Multi license activation
                        url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryMulti, activationCode,
                                            AssemblyInfo.Version, currentOSInfo.Value);

                        EddActivation eddMultiActivation = GetWebApi<EddActivation>(null, new Uri(url));
                        
                        if (eddMultiActivation.License.Equals("item_name_mismatch") || eddMultiActivation.License.Equals("invalid"))
                        {
                            // try single license activation
                            url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoverySingle, activationCode,
                                                AssemblyInfo.Version, currentOSInfo.Value);

                            EddActivation eddActivationSingle = GetWebApi<EddActivation>(null, new Uri(url));
                            
                            if (eddActivationSingle.License.Equals("item_name_mismatch") || eddActivationSingle.License.Equals("invalid"))
                            {
                                this._logger.Warn("Invalid single license");
                            }
                            else if (eddActivationSingle.License.Equals("valid"))
                            {
                                this._logger.Debug("Valid single license");
                                WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoverySingle);
                                // Yearly products return with the lifetime flag false; the result
                                // is not assigned to the LicenseData property.
                                return new LicenseData(LicenseMode.Single, false,
                                                       eddActivationSingle.Expires,
                                                       eddActivationSingle.Activations_left,
                                                       eddActivationSingle.License_limit);
                            }
                            else
                            {
                                this._logger.Error("Activation Error: " + eddActivationSingle.Error);
                            }

                        }
                        else if (eddMultiActivation.License.Equals("valid"))
                        {
                            this._logger.Warn("Valid multi license");
                            WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryMulti);
                            return new LicenseData(LicenseMode.Multi, false,
                                                   eddMultiActivation.Expires,
                                                   eddMultiActivation.Activations_left,
                                                   eddMultiActivation.License_limit);
                        }
                        else if (eddMultiActivation.License.Equals("invalid"))
                        {
                            this._logger.Warn("Invalid multi license");
                        }
                        else
                        {
                            this._logger.Error("Error: " + eddMultiActivation.Error);
                        }
                    }
                    else if (eddActivation.License.Equals("valid"))
                    {
                        this._logger.Debug("Valid professional license");
                        WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryProfessional);
                        return new LicenseData(LicenseMode.Professional, false,
                                               eddActivation.Expires,
                                               eddActivation.Activations_left,
                                               eddActivation.License_limit);
                    }

                    // Check if a lifetime key has been used.

                    url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryProfessionalLifetime,
                                           activationCode, AssemblyInfo.Version, currentOSInfo.Value);

                    // Reached whenever no yearly product returned, whatever the reason; the
                    // lifetime names then go through the same cascade.
                    var eddLifetimeActivation = GetWebApi<EddActivation>(null, new Uri(url));
                    if (eddLifetimeActivation.License.Equals("item_name_mismatch") || eddLifetimeActivation.License.Equals("invalid"))
                    {   
                        // try Multi license activation
                        url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoveryMultiLifetime, activationCode,
                                            AssemblyInfo.Version, currentOSInfo.Value);
                        var eddMultiLifeTimeActivation = GetWebApi<EddActivation>(null, new Uri(url));
                        
                        if (eddMultiLifeTimeActivation.License.Equals("item_name_mismatch") || eddMultiLifeTimeActivation.License.Equals("invalid"))
                        {
                            // try single license activation
                            url = string.Format(EddActivateCodeUrlBase, ProductDeviceRecoverySingleLifetime, activationCode,
                                                AssemblyInfo.Version, currentOSInfo.Value);

                            EddActivation eddSingleLifetimeActivation = GetWebApi<EddActivation>(null, new Uri(url));
                            
                            if (eddSingleLifetimeActivation.License.Equals("item_name_mismatch") || eddSingleLifetimeActivation.License.Equals("invalid"))
                            {
                                this._logger.Warn("Invalid single lifetime license");
                            }
                            else if (eddSingleLifetimeActivation.License.Equals("valid"))
                            {
                                this._logger.Debug("Valid single lifetime license");
                                WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoverySingleLifetime);
                                // Lifetime products return with the flag true; expiry and counts
                                // still come from the server response.
                                return new LicenseData(LicenseMode.Single, true,
                                                       eddSingleLifetimeActivation.Expires,
                                                       eddSingleLifetimeActivation.Activations_left,
                                                       eddSingleLifetimeActivation.License_limit);
                            }
                            else
                            {
                                this._logger.Error("Activation Error: " + eddSingleLifetimeActivation.Error);
                            }

                        }
                        else if (eddMultiLifeTimeActivation.License.Equals("valid"))
                        {
                            this._logger.Debug("Valid multi lifetime license");
                            WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryMultiLifetime);
                            return new LicenseData(LicenseMode.Multi, true,
                                                   eddMultiLifeTimeActivation.Expires,
                                                   eddMultiLifeTimeActivation.Activations_left,
                                                   eddMultiLifeTimeActivation.License_limit);
                        }
                        else if (eddMultiLifeTimeActivation.License.Equals("invalid"))
                        {
                            this._logger.Warn("Invalid multi lifetime license");
                        }
                        else
                        {
                            this._logger.Warn("Error: " + eddMultiLifeTimeActivation.Error);
                        }
                    }
                    else if (eddLifetimeActivation.License.Equals("valid"))
                    {
                        this._logger.Debug("Valid professional lifetime license");
                        WriteActivationCodeToRegistry(activationCode, ProductDeviceRecoveryProfessionalLifetime);
                        return new LicenseData(LicenseMode.Professional, true,
                                               eddLifetimeActivation.Expires,
                                               eddLifetimeActivation.Activations_left,
                                               eddLifetimeActivation.License_limit);
                    }
                }
                else
                {
                    this._logger.Warn("ActivateForDeviceRecoveryProducts() method return : Can not reach EDD server");
                    throw new WebException();
                }
            }
            catch (Exception exc)
            {
                _logger.WarnException("ActivateForDeviceRecoveryProducts failed.", exc);
                // The caught exception is logged but not attached, so callers see only a bare
                // WebException.
                throw new WebException();
            }

            // Reached only when all six tries answered without "valid" and without throwing.
            this._logger.Warn("Error when trying to activate software, serial number can not active all our products ");
            throw new LicenseException("Not valid license key.");

        }

        public bool IsLicenseExpired()
        {
            // Returns true only when the stored record has exactly two parts, the machine is
            // online and the server answers "valid" with an expiry earlier than network time.
            // Every other case returns false, except a failed request, which throws WebException.
            this._logger.Warn("Checking if license is expired");
            // Single ("Enigma Recovery - Single (1 year)}", activationcode}
            string[] data = this.ReadLicenceData();
         
            if (data != null && data.Length == 2 && InternetHelper.IsInternetAvailable())
            {
                // As in CheckLicense, only the first two record fields are sent: product name as
                // item_name and the key as license.
                string url = string.Format(EddCheckIfActivateValidUrlBase, data[0], data[1]);

                EddActivation eddActivation;
                try 
                {
                    eddActivation = GetWebApi<EddActivation>(null, new Uri(url));  
                } 
                catch (Exception)
                {
                    this._logger.Warn("IsLicenseExpired() method return : Can not reach EDD server");
                    throw new WebException();
                }

                // Mismatch and invalid break out of the switch to the false return below, so "not
                // expired" is also reported when the status cannot be determined.
                switch (eddActivation.License)
                {
                    case "item_name_mismatch" : this._logger.Warn("Licence status check return item_name_mismatch, can not determine if license has expired"); break;
                    case "invalid" : this._logger.Warn("Invalid license was found, can not determine if license has expired"); break;
                    case "valid" :
                                var _networkDate = GetNetworkTime();
                                // An expiry earlier than the network time gives CompareTo below
                                // zero and so true.
                                return (eddActivation.Expires.CompareTo(_networkDate) < 0);
                    default : this._logger.Warn("Error: " + eddActivation.Error); return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Falls back to the local clock on any failure, so an unreachable time server leaves
        /// expiry decisions to the machine's own time.
        /// </summary>
        private static DateTime GetNetworkTime()
        {
            try
            {
                return NetworkTimeServerUtil.GetNetworkTime();
            }
            catch { return DateTime.Now; }
        }

        /// <summary>
        /// Checks if you can activate the legacy device and does activation, activation is only valid for 
        /// while the current license is activation - can not be longer than the current license has value for 
        /// </summary>
        /// <returns>true if success</returns>
        /// <exception cref="WebException">no internet connection</exception> 
        public bool RegisterDevice(string serialnumber)
        {
            // Returns true at once when the device is already registered. Otherwise a null slot
            // count (no usable record) or zero free slots returns false, and any other count leads
            // to a device_register request; exceptions from these calls, including WebException,
            // reach the caller.
            int? slotAvailableNumber;
            if (!IsDeviceRegistered(serialnumber, out slotAvailableNumber))
            {
                if (!slotAvailableNumber.HasValue)
                {
                    _logger.Warn("Checking the number of devices remaining with this licence failed.");
                    return false;
                }
                
                if (slotAvailableNumber == 0)
                {
                    _logger.Warn("Failed to register device, all slots used.");
                    return false;
                }
                
                // With exactly one slot left, CheckLicense runs first, contacting the server and
                // refreshing the LicenseData property; both mode branches then make the same
                // registration call.
                if (slotAvailableNumber == 1)
                {
                    LicenseData data = CheckLicense();
                    if (data.Mode == LicenseMode.Single)
                    {
                        EddDeviceRegister res;
                        if (!RegisterDeviceWithCurrentLicence(serialnumber, out res))
                        {
                            _logger.Warn("Registering device with serial number : " + serialnumber +
                                         " for the current licence failed.");
                            return false;
                        }
                    }
                    else
                    {
                        EddDeviceRegister res;
                        if (!RegisterDeviceWithCurrentLicence(serialnumber, out res))
                        {
                            _logger.Warn("Registering device with serial number : " + serialnumber +
                                         " for the current licence failed.");
                            return false;
                        }   
                    }
                }
                else
                {
                    // Reached for two or more free slots, and also for a negative count.
                    EddDeviceRegister res;
                    if (!RegisterDeviceWithCurrentLicence(serialnumber, out res))
                    {
                        _logger.Warn("Registering device with serial number : " + serialnumber +
                                     " for the current licence failed.");
                        return false;
                    }
                }
            }
            // Also the result for a device that was already registered, with no registration
            // request sent.
            return true;
        }

        #endregion
    }
}
