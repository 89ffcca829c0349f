/*
 * Declares the dispatch interface for one ruler guide, covering its color, its horizontal or
 * vertical orientation and its position. Guide objects come from Guides.Add, or from the Guides
 * indexer after a cast.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [GuidAttribute("EE964079-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface Guide
    {
        /// <summary>
        /// Typed object because it is marshalled as a VARIANT both ways, so a caller reading it
        /// must check the runtime type of the returned value before using it.
        /// </summary>
        object GuideColor
        {
            [DispId(1734569836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1734569836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// An enum crosses as its underlying integer, and a cast integer that names no member is
        /// still sent unchanged.
        /// </summary>
        idHorizontalOrVertical Orientation
        {
            [DispId(1735357044)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1735357044)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Also a VARIANT, so a number or a string can be passed; this declaration does not fix
        /// which form the host expects.
        /// </summary>
        object Location
        {
            [DispId(1819239265)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1819239265)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}

#pragma warning restore 1591
