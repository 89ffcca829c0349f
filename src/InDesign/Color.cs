/*
 * Describes a COM color object whose color space, component value and name can each be read and
 * written through IDispatch calls.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("2256FBE8-5584-11D1-804A-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Color
    {
        [DispId(1668051824)]
        idColorSpace Space { [MethodImpl(MethodImplOptions.PreserveSig)] get; [param: In][MethodImpl(MethodImplOptions.PreserveSig)] set; }

        /// <summary>
        /// ColorValue is marshalled as a VARIANT in both directions. This declaration therefore
        /// does not fix its shape, and the caller must convert whatever it receives.
        /// </summary>
        [DispId(1668052588)]
        object ColorValue { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In][param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig)] set; }

        /// <summary>
        /// Name carries DispId 0, which matches the DefaultMember attribute, so it is the object's
        /// default value. It is passed as a BSTR.
        /// </summary>
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] set; }
    }
}
