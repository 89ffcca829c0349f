/*
 * Declares the dispatch interface for a COM cell collection. From .NET it is read-only: a count, a
 * default-member indexer and enumeration through IEnumerable.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("32123964-F287-47F8-A447-F291E6C4E2C8")]
    public interface Cells : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// DispId 0 marks the COM default member. Because the index is a VARIANT and the result is
        /// an untyped IDispatch, the caller casts each item to the interface it expects.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
