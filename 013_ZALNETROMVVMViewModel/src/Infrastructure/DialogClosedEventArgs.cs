using System;

namespace ZALNETRO.MVVM.Infrastructure
{
    /// <summary>
    /// The result a dialog closed with.
    /// </summary>
    public class DialogClosedEventArgs : EventArgs
    {
        public DialogClosedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
