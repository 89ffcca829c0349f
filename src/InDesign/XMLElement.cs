/*
 * Represents one XML element over COM IDispatch, giving access to its child elements and its
 * items, plus a method that removes its tag.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("88E69192-43A2-11D4-BE38-005004B43E1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLElement {
        
        [DispId(1484092519)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Untag();
        
        /// <summary>
        /// Returns the typed child collection, which supports Count, indexing, LastItem and
        /// foreach.
        /// </summary>
        XMLElements XMLElements {
            [DispId(1935166796)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        object XMLItems { get; }
    }
}
