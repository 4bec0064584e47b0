namespace ZALNETRO.MVVM.Messages
{
    /// <summary>
    /// Asks the application to shut down.
    /// </summary>
    public class ShutdownMessage
    {
    }
}
