/*
 * Declares the dispatch collection that builds groups; besides enumeration it exposes only Add,
 * which joins a set of existing items into one Group.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [ComImport]
    [GuidAttribute("EE964062-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Item")]
    public interface Groups : System.Collections.IEnumerable
    {
        /// <summary>
        /// Layer and Reference are VARIANTs, so C# passes Type.Missing when they are left out,
        /// while At falls back to idLocationOptions.idUnknown through its DefaultParameterValue.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Group Add([In] [MarshalAs(UnmanagedType.Interface)] Objects GroupItems, [Optional, In] [MarshalAs(UnmanagedType.Struct)] object Layer, [Optional, DefaultParameterValue(idLocationOptions.idUnknown), In] idLocationOptions At, [Optional, In] [MarshalAs(UnmanagedType.Struct)] object Reference);
    }
}

#pragma warning restore 1591
