namespace ZALNETRO.Utils.Virtualization
{
    /// <summary>
    /// An item of a VirtualizingCollection with its position.
    /// </summary>
    public class DataWrapper<T> where T : class
    {
        public DataWrapper(int index)
        {
            Index = index;
        }

        public int Index { get; }

        public T Data { get; set; }
    }
}
