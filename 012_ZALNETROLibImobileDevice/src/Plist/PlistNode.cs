using System;
using System.Text;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// A PList node represent a node of a PList tree structure. <br/>
    /// 
    /// To use PLists, you first need to create a <see cref="PlistDict"/>, which represent a dictionary of keys mapped to <see cref="PlistNode"/>s.<br/> 
    /// You can then create multiple <see cref="PlistValue"/> or <see cref="PlistArray"/>, which in our object model inherits <see cref="PlistNode"/>, and add it to the dictionary.<br/>
    /// Once you have a node, you can either serialize it back to XML, or convert it to binary, or add it to another <see cref="PlistDict"/>, <see cref="PlistArray"/> or a <see cref="PlistValue"/>.
    /// </summary>
    public abstract class PlistNode : IDisposable
    {
        public abstract PlistNodeType NodeType { get; }
       
        /// <summary>
        /// Mark this node as a root node, meaning it was created by us and we feel the responsibility to release it.<br/>
        /// You need to reset this flag before you assign a root node to another node.
        /// </summary>
        protected internal bool IsRootNode { get; set; }

        protected internal IntPtr NodePtr { get; }
       
        /// <summary>
        /// Initializes a new instance of the <see cref="PlistNode"/> class.<br/>
        /// </summary>
        /// <param name="nodePtr">The PList node pointer to encapsulate.</param>
        protected PlistNode(IntPtr nodePtr)
        {
            NodePtr = nodePtr;
        }

        /// <summary>
        /// Wraps a native pointer in the matching managed type. A zero pointer gives null. Only
        /// nodes passed with isRoot true free their native tree when disposed.
        /// </summary>
        internal static PlistNode ParseFromPtr(IntPtr nodePtr, bool isRoot = false)
        {
            if (nodePtr == IntPtr.Zero)
            {
                return null;
            }

            PlistNode returnNode;
            switch (Interop.plist_get_node_type(nodePtr))
            {
                case PlistNodeType.Dict:
                    returnNode = PlistDict.CreateFromPtr(nodePtr, isRoot);
                    break;
                case PlistNodeType.Array:
                    returnNode = PlistArray.CreateFromPtr(nodePtr, isRoot);
                    break;
                case PlistNodeType.Boolean:
                case PlistNodeType.Uint:
                case PlistNodeType.Real:
                case PlistNodeType.String:
                case PlistNodeType.Date:
                case PlistNodeType.Data:
                case PlistNodeType.Key:
                case PlistNodeType.UID:
                // Key and None nodes also become PlistValue; their typed getters throw because no
                // getter matches those types.
                case PlistNodeType.None:
                    returnNode = PlistValue.CreateFromPtr(nodePtr, isRoot);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return returnNode;
        }

        public static PlistNode ParseFromXml(byte[] bytes)
        {
            IntPtr dataPtr;
            Interop.plist_from_xml(bytes, (uint)bytes.Length, out dataPtr);
            // Parsed XML is a fresh tree owned by the caller, so it is marked as root.
            return ParseFromPtr(dataPtr, true);
        }

        public static PlistNode ParseFromXml(string xml)
        {
            // Encoding to UTF-8 first avoids the ANSI marshalling of the string overload.
            return ParseFromXml(Encoding.UTF8.GetBytes(xml));
        }

        public static PlistNode ParseFromBinary(byte[] buffer)
        {
            IntPtr ptr;
            Interop.plist_from_bin(buffer, (uint)buffer.Length, out ptr);
            // A fresh tree owned by the caller, as on the XML path.
            return ParseFromPtr(ptr, true);
        }

        /// <summary>Binary or XML, told apart by the "bplist" header.</summary>
        public static PlistNode Parse(byte[] bytes) =>
            bytes.Length > 6 && Encoding.ASCII.GetString(bytes, 0, 6) == "bplist" ? ParseFromBinary(bytes) : ParseFromXml(bytes);

        /// <summary>
        /// Writes the root node to an xml string
        /// </summary>
        public static string WriteToXml(PlistNode node)
        {
            IntPtr ptr;
            int len;
            Interop.plist_to_xml(node.NodePtr, out ptr, out len);
            return InteropHelper.PtrToStringUtf8(ptr, len);
        }

        public static byte[] WriteToBinary(PlistDict node)
        {
            IntPtr ptr;
            int len;
            Interop.plist_to_bin(node.NodePtr, out ptr, out len);
            return InteropHelper.PtrToBytes(ptr, len);
        }

        public static PlistDict CreateDict(bool markAsRoot = false)
        {
            return PlistDict.CreateFromPtr(Interop.plist_new_dict(), markAsRoot);
        }

        public static PlistValue CreateValue(string stringValue, bool markAsRoot = false)
        {
            return PlistValue.CreateFromPtr(Interop.plist_new_string(InteropHelper.Utf8StringToPtr(stringValue)), markAsRoot);
        }

        public static PlistValue CreateValue(bool boolValue, bool markAsRoot = false)
        {
            return PlistValue.CreateFromPtr(Interop.plist_new_bool(boolValue), markAsRoot);
        }

        public static PlistValue CreateValue(DateTime dateTimeValue, bool markAsRoot = false)
        {
            // Only whole seconds are kept: microseconds are always 0, and the cast to int
            // truncates whatever TimeUtils returns.
            return PlistValue.CreateFromPtr(Interop.plist_new_date((int) TimeUtils.DateTimeToWebKitTime(dateTimeValue), 0), markAsRoot);
        }

        public static PlistValue CreateValue(byte[] data, bool markAsRoot = false)
        {
            // Throws NullReferenceException on null data, because the length is read first.
            return PlistValue.CreateFromPtr(Interop.plist_new_data(data, data.Length), markAsRoot);
        }

        public static PlistValue CreateValue(ulong ulongValue, bool markAsRoot = false)
        {
            return PlistValue.CreateFromPtr(Interop.plist_new_uint(ulongValue), markAsRoot);
        }

        /// <summary>
        /// Implicit conversions create root nodes; adding one to a dictionary clears the flag so
        /// ownership passes to the container.
        /// </summary>
        public static implicit operator PlistNode(string stringValue)
        {
            return CreateValue(stringValue, true);
        }

        public static implicit operator PlistNode(DateTime dateTimeValue)
        {
            return CreateValue(dateTimeValue, true);
        }

        public static implicit operator PlistNode(ulong ulongValue)
        {
            return CreateValue(ulongValue, true);
        }

        public static implicit operator PlistNode(bool boolValue)
        {
            return CreateValue(boolValue, true);
        }

        public static implicit operator PlistNode(byte[] data)
        {
            return CreateValue(data, true);
        }

        public PlistNode Copy()
        {
            // A copy is an independent tree, so the wrapper owns it.
            return ParseFromPtr(Interop.plist_copy(NodePtr), true);
        }

        public void Dispose()
        {
            DisposeUnmanaged();
            GC.SuppressFinalize(this);
        }

        ~PlistNode()
        {
            DisposeUnmanaged();
        }

        /// <summary>
        /// Non-root nodes are views into a tree owned by someone else and must never be freed here.
        /// </summary>
        private void DisposeUnmanaged()
        {
            if (IsRootNode)
            {
                Interop.plist_free(NodePtr);
            }
        }
    }
}
