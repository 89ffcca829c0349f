/*
 * Wraps a text range exposed over COM IDispatch. Callers can read or replace its contents, reach
 * its characters, and get or set its applied paragraph style, each as a late-bound property call.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("EE96407D-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Text {
        
        /// <summary>
        /// The getter and setter share one DispId, and COM tells them apart by the property-get or
        /// property-put invoke flag. The value travels as a VARIANT, so its runtime type depends on
        /// what the server returns.
        /// </summary>
        object Contents {
            [DispId(1885564532)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1885564532)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        Characters Characters {
            [DispId(1667789427)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This is typed as object rather than as a style, so the setter sends any VARIANT it is
        /// given. The getter's result must be type-checked before use.
        /// </summary>
        object AppliedParagraphStyle {
            [DispId(1886548852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1886548852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
