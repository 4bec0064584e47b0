/*
 * Two byte-level helpers for stored notes. Decompress inflates gzip data into a new byte array.
 * DecodeNoteContent skips a header whose size depends on the note length, collects bytes up to the
 * first 0x1A byte, drops one or two leading bytes, and decodes the rest as UTF-8.
 */
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Text;

namespace ZALNETRO.RecoveryLibWrapper.Utils
{
    public class GzippedNotesParsing
    {
        public static byte[] Decompress(byte[] zippedData)
        {
   
            // Only null is handled here; errors from GZipStream reach the caller.
            if (zippedData == null)
            {
                return null; 
            }

            using (MemoryStream ms = new MemoryStream()) {
                using (MemoryStream zippedStream = new MemoryStream(zippedData)) {
                    using (GZipStream gzipStream = new GZipStream(zippedStream, CompressionMode.Decompress)) {
                        byte[] buffer = new byte[1024];
                        int size;
                        // Copies the data in 1 KB chunks until Read returns 0.
                        while ((size = gzipStream.Read(buffer, 0, buffer.Length)) > 0) {
                            ms.Write(buffer, 0, size);
                        }
                        return ms.ToArray();
                    }
                }
            }
        }
     
        public static string DecodeNoteContent(byte[] note)
        {    
            if (note == null)
            {
                return null;
            }

            //Extract the usefull part of the note.
            var endOfCompression = note.Length - 4;
   
            var startOfCompression = 2;
            // Trace for a 100-byte note: the end is 96, which is at most 128, so the start becomes
            // 3; adding 5 gives 8; 88 is at most 128, so 9; adding 2 gives 11. For 200 bytes the
            // start ends up at 13.
            startOfCompression = (endOfCompression <= 128) ? startOfCompression + 1 : startOfCompression + 2;
            // We skip 5 Bytes because we already found their value
            startOfCompression += 5;
            startOfCompression = ((note.Length - 12) <= 128) ? startOfCompression + 1 : startOfCompression + 2;
            startOfCompression += 2;
   
            List<byte> textNote = new List<byte>();
            // Extract the part we care about.

            for (var i = startOfCompression; i < note.Length; i++)
            {
                // The byte is formatted as lowercase hex, so this stops at the first byte with
                // value 0x1A, and that byte is left out.
                if (string.Format("{0:x}", note[i]) == "1a")
                {
                    break;
                }
                textNote.Add(note[i]);
            }
            // This also returns null when the computed start lies past the end of the array.
            if (textNote.Count == 0)
            {
                return null;
            }
   
            // A run of more than 129 bytes loses its first two bytes, and a shorter run loses its
            // first byte; a one-byte run decodes to an empty string.
            if (textNote.Count - 1 > 128)
            {
                textNote.RemoveAt(1);
                textNote.RemoveAt(0);
            }
            else
            {
                textNote.RemoveAt(0);
            }
            byte[] noteByteTable = textNote.ToArray();
            return Encoding.UTF8.GetString(noteByteTable, 0, noteByteTable.Length);
        }  
    }
}
