/*
 * Exposes a COM collection of text that can be read one item at a time through a VARIANT index,
 * enumerated with foreach, or taken as a span with ItemByRange.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("EE96407E-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Texts : IEnumerable {
        
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// From and To are both sent as VARIANTs, whose accepted forms are set by the server. The
        /// span comes back as an Objects collection, not as a single Text.
        /// </summary>
        [DispId(1918987879)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        Objects ItemByRange([In()] [MarshalAs(UnmanagedType.Struct)] object From, [In()] [MarshalAs(UnmanagedType.Struct)] object To);
    }
}
