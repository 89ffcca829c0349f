/*
 * Declares the late-bound dispatch interface for a grouped set of page items: it can be ungrouped,
 * locked or unlocked, and asked for all the items it holds. Each call is bound through IDispatch
 * by the member's DispId, not by its C# name.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [GuidAttribute("7761758B-D3DE-11D1-AAA6-00C04FA349C7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Name")]
    public interface Group
    {
        /// <summary>
        /// Returns nothing, so any later work on the items has to go through another object.
        /// </summary>
        [DispId(1969713776)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Ungroup();
        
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
        
        /// <summary>
        /// Marshalled back as a COM interface pointer wrapped in Objects, which offers a count,
        /// lookup by index or id, and enumeration.
        /// </summary>
        Objects AllPageItems
        {
            [DispId(1632659305)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        PageItems PageItems { get; }
    }
}

#pragma warning restore 1591
