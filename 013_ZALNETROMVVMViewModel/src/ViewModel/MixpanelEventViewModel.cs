using ZALNETRO.Enums;

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// A GUI event to publish to analytics, passed as a command parameter.
    /// </summary>
    public class MixpanelEventViewModel
    {
        public ApplicationNames ApplicationName { get; set; }
        public string PageName { get; set; }
        public string ControlName { get; set; }
        public string Action { get; set; }
    }
}
