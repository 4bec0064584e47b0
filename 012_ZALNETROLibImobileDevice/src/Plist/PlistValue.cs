using System;
using System.Runtime.InteropServices;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// A wrapper class encapsulating a PList node - represents values in a PList structure.
    /// </summary>
    public class PlistValue : PlistNode
    {
        public override PlistNodeType NodeType { get; }

        internal PlistValue(IntPtr nodePtr)
            : base(nodePtr)
        {
            // The type is read once at construction, so the typed getters check it without another
            // native call.
            NodeType = Interop.plist_get_node_type(nodePtr);
        }

        internal static PlistValue CreateFromPtr(IntPtr nodePtr, bool markAsRoot = false)
        {
            return new PlistValue(nodePtr) { IsRootNode = markAsRoot };
        }

        public static implicit operator PlistValue(string stringValue)
        {
            return CreateValue(stringValue, true);
        }

        public static implicit operator PlistValue(DateTime dateTimeValue)
        {
            return CreateValue(dateTimeValue, true);
        }

        public static implicit operator PlistValue(ulong ulongValue)
        {
            return CreateValue(ulongValue, true);
        }

        public static implicit operator PlistValue(bool boolValue)
        {
            return CreateValue(boolValue, true);
        }

        public static implicit operator PlistValue(byte[] data)
        {
            return CreateValue(data, true);
        }

        public ulong UintValue
        {
            get
            {
                if (NodeType != PlistNodeType.Uint)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "UintValue", NodeType));
                }
                ulong returnValue;
                Interop.plist_get_uint_val(NodePtr, out returnValue);
                return returnValue;
            }
        }

        public ulong UIDValue
        {
            get
            {
                if (NodeType != PlistNodeType.UID)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "UIDValue", NodeType));
                }
                ulong returnValue;
                Interop.plist_get_uid_val(NodePtr, out returnValue);
                return returnValue;
            }
        }

        public bool BoolValue
        {
            get
            {
                if (NodeType != PlistNodeType.Boolean)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "BoolValue", NodeType));
                }
                bool returnValue;
                Interop.plist_get_bool_val(NodePtr, out returnValue);
                return returnValue;
            }
        }

        public string StringValue
        {
            get
            {
                if (NodeType != PlistNodeType.String)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "StringValue", NodeType));
                }
                string s;
                IntPtr ptr;
                Interop.plist_get_string_val(NodePtr, out ptr);
                if (ptr == IntPtr.Zero)
                {
                    return null;
                }
                s = InteropHelper.PtrToStringUtf8(ptr);
                return s;
            }
        }

        public DateTime DateValue
        {
            get
            {
                if (NodeType != PlistNodeType.Date)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "DateValue", NodeType));
                }
                
                int sec, usec;
                Interop.plist_get_date_val(NodePtr, out sec, out usec);

                // Microseconds are dropped, so dates come back with one-second resolution.
                return TimeUtils.WebKitTimeToDateTime(sec);
            }
        }

        public byte[] DataValue
        {
            get
            {
                // Unlike the other getters, a wrong type returns null instead of throwing.
                if (NodeType != PlistNodeType.Data)
                {
                    return null;
                }
                
                IntPtr dataPtr;
                UInt64 length;
                Interop.plist_get_data_val(NodePtr, out dataPtr, out length);
                // A length of 0 gives an empty array. Lengths above int.MaxValue overflow the cast
                // in the copy below.
                var data = new byte[length];
                Marshal.Copy(dataPtr, data, 0, (int) length);
                return data;
            }
        }
                
        public double RealValue
        {
            get
            {
                if (NodeType != PlistNodeType.Real)
                {
                    throw new InvalidOperationException(string.Format("Can't get {0} out of node type {1}", "RealValue", NodeType));
                }

                double returnValue;
                Interop.plist_get_real_val(NodePtr, out returnValue);
                return returnValue;
            }
        }

        public override string ToString()
        {
            switch (NodeType)
            {
                case PlistNodeType.Boolean:
                    return String.Format("Bool: {0}", BoolValue);
                case PlistNodeType.Uint:
                    return String.Format("Uint: {0}", UintValue);
                case PlistNodeType.Real:
                    return String.Format("Real: {0}", RealValue);
                case PlistNodeType.String:
                    return String.Format("String: '{0}'", StringValue);
                case PlistNodeType.Date:
                    return String.Format("Date: {0}", DateValue);
                case PlistNodeType.Data:
                    // DataValue is never null here because the type was already checked.
                    return String.Format("Data: {0} bytes", DataValue.Length);
                default:
                    return base.ToString();
            }
        }
    }
}
