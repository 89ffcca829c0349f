/*
 * Declares the dispatch collection of master spreads. Add creates one, Count reports how many
 * exist, and the indexer, DispId 0, returns one as IDispatch to be cast to MasterSpread.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [GuidAttribute("1265ADB6-27FB-11D2-AA6D-00C04F99131A")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MasterSpreads : System.Collections.IEnumerable
    {
        /// <summary>
        /// PagesPerSpread is an optional VARIANT; leaving it out makes C# pass Type.Missing.
        /// </summary>
        [DispId(1668441452)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MasterSpread Add([Optional, In] [MarshalAs(UnmanagedType.Struct)] object PagesPerSpread);
        
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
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
