using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using ProtoBuf;
using ZALNETRO.Enums;

namespace ED.Shared.Data
{
    /// <summary>
    /// Base of all recovered records. Tags 500 to 512 identify each subtype in protobuf data. They
    /// must stay unique and unchanged, and clear of member tags 1 to 4.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(500, typeof(Call))]
    [ProtoInclude(501, typeof(Contact))]
    [ProtoInclude(502, typeof(Event))]
    [ProtoInclude(503, typeof(BrowserHistoryEntry))]
    [ProtoInclude(504, typeof(Message))]
    [ProtoInclude(505, typeof(MessageAttachment))]
    [ProtoInclude(506, typeof(Photo))]
    [ProtoInclude(507, typeof(Video))]
    [ProtoInclude(508, typeof(WhatsappMessage))]
    [ProtoInclude(509, typeof(WhatsappAttachment))]
    [ProtoInclude(510, typeof(Note))]
    [ProtoInclude(511, typeof(KikMessage))]
    [ProtoInclude(512, typeof(ViberMessage))]
    public abstract class BasicData 
    {
        [ProtoMember(1)]
        public long Id { get; set; }
        [ProtoMember(2)]
        public bool IsRemoved { get; set; }
        
        [ProtoMember(3)]
        public ulong DataSize { get; set; }

        [ProtoMember(4)]
        public string FolderName { get; set; }

        protected BasicData()
        {
        }


        protected BasicData(long id, long isRemovedLong)
        {
            Id = id;
            // Only exactly 1 means removed. 0, 2 or any other value means present.
            IsRemoved = isRemovedLong == 1;
            // This runs the override before the derived constructor body has set its fields, so
            // derived constructors call GetDataSize again at their end.
            DataSize = GetDataSize();
        }

        protected BasicData(long id, bool isRemoved)
        {
            Id = id;
            IsRemoved = isRemoved;
            DataSize = GetDataSize();
        }

        /// <summary>
        /// This method returns an estimation of the size of the data base on the data in BasicData we will most likely override this for a different data type
        /// </summary>
        protected virtual ulong GetDataSize()
        {
            return sizeof(long);
        }

        protected uint GetTextSize(string text)
        {
            // UTF-16 byte count, two bytes per char: "abc" gives 6.
            return string.IsNullOrEmpty(text) ? 0 : (uint)System.Text.Encoding.Unicode.GetByteCount(text);
        }
        

        protected uint SizeOf<T>()
        {
            int size;
            try {
                // DateTime has automatic layout, which Marshal.SizeOf rejects, so its 8 bytes are
                // returned directly.
                if (typeof(T) == typeof(DateTime)) return 8;
                size = Marshal.SizeOf(typeof(T));
            }
            catch (ArgumentException) {
                // Types Marshal.SizeOf rejects are measured as the only field of a struct. The
                // result includes any padding.
                size = Marshal.SizeOf(new TypeSizeProxy<T>());
            }
            return (uint)size;
        }

        public struct TypeSizeProxy<T>
        {
            public T PublicField;
        }

        /// <summary>
        /// Copies obj, not this, through BinaryFormatter. Every type reachable from obj needs
        /// [Serializable].
        /// </summary>
        public BasicData DeepClone(BasicData obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Position = 0;
                return (BasicData)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }
}
