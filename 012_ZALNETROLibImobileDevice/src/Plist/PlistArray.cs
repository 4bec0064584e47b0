using System;
using System.Collections;
using System.Collections.Generic;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// Managed IList view over a native array node. The element accessors wrap children as non-root
    /// nodes.
    /// </summary>
    public class PlistArray : PlistNode, IList<PlistNode>
    {
        internal PlistArray(IntPtr nodePtr)
            : base(nodePtr)
        {
            if (Interop.plist_get_node_type(NodePtr) != PlistNodeType.Array)
            {
                throw new ArgumentOutOfRangeException("nodePtr", "Invalid Plist type");
            }
        }

        public override PlistNodeType NodeType
        {
            get { return PlistNodeType.Array; }
        }

        public IEnumerator<PlistNode> GetEnumerator()
        {
            return new PlistArrayEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(PlistNode item)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public bool Contains(PlistNode item)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(PlistNode[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public bool Remove(PlistNode item)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { return Interop.plist_array_get_size(NodePtr); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(PlistNode item)
        {
            // The index comes from the item's own native node, not from searching this array.
            return (int)Interop.plist_array_get_item_index(item.NodePtr);
        }

        public void Insert(int index, PlistNode item)
        {
            // These calls hand the item's pointer to the array, so the item's IsRootNode flag is
            // cleared first; otherwise disposing it would free a node the array still holds.
            item.IsRootNode = false;
            Interop.plist_array_insert_item(NodePtr, item.NodePtr, index);
        }

        public void Append(PlistNode item)
        {
            item.IsRootNode = false;
            Interop.plist_array_append_item(NodePtr, item.NodePtr);
        }

        public void RemoveAt(int index)
        {
            Interop.plist_array_remove_item(NodePtr, index);
        }

        public PlistNode this[int index]
        {
            get
            {
                IntPtr childIndex = Interop.plist_array_get_item(NodePtr, index);
                // The null check matters because ParseFromPtr would also give null for zero, but
                // this keeps out-of-range reads explicit.
                return childIndex != IntPtr.Zero ? ParseFromPtr(childIndex) : null;
            }
            set
            {
                Interop.plist_array_set_item(NodePtr, value.NodePtr, index);
            }
        }

        public static PlistNode CreateNew()
        {
            // The new array is not marked as root, so disposing it frees nothing.
            IntPtr ptr = Interop.plist_new_array();
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            return new PlistArray(ptr);
        }

        internal static PlistNode CreateFromPtr(IntPtr nodePtr, bool markAsRoot = false)
        {
            return new PlistArray(nodePtr) { IsRootNode = markAsRoot };
        }
    }
}
