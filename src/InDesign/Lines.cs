/*
 * Declares the dispatch collection of lines, exposing just Count and enumeration. Count uses the
 * same DispId as Count in the other collections here.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    [GuidAttribute("EE96406A-06C6-11D2-AAC9-00C04FA349C7")]
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMemberAttribute("Item")]
    public interface Lines : System.Collections.IEnumerable
    {
        int Count
        {
            [DispId(1668183141)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
    }
}

#pragma warning restore 1591
