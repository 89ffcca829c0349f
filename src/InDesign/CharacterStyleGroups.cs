/*
 * Declares a late-bound COM collection of character style groups that can be counted, indexed
 * through its default member and walked with foreach.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("F278F04A-05F9-4DBD-B5C9-EB6BC2901A3D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CharacterStyleGroups : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// The index is marshalled as a VARIANT. Each item is returned as a bare IDispatch object,
        /// so callers cast it before use.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
