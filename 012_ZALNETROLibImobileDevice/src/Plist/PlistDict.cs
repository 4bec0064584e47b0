using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// Represent a PList represent of a dictionary, that holds mapping between keys and nodes, see also http://www.apple.com/DTDs/PropertyList-1.0.dtd
    /// </summary>
    public class PlistDict : PlistNode, IDictionary<string, PlistNode>
    {
        /// <summary>
        /// Refuses to wrap a pointer that is not a native dictionary, so typed calls never run on
        /// the wrong node kind.
        /// </summary>
        internal PlistDict(IntPtr nodePtr)
            : base(nodePtr)
        {
            if (Interop.plist_get_node_type(NodePtr) != PlistNodeType.Dict)
            {
                throw new ArgumentOutOfRangeException("nodePtr", "Invalid Plist type");
            }
        }

        public override PlistNodeType NodeType
        {
            get { return PlistNodeType.Dict; }
        }

        public IEnumerator<KeyValuePair<string, PlistNode>> GetEnumerator()
        {
            return new PlistDictEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(KeyValuePair<string, PlistNode> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(KeyValuePair<string, PlistNode> item)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(KeyValuePair<string, PlistNode>[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public bool Remove(KeyValuePair<string, PlistNode> item)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { return (int)Interop.plist_dict_get_size(NodePtr);}
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool ContainsKey(string key)
        {
            return Interop.plist_dict_get_item(NodePtr, key) != IntPtr.Zero;
        }

        public void Add(string key, PlistNode value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Duplicate keys throw, matching IDictionary.Add; the indexer setter replaces instead.
            if (Interop.plist_dict_get_item(NodePtr, key) != IntPtr.Zero)
            {
                throw new ArgumentException("An element with the same key already exists.");
            }

            // Ownership moves to this dictionary; keeping the root flag would free the child
            // twice, once on its own and once with the parent.
            value.IsRootNode = false;
            Interop.plist_dict_set_item(NodePtr, key, value.NodePtr);
        }

        public bool Remove(string key)
        {
            PlistNode node;
            // The lookup first makes Remove report false for a missing key instead of calling the
            // native remove.
            if (TryGetValue(key, out node))
            {
                Interop.plist_dict_remove_item(NodePtr, key);
                return true;
            }
            return false;
        }

        public bool TryGetValue(string key, out PlistNode value)
        {
            IntPtr dictIndex = Interop.plist_dict_get_item(NodePtr, key);
            if (dictIndex != IntPtr.Zero)
            {
                value = ParseFromPtr(dictIndex);
                return true;
            }
            value = null;
            return false;
        }

        public PlistNode this[string key]
        {
            get
            {
                // A missing key gives null rather than throwing KeyNotFoundException.
                return ParseFromPtr(Interop.plist_dict_get_item(NodePtr, key));
            }
            set
            {
                value.IsRootNode = false;
                Interop.plist_dict_set_item(NodePtr, key, value.NodePtr);
            }
        }

        public ICollection<string> Keys
        {
            // Each call walks the whole dictionary through a new enumerator and returns a fresh
            // list.
            get { return this.Select(pair => pair.Key).ToList(); }
        }

        public ICollection<PlistNode> Values
        {
            get { return this.Select(pair => pair.Value).ToList(); }
        }

        internal static PlistDict CreateFromPtr(IntPtr nodePtr, bool markAsRoot = false)
        {
            return new PlistDict(nodePtr) { IsRootNode = markAsRoot };
        }
    }
}
