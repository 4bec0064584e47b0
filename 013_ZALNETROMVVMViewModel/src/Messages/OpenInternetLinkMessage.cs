namespace ZALNETRO.MVVM.Messages
{
    /// <summary>
    /// Asks the shell to open a URL in the browser.
    /// </summary>
    public class OpenInternetLinkMessage
    {
        public OpenInternetLinkMessage(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
