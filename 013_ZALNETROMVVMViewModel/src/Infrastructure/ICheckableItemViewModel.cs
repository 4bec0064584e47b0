namespace ZALNETRO.MVVM.Infrastructure
{
    /// <summary>
    /// An item with a tri-state check box.
    /// </summary>
    public interface ICheckableItemViewModel
    {
        bool? IsChecked { get; set; }
    }

    /// <summary>
    /// A view model wrapping a model item.
    /// </summary>
    public interface IHaveItem
    {
        object Item { get; }
    }
}
