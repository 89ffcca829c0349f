/*
 * Declares the dispatch collection of guides: Add creates one, Count reports how many exist, the
 * indexer fetches one, and IEnumerable allows foreach.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [GuidAttribute("EE96407A-06C6-11D2-AAC9-00C04FA349C7")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Guides : System.Collections.IEnumerable
    {
        /// <summary>
        /// If Layer is omitted, C# passes Type.Missing, which is sent as a missing VARIANT.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Guide Add([Optional, In] [MarshalAs(UnmanagedType.Struct)] object Layer);
        
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// DispId 0 is the COM default member. The item comes back as a bare IDispatch inside
        /// object and must be cast to Guide, which makes the runtime query for that interface.
        /// </summary>
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}

#pragma warning restore 1591
