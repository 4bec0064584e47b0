using System.Collections.Generic;

namespace ZALNETRO.Utils.Virtualization
{
    /// <summary>
    /// Source of the items a VirtualizingCollection pages in.
    /// </summary>
    public interface IItemsProvider<T>
    {
        int FetchCount();

        IList<T> FetchRange(int startIndex, int count, out int overallCount);
    }
}
