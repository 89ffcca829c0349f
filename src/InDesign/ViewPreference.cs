/*
 * Holds view settings that are read and written over COM IDispatch: the horizontal and vertical
 * measurement units and the ruler origin. Each is an enum property whose get and put share one
 * DispId and are told apart by the invoke flag.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("EE964077-06C6-11D2-AAC9-00C04FA349C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ViewPreference {
        
        /// <summary>
        /// The horizontal and vertical units are separate properties with their own DispIds, so
        /// code that wants both axes in one unit must set each of them.
        /// </summary>
        idMeasurementUnits HorizontalMeasurementUnits {
            [DispId(1752526452)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1752526452)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        idMeasurementUnits VerticalMeasurementUnits {
            [DispId(1987407476)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1987407476)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The enum is sent as its integer value, so a cast integer outside idRulerOrigin is not
        /// rejected on the managed side.
        /// </summary>
        idRulerOrigin RulerOrigin {
            [DispId(1380152432)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1380152432)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In()]
            set;
        }
    }
}
