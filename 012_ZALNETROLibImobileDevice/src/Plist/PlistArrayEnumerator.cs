using System;
using System.Collections;
using System.Collections.Generic;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// Forward-only enumerator that reads the native array on every step instead of taking a
    /// snapshot.
    /// </summary>
    internal class PlistArrayEnumerator : IEnumerator<PlistNode>
    {
        private readonly PlistArray _array;
        private int _position;

        public PlistArrayEnumerator(PlistArray array)
        {
            _array = array;
            _position = -1;
        }

        public void Dispose()
        {
            //NOOP, we keep the node ptr alive
        }

        public bool MoveNext()
        {
            // The size is read on each call, so items appended during enumeration are still
            // visited.
            int count = Interop.plist_array_get_size(_array.NodePtr);
            if (_position + 1 < count)
            {
                _position++;
                return true;
            }
            return false;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public PlistNode Current
        {
            get
            {
                // Each access wraps the child in a new non-root node; the array keeps owning the
                // child.
                return PlistNode.ParseFromPtr(Interop.plist_array_get_item(_array.NodePtr, _position));
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
