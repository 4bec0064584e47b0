using System;
using System.Collections;
using System.Collections.Generic;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// Forward-only enumerator over the native dictionary iterator; Reset is unsupported because
    /// the iterator cannot be rewound.
    /// </summary>
    internal class PlistDictEnumerator : IEnumerator<KeyValuePair<string, PlistNode>>
    {
        private readonly PlistDict _dict;
        private readonly IntPtr _iteratorPtr;

        public PlistDictEnumerator(PlistDict dict)
        {
            _dict = dict;
            Interop.plist_dict_new_iter(_dict.NodePtr, out _iteratorPtr);
        }

        public bool MoveNext()
        {
            IntPtr keyPtr, valPtr;
            Interop.plist_dict_next_item(_dict.NodePtr, _iteratorPtr, out keyPtr, out valPtr);
            // End of the dictionary; Current keeps the last pair that was read.
            if (keyPtr == IntPtr.Zero)
            {
                return false;
            }

            var key   = InteropHelper.PtrToStringUtf8(keyPtr);
            // The value is wrapped as a non-root node, so disposing it never frees memory the
            // dictionary owns.
            var value = PlistNode.ParseFromPtr(valPtr);
            Current = new KeyValuePair<string, PlistNode>(key, value);
            return true;
        }

        public void Dispose()
        {
            //NOOP, we keep the node ptr alive
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public KeyValuePair<string, PlistNode> Current { get; private set; }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
