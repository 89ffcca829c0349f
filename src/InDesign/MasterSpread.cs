/*
 * Declares the dispatch interface for a master spread, whose name can be read and whose applied
 * master can be read or replaced.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("C66E87FA-079A-11D2-AA63-00C04F99131A")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [DefaultMemberAttribute("Name")]
    public interface MasterSpread
    {
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// A VARIANT in both directions, so it may hold a dispatch object or another kind of value.
        /// The caller must check which one it is when reading.
        /// </summary>
        object AppliedMaster
        {
            [DispId(1886216563)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1886216563)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}

#pragma warning restore 1591
