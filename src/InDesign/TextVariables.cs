/*
 * Exposes the collection of text variables over COM IDispatch. Add creates one, while Count and
 * the VARIANT-keyed indexer read existing ones, and foreach enumerates them.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("7DB4C304-F694-4BCB-AA87-66E5978A716E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextVariables : IEnumerable {
        
        /// <summary>
        /// Add takes no arguments, so the returned TextVariable has to be set up afterwards through
        /// its own members, such as Name.
        /// </summary>
        [DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        TextVariable Add();
        
        int Count {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes this the collection's default member. The result is an IDispatch object
        /// that must be cast to TextVariable.
        /// </summary>
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
