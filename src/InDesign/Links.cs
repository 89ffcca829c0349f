/*
 * Declares the dispatch collection of links, offering only a count, an indexer and enumeration, so
 * links are not created through it.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("7761758A-D3DE-11D1-AAA6-00C04FA349C7")]
    [ComImport]
    public interface Links : System.Collections.IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes this the default member. The VARIANT index is passed through as given,
        /// and the IDispatch result must be cast to Link.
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
