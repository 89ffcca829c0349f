/*
 * Declares the dispatch interface for margin and column preferences: a column count, the four
 * margin edges and the column positions. The edges and positions are VARIANTs that accept any
 * value a VARIANT can hold, while the column count is a plain int.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("EE964073-06C6-11D2-AAC9-00C04FA349C7")]
    [ComImport]
    public interface MarginPreference
    {
        /// <summary>
        /// No check happens on this side, so zero or a negative count reaches the host as given.
        /// </summary>
        int ColumnCount
        {
            [DispId(1668246627)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1668246627)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Top, Bottom, Left and Right each have their own DispId, shared by getter and setter.
        /// Because binding ignores C# names, swapping two of these numbers would quietly exchange
        /// the edges.
        /// </summary>
        object Top
        {
            [DispId(1835102836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102836)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        object Bottom
        {
            [DispId(1835102818)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102818)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        object Left
        {
            [DispId(1835102828)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102828)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        object Right
        {
            [DispId(1835102834)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102834)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Typed object so that a managed array can be passed. An array is sent as a VARIANT
        /// holding a SAFEARRAY, and reading it back yields a managed array whose element type the
        /// caller must check.
        /// </summary>
        object ColumnsPositions
        {
            [DispId(1668312947)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1668312947)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}

#pragma warning restore 1591
