/*
 * Declares a dispatch-only COM interface that reads and writes one enum-typed blending-space
 * setting on the application.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("F42EA18C-CF8B-11D4-8950-00B0D02095DE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TransparencyPreference {
        
        /// <summary>
        /// Enum-typed, so only values defined for idBlendingSpace are meaningful here.
        /// </summary>
        idBlendingSpace BlendingSpace {
            // The getter and setter share one DispId, so IDispatch tells them apart only by
            // whether the call is a property get or a property put.
            [DispId(2020626530)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(2020626530)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }
}
