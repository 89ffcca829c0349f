/*
 * Declares the dispatch interface for the guide preference, a single boolean that reads or sets
 * whether guides are locked. Its getter and setter share one DispId, so both reach the same host
 * property.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("EE964069-06C6-11D2-AAC9-00C04FA349C7")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface GuidePreference
    {
        bool GuidesLocked
        {
            [DispId(1734634603)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1734634603)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }
}

#pragma warning restore 1591
