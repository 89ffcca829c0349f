/*
 * Declares a general dispatch collection, returned by Group.AllPageItems and passed to Groups.Add,
 * that offers a count, lookup by id, lookup by index and enumeration.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("CF550CEA-6B35-47B3-9149-5819BF3E7F35")]
    [ComImport]
    public interface Objects : System.Collections.IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// Takes a plain int id rather than a VARIANT and returns IDispatch, so the result must be
        /// cast to the expected item interface.
        /// </summary>
        [DispId(1115244868)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ItemByID([In] int Id);
        
        /// <summary>
        /// Unlike ItemByID, this indexer takes a VARIANT index, so any key type a VARIANT can carry
        /// is passed on to the host.
        /// </summary>
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}

#pragma warning restore 1591
