/*
 * Declares a read-only trial flag and two display modes, thumbnails or list.
 */
using System.Windows;
using ZALNETRO.Utils.Virtualization;

namespace ED.Shared.ScanItems.Base
{
    public interface ICanBeTrial
    {
        bool IsTrial { get; }
    }

    public enum DisplayTypes
    {
        Thumbnails,
        List
    }
}
