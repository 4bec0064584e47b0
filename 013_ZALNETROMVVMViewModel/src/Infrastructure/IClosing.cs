namespace ZALNETRO.MVVM.Infrastructure
{
    /// <summary>
    /// A view model asked before its window closes; false keeps the window open.
    /// </summary>
    public interface IClosing
    {
        bool OnClosing();
    }
}
