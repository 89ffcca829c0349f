/*
 * Groups watermark settings behind a COM IDispatch interface: visibility, printing, stacking,
 * text, opacity, rotation, position and offsets. Callers configure a watermark by setting these
 * properties one at a time, each a separate late-bound call. Enum and integer values are passed
 * through without checks on the managed side.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("74DD09E5-8658-4C1B-A418-073ECF955393")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WatermarkPreference {
        
        /// <summary>
        /// A bool property crosses IDispatch as a VARIANT boolean, so true and false map to the COM
        /// boolean values with no conversion in this code.
        /// </summary>
        bool WatermarkVisibility {
            [DispId(1884711283)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1884711283)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        bool WatermarkDoPrint {
            [DispId(1884320366)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1884320366)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        bool WatermarkDrawInBack {
            [DispId(1883521643)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1883521643)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The text is marshalled as a BSTR in both directions, and a null managed string goes over
        /// as a null BSTR.
        /// </summary>
        string WatermarkText {
            [DispId(1884584052)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1884584052)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The opacity is a plain int with no range checked here, so whatever value the caller
        /// passes reaches the server, and the server's response decides the outcome.
        /// </summary>
        int WatermarkOpacity {
            [DispId(1884254307)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1884254307)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The rotation is also an unchecked int, sent exactly as the caller supplies it.
        /// </summary>
        int WatermarkRotation {
            [DispId(1884450676)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1884450676)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The horizontal and vertical positions use separate enum types, so a value of one cannot
        /// be assigned to the other without an explicit cast.
        /// </summary>
        idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition {
            [DispId(1883795571)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1883795571)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        idWatermarkVerticalPositionEnum WatermarkVerticalPosition {
            [DispId(1884704883)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1884704883)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }

        double WatermarkHorizontalOffset { get; set; }

        double WatermarkVerticalOffset { get; set; }
    }
}
