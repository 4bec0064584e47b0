using Ninject.Extensions.Logging;

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// A tab of a shell: its position, and the calls the shell makes when the tab is entered and left.
    /// </summary>
    public abstract class TabViewModelBase : CommonViewModel
    {
        protected TabViewModelBase(ILogger logger) : base(logger)
        {
        }

        public virtual int Order { get; set; }

        /// <summary>The view model showing this tab (its shell), owner of the tab's dialogs.</summary>
        public CommonViewModel ParentTab { get; set; }

        public virtual void OnTabEntered()
        {
        }

        public virtual void OnTabExited()
        {
        }
    }
}
