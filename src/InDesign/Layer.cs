/*
 * Declares the dispatch interface for one layer, which can be deleted, renamed, shown or hidden,
 * locked, and marked printable or not. Layer objects are reached by casting the object returned
 * from the Layers indexer.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("1A5E8DB8-3443-11D1-803C-0060B03C02E4")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface Layer
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so the caller gets no result object from the
        /// deletion.
        /// </summary>
        [DispId(1684368495)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();
        
        /// <summary>
        /// Uses DispId 0, the COM default member, which matches DefaultMember("Name"). Late-bound
        /// callers that read the object's default value therefore get its name, and setting the
        /// default value renames the layer.
        /// </summary>
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        bool Visible
        {
            [DispId(1886808435)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1886808435)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Shares its DispId with Group.Locked, so one host property id serves both interfaces.
        /// </summary>
        bool Locked
        {
            [DispId(1886151531)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1886151531)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        bool Printable
        {
            [DispId(1886549089)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1886549089)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }
}

#pragma warning restore 1591
