using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Apple.Common.EventArgs;

namespace ZALNETRO.Apple.Icloud
{
    /// <summary>
    /// Apple's iCloud service (not rebuilt; the iCloud tab is not in the recovery tool's tab list).
    /// </summary>
    public interface IIcloudClient
    {
        LoginPasswordDetails LoginDetails { get; set; }
        event EventHandler<DownloadICloudProgressUpdatedEventArgs> DownloadIcloudBackupProgressUpdated;
        Task<RegisterResult> TryRegisterAccount(string appleId, CancellationToken token);
        Task<LoginResponse> TryLogin(string appleId, string password, CancellationToken token);
        Task<LoginResponse> TryChallenge2FA(string appleId, CancellationToken token);
        Task<LoginResponse> TrySubmit2FA(string appleId, string code, CancellationToken token);
        Task<Tuple<ResponseStatus, List<BackupInfo>>> GetBackupInfoListAsync(string appleId, CancellationToken token);
        Task<Tuple<ResponseStatus, List<DownloadedFile>>> DownloadBackupAsync(string appleId, string udid, string snapshotId, string[] types, CancellationToken token, DirectoryInfo destination);
    }

    public interface IIcloudUserSessionUtils
    {
        IEnumerable<IcloudUserSession> GetIcloudUserSessions();
        /// <summary>
        /// Calling it again for an Apple ID that is already in the sessions updates that entry.
        /// </summary>
        void AddOrUpdateUserToSession(string appleId);
        void RemoveUserFromSession(string appleId);
    }

    public class LoginPasswordDetails
    {
        public string AppleId { get; set; }
        public string Password { get; set; }
    }

    public class IcloudUserSession
    {
        public string AppleID { get; set; }
        public bool IsLoginSuccessful { get; set; }
    }

    public class RegisterResult
    {
        public bool success { get; set; }
        public string message { get; set; }
        public string error { get; set; }
    }

    public class LoginResponse
    {
        public ResponseStatus Errors { get; set; }
        public RegisterResult result { get; set; }
    }

    public class ResponseStatus
    {
        /// <summary>
        /// Nullable: null means no success value was set, which is not the same as false.
        /// </summary>
        public bool? Success { get; set; }
        public string Error { get; set; }
        public string Message { get; set; }
    }

    public class BackupInfo
    {
        public string DeviceName { get; set; }
        public string ProductName { get; set; }
        public ulong Size { get; set; }
        public DateTime LastBackupDate { get; set; }
        public string Udid { get; set; }
        public string SnapshotId { get; set; }
        public string IcloudVersion { get; set; }
    }

    public class DownloadedFile
    {
        public string Filename { get; set; }
    }
}
