namespace ZALNETRO.Infrastructure.Settings.EnigmaRecovery
{
    public class EnigmaRecoverySettings : Settings
    {
        /// <summary>
        /// False until something sets it.
        /// </summary>
        public bool IsIncrementalBackupActivated { get; set; }
    }
}
