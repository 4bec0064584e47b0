namespace ZALNETRO.DeviceRecovery.Messages
{
    /// <summary>
    /// Internal: sent and received only within this assembly.
    /// </summary>
    class CancelOperationMessage
    {
        public enum OperationType { Restore, DeviceRecoveryWindowClosed }

        public OperationType Type { get; }

        public CancelOperationMessage(OperationType type) { Type = type; }
    }
}
