/*
 * Describes a text frame reached through COM IDispatch. Callers move it, read or set its bounds,
 * check whether its text overflows, follow or change the link to the next frame, and get its page,
 * id, label and text. Every member is a late-bound call keyed by its DispId. Geometry and link
 * values pass as VARIANTs whose shape is set by the server.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    
    
    [ComImport()]
    [Guid("77617580-D3DE-11D1-AAA6-00C04FA349C7")]
    [DefaultMember("Name")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextFrame {
        
        /// <summary>
        /// Both arguments are optional, and C# sends an omitted object argument as Type.Missing, so
        /// a caller can pass only the one it uses.
        /// </summary>
        [DispId(1836021349)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Move([Optional()] [MarshalAs(UnmanagedType.Struct)] [In()] object To, [Optional()] [MarshalAs(UnmanagedType.Struct)] [In()] object By);
        
        /// <summary>
        /// The getter and setter share one DispId and are told apart by the invoke flag, as with
        /// every read-write member here. The value crosses as a VARIANT.
        /// </summary>
        object GeometricBounds {
            [DispId(1734504036)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1734504036)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        object VisibleBounds {
            [DispId(1986162276)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1986162276)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// This property is read-only, with no setter declared, so overflow can only be observed
        /// through it.
        /// </summary>
        bool Overflows {
            [DispId(1331057222)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// This is typed as object, so the setter sends whatever VARIANT the caller supplies. The
        /// getter's value must be checked or cast before it is used as a TextFrame.
        /// </summary>
        object NextTextFrame {
            [DispId(1853126758)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1853126758)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        Page ParentPage {
            [DispId(1348554849)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        int Id {
            [DispId(1229201440)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        /// <summary>
        /// The label is marshalled as a BSTR in both directions, so a managed string crosses
        /// unchanged in content.
        /// </summary>
        string Label {
            [DispId(1886675303)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1886675303)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns the typed Texts collection, from which text is fetched by index, by enumeration
        /// or by ItemByRange.
        /// </summary>
        Texts Texts {
            [DispId(1954051187)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
