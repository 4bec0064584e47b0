/*
 * A message that holds one UpdateType value from its nested enum, either Application or
 * Definitions, set once by the constructor.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class UpdateAppMessage
    {
        public enum UpdateType
        {
            Application,
            Definitions
        }

        #region Properties

        public UpdateType Type { get; private set; }

        #endregion

        public UpdateAppMessage(UpdateType type)
        {
            Type = type;
        }
    }
}
