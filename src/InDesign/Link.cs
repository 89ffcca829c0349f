/*
 * Declares the dispatch interface for a linked file. Its name, status, path and parent can be
 * read, and the link can be updated or unlinked. Links come from the Links indexer after a cast.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [GuidAttribute("77617589-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface Link
    {
        [DispId(1970170987)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Unlink();
        
        /// <summary>
        /// Returns a Link as a COM interface pointer rather than void, so the result can be stored
        /// or used directly.
        /// </summary>
        [DispId(1970300020)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Link Update();
        
        /// <summary>
        /// Parent and FilePath are read-only VARIANTs, so their runtime type must be checked before
        /// casting.
        /// </summary>
        object Parent
        {
            [DispId(1885434469)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only; a status number the host reports that idLinkStatus does not name still
        /// arrives, as an unnamed enum value.
        /// </summary>
        idLinkStatus Status
        {
            [DispId(1937011827)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
        
        object FilePath
        {
            [DispId(1885434984)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}

#pragma warning restore 1591
