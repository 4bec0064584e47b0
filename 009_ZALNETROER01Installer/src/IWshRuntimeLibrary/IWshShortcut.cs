/*
 * Declares the COM interface of a Windows Script Host shortcut, so each property access or Save
 * call is sent to the COM object by its DispId, with strings passed as BSTRs. Setting the writable
 * properties only changes the object in memory, and Save must be called afterwards to write the
 * shortcut file.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// TypeIdentifier matches this embedded type to the COM interface by its GUID, so the GUID must
    /// stay as it is.
    /// </summary>
    [ComImport, DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x3e9)]
        string Description { [DispId(0x3e9)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x3e9)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3eb)]
        string IconLocation { [DispId(0x3eb)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x3eb)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3ed)]
        string TargetPath { [DispId(0x3ed)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0x3ed)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x3ef)]
        string WorkingDirectory { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3ef)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x3ef)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Call this after setting the properties; it writes to the path held in FullName.
        /// </summary>
        [DispId(0x7d1), MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
    }
}
