/*
 * Exposes the device licensing operations as Task-returning methods over a WCF ILicensing
 * contract. Every method hands one shared WcfClientChannel a pair of lambdas, which pick the
 * matching Begin and End operation from whatever channel they are given. The resulting task is
 * returned directly, without being awaited or changed. The logger is only passed on to the base
 * class.
 */
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;
using System.Threading.Tasks;

namespace ZALNETRO.WcfClient.Services
{
    /// <summary>
    /// 设备授权服务代理类。
    /// </summary>
    public class LicensingService : BaseService, ILicensingService
    {
        /// <summary>
        /// Created once per service instance and used by every method, so all operations go through
        /// the same channel wrapper.
        /// </summary>
        private readonly WcfClientChannel<ILicensing> _clientProxy;

        public LicensingService(ILogger logger) : base(logger)
        {
            _clientProxy = new WcfClientChannel<ILicensing>();
        }

        /// <summary>
        /// 授权是否过期。
        /// </summary>
        /// <returns></returns>
        public Task<bool> IsLicenseExpiredAsync()
        {
            return _clientProxy.InvokeAsync<bool>(
                channel => channel.BeginIsLicenseExpired,
                channel => channel.EndIsLicenseExpired);
        }

        /// <summary>
        /// 可用剩余授权数。
        /// </summary>
        /// <returns></returns>
        public Task<int?> GetSlotAvailableNumberAsync()
        {
            // The result type is nullable, so callers must handle a null count as well as a
            // number.
            return _clientProxy.InvokeAsync<int?>(
                channel => channel.BeginGetSlotAvailableNumber,
                channel => channel.EndGetSlotAvailableNumber);
        }

        /// <summary>
        /// 验证授权。
        /// </summary>
        /// <returns></returns>
        public Task<LicenseData> CheckLicenseAsync()
        {
            return _clientProxy.InvokeAsync<LicenseData>(
                channel => channel.BeginCheckLicense,
                channel => channel.EndCheckLicense);
        }

        /// <summary>
        /// 激活设备。
        /// </summary>
        /// <param name="activationCode"></param>
        /// <returns></returns>
        public Task<LicenseData> ActivateAsync(string activationCode)
        {
            // The overload with two type arguments is used when the operation takes one input. The
            // activation code is passed as the third argument rather than captured inside the
            // lambdas.
            return _clientProxy.InvokeAsync<string, LicenseData>(
                channel => channel.BeginActivate,
                channel => channel.EndActivate,
                activationCode);
        }

        /// <summary>
        /// 清除授权数据。
        /// </summary>
        /// <returns></returns>
        public Task ClearLicenseInfoAsync()
        {
            // The non-generic overload gives a Task with no result, so callers only learn whether
            // the call completed.
            return _clientProxy.InvokeAsync(
                channel => channel.BeginClearLicenseInfo,
                channel => channel.EndClearLicenseInfo);
        }

        /// <summary>
        /// 注册设备。
        /// </summary>
        /// <param name="serialNumber"></param>
        public Task<bool> RegisterDeviceAsync(string serialNumber)
        {
            return _clientProxy.InvokeAsync<string, bool>(
                channel => channel.BeginRegisterDevice,
                channel => channel.EndRegisterDevice,
                serialNumber);
        }

        /// <summary>
        /// 给定序列号的设备是否已经注册
        /// </summary>
        /// <param name="serialnumber">序列号</param>
        /// <returns>已注册(true) | 未注册(false)</returns>
        public Task<bool> IsDeviceRegisteredAsync(string serialnumber)
        {
            // Uses the same single-argument pattern as registration. Nothing here checks the
            // serial number, so null or empty values reach the service unchanged.
            return _clientProxy.InvokeAsync<string, bool>(
                channel => channel.BeginIsDeviceRegistered,
                channel => channel.EndIsDeviceRegistered,
                serialnumber);
        }
    }
}
