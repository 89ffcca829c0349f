/*
 * Declares the IDispatch interface for a COM collection of character styles, giving a count,
 * default-member lookup and enumeration, but no Add.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("496F0BE6-7834-11D2-AAF0-00C04FA37726")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CharacterStyles : IEnumerable
    {
        [DispId(1668183141)]
        int Count { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// DispId 0 makes this the default member. Its VARIANT index and untyped IDispatch result
        /// mean each item must be cast by the caller.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
