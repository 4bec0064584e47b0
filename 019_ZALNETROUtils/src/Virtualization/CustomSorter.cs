using System.ComponentModel;

namespace ZALNETRO.Utils.Virtualization
{
    /// <summary>
    /// A sort request from a grid column: direction and the bound member path.
    /// </summary>
    public class CustomSorter
    {
        public CustomSorter(ListSortDirection sortDirection, string sortMemberPath)
        {
            SortDirection = sortDirection;
            SortMemberPath = sortMemberPath;
        }

        public ListSortDirection SortDirection { get; }

        public string SortMemberPath { get; }
    }
}
