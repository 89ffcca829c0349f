/*
 * Represents one text variable over COM IDispatch, with a read-write name and read-only options.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    
    
    [ComImport()]
    [Guid("EDD2BE26-7D67-4891-A829-F6D366D4F70D")]
    [DefaultMember("Name")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextVariable {
        
        /// <summary>
        /// DispId 0 marks Name as the object's dispatch default value, so a late-bound read of the
        /// object itself, with no member name, yields this string.
        /// </summary>
        string Name {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This property is read-only and untyped, so the getter returns a VARIANT whose object
        /// type the caller must check before casting.
        /// </summary>
        object VariableOptions {
            [DispId(1414950768)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
