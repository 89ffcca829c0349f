/*
 * Wraps a COM collection of cell styles behind IDispatch. Callers read the count, fetch items
 * through the default member, enumerate them, or create a new style with Add.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("6612DCBF-9FE0-4D5D-B920-58D733AA9572")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CellStyles : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Unlike the indexer, which returns an untyped object, Add returns the typed CellStyle
        /// interface, so the result needs no cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CellStyle Add();
    }
}
