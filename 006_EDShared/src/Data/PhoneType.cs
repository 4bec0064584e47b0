using ED.Shared.Controls;
using ZALNETRO.MVVM.Base;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.Utils.Virtualization;
using ED.Shared.Languages.Interfaces;

namespace ED.Shared.Data
{
    /// <summary>
    /// Kind of phone number a filter can match.
    /// </summary>
    public enum PhoneType
    {
        Mobile,
        Landline
    }
}
