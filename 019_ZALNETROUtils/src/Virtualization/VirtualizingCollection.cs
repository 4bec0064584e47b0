using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZALNETRO.Utils.Virtualization
{
    /// <summary>
    /// A read-only list over an IItemsProvider that fetches items a page at a time, when an index of
    /// that page is first read, and drops pages not read for pageTimeout milliseconds.
    /// </summary>
    public class VirtualizingCollection<T> : IList<DataWrapper<T>>, IList where T : class
    {
        private readonly Dictionary<int, IList<DataWrapper<T>>> _pages = new Dictionary<int, IList<DataWrapper<T>>>();
        private readonly Dictionary<int, DateTime> _pageTouchTimes = new Dictionary<int, DateTime>();
        /// <summary>
        /// -1 means not fetched yet; Count asks the provider once, and every page fetch refreshes
        /// it.
        /// </summary>
        private int _count = -1;

        public VirtualizingCollection(IItemsProvider<T> itemsProvider, int pageSize, int pageTimeout)
        {
            ItemsProvider = itemsProvider;
            PageSize = pageSize;
            PageTimeout = pageTimeout;
        }

        public IItemsProvider<T> ItemsProvider { get; }

        public int PageSize { get; }

        public long PageTimeout { get; }

        public int Count
        {
            get
            {
                if (_count == -1) _count = ItemsProvider.FetchCount();
                return _count;
            }
        }

        public DataWrapper<T> this[int index]
        {
            get
            {
                // Count may call the provider first to learn the total.
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                // With PageSize 100, index 250 is on page 2 at offset 50, and page 2 starts at
                // item 200.
                var pageIndex = index / PageSize;
                // Expired pages are dropped before the lookup, so a page idle past the timeout is
                // fetched again here.
                CleanUpPages();
                if (!_pages.TryGetValue(pageIndex, out var page))
                {
                    var start = pageIndex * PageSize;
                    // This fetch also overwrites _count with the provider's current total.
                    var items = ItemsProvider.FetchRange(start, PageSize, out _count);
                    // Each wrapper holds its absolute index, the page start plus its position.
                    page = items.Select((item, i) => new DataWrapper<T>(start + i) { Data = item }).ToList();
                    _pages[pageIndex] = page;
                }
                // The time is refreshed on every read, not only on fetch, so pages in use stay
                // cached.
                _pageTouchTimes[pageIndex] = DateTime.Now;
                var offset = index % PageSize;
                // When the provider returned fewer items than this offset, an empty wrapper with
                // the same index stands in.
                return offset < page.Count ? page[offset] : new DataWrapper<T>(index);
            }
            set => throw new NotSupportedException();
        }

        private void CleanUpPages()
        {
            // Keys are copied first because entries are removed during the loop.
            foreach (var pageIndex in _pageTouchTimes.Keys.ToList())
            {
                if ((DateTime.Now - _pageTouchTimes[pageIndex]).TotalMilliseconds > PageTimeout)
                {
                    _pages.Remove(pageIndex);
                    _pageTouchTimes.Remove(pageIndex);
                }
            }
        }

        public IEnumerator<DataWrapper<T>> GetEnumerator()
        {
            // Count is re-read on every step, since each page fetch may change it.
            for (var i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Looks only in cached pages, so an item on a dropped or unfetched page gives -1; a match
        /// is by reference or equal Data.
        /// </summary>
        public int IndexOf(DataWrapper<T> item) =>
            _pages.Values.SelectMany(p => p).FirstOrDefault(w => ReferenceEquals(w, item) || (item != null && Equals(w.Data, item.Data)))?.Index ?? -1;

        public bool Contains(DataWrapper<T> item) => IndexOf(item) >= 0;

        public bool IsReadOnly => true;

        public void CopyTo(DataWrapper<T>[] array, int arrayIndex)
        {
            foreach (var item in this) array[arrayIndex++] = item;
        }

        public void Add(DataWrapper<T> item) => throw new NotSupportedException();
        public void Insert(int index, DataWrapper<T> item) => throw new NotSupportedException();
        public bool Remove(DataWrapper<T> item) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();

        object IList.this[int index] { get => this[index]; set => throw new NotSupportedException(); }
        int IList.Add(object value) => throw new NotSupportedException();
        bool IList.Contains(object value) => Contains(value as DataWrapper<T>);
        int IList.IndexOf(object value) => IndexOf(value as DataWrapper<T>);
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) => throw new NotSupportedException();
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        void ICollection.CopyTo(Array array, int index)
        {
            foreach (var item in this) array.SetValue(item, index++);
        }
    }
}
