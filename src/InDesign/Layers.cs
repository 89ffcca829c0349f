/*
 * Declares the dispatch collection of layers, offering only a count, an indexer and enumeration.
 * No member here creates a layer.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [GuidAttribute("1A5E8DB9-3443-11D1-803C-0060B03C02E4")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Layers : System.Collections.IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Index is a VARIANT, so any value a VARIANT can carry may be passed. The returned
        /// IDispatch must be cast to Layer.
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
