/*
 * Declares a COM character collection that can be indexed and enumerated but, unlike the other
 * collections here, has no Count member.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("EE964076-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Characters : IEnumerable
    {
        /// <summary>
        /// Items come back as untyped IDispatch objects, so each one must be cast before use.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
