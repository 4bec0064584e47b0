namespace ZALNETRO.Utils
{
    /// <summary>
    /// Bound to one shared instance, so timing state is shared by all users.
    /// </summary>
    public interface IMeasureTimePerformance
    {
        void Init();
        void Start();
        void Stop();
        string GetElapsedTime();
    }
}
