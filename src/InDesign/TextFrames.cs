/*
 * Exposes a COM collection of text frames whose one declared operation creates a new frame, with
 * the layer, placement and reference all optional.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    
    
    [ComImport()]
    [Guid("77617581-D3DE-11D1-AAA6-00C04FA349C7")]
    [DefaultMember("Item")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextFrames : System.Collections.IEnumerable {
        
        /// <summary>
        /// An omitted Layer or Reference arrives as Type.Missing, and an omitted At sends
        /// idLocationOptions.idUnknown. Calling Add() with no arguments therefore leaves all three
        /// choices to the server.
        /// </summary>
        [DispId(1668441452)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        TextFrame Add([Optional()] [MarshalAs(UnmanagedType.Struct)] [In()] object Layer, [Optional()] [DefaultParameterValue(idLocationOptions.idUnknown)] [In()] idLocationOptions At, [Optional()] [MarshalAs(UnmanagedType.Struct)] [In()] object Reference);
    }
}
