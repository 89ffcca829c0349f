/*
 * Exposes one COM operation on a single character: duplicating it to a location, which returns a
 * Text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("EE964064-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Character
    {
        /// <summary>
        /// Reference is optional and has no default value, so when it is left out C# sends it as a
        /// missing value rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1685418085)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Text Duplicate([In] idLocationOptions To, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Reference);
    }
}
