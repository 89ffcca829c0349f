/*
 * Exposes a collection of XML elements over COM IDispatch, with a count, a VARIANT-keyed indexer,
 * foreach enumeration and a direct call for the last item.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("02D7A301-43A3-11D4-BE38-005004B43E1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLElements : IEnumerable {
        
        int Count {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes this the collection's default member. The index crosses as a VARIANT, and
        /// the result must be cast to XMLElement.
        /// </summary>
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Returns the last element as an untyped IDispatch object, so the caller casts it to
        /// XMLElement before use.
        /// </summary>
        [DispId(1818325876)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        object LastItem();
    }
}
