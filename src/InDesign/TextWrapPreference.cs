/*
 * Exposes a single read-write setting, the text wrap mode, as a late-bound COM property.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("E76DB095-D513-4E19-9DEC-42DC06B44592")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextWrapPreference {
        
        /// <summary>
        /// The enum crosses IDispatch as its integer value, so a cast integer outside
        /// idTextWrapModes is not checked on the managed side.
        /// </summary>
        idTextWrapModes TextWrapMode {
            [DispId(1954051949)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1954051949)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }
}
