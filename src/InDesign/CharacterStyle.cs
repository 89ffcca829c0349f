/*
 * Gives .NET read and write access to a character style's name over IDispatch.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("496F0BE5-7834-11D2-AAF0-00C04FA37726")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface CharacterStyle
    {
        /// <summary>
        /// DispId 0 together with DefaultMember makes Name the object's default value. It crosses
        /// the COM boundary as a BSTR in both directions.
        /// </summary>
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] set; }
    }
}
