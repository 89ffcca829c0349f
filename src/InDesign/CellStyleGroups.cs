/*
 * Declares a late-bound COM dispatch interface for a collection of cell style groups. It offers a
 * count, a default-member indexer and foreach enumeration through IEnumerable.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("91C566E3-202F-4F41-8F9C-565FB6AC4225")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CellStyleGroups : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// DispId 0 makes this the COM default member. The index travels as a VARIANT, and items
        /// come back as plain IDispatch objects that the caller must cast.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
