/*
 * Gives late-bound access to a COM collection of tables, where every call goes through IDispatch
 * by its DispId. Callers read Count, fetch an item through the indexer, or enumerate with foreach.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("FF49C1CA-AF19-458E-AF21-0C3A797E8F89")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Tables : IEnumerable {
        
        int Count {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// The index is sent as a VARIANT, and the item comes back as a bare IDispatch object that
        /// the caller must cast.
        /// </summary>
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
