/*
 * Lists a document's colors through COM. Callers count them, look one up by a VARIANT index,
 * enumerate them, or add a new one.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("2256FBE9-5584-11D1-804A-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Colors : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// Add yields a typed Color, whereas the indexer returns a bare IDispatch object that needs
        /// a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Color Add();

        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
