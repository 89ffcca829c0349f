/*
 * Declares the dispatch interface for the settings that control JPEG export. These cover which
 * pages are exported, image quality and rendering, color handling and resolution. Every property
 * is read-write, and the getter and setter of each pair share one DispId, so both reach the same
 * host property.
 */
#pragma warning disable 1591

namespace InDesign
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("60B35A5A-5069-4FD9-B5BD-E5CFE1E10F99")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface JPEGExportPreference
    {
        bool ExportingSpread
        {
            [DispId(1785747539)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785747539)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Enum values cross as their underlying integer, and casting an arbitrary integer to the
        /// enum still compiles. Such a value is sent as it is, so the host decides what to do with
        /// it.
        /// </summary>
        idJPEGOptionsQuality JPEGQuality
        {
            [DispId(1785743953)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785743953)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Marshalled as a BSTR in both directions: a null C# string crosses as a null BSTR and an
        /// empty one as an empty BSTR.
        /// </summary>
        string PageString
        {
            [DispId(1785745486)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1785745486)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        idJPEGOptionsFormat JPEGRenderingStyle
        {
            [DispId(1785746003)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785746003)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Like the other enum properties here, it carries only an integer value, with no check on
        /// this side.
        /// </summary>
        idExportRangeOrAllPages JPEGExportRange
        {
            [DispId(1785745985)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785745985)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        idJpegColorSpaceEnum JpegColorSpace
        {
            [DispId(1785742163)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785742163)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        bool AntiAlias
        {
            [DispId(1785741633)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785741633)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Keep this DispId exactly as written. Renaming the property is harmless, but a changed
        /// number binds to a different host member or to none.
        /// </summary>
        bool SimulateOverprint
        {
            [DispId(1383093071)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1383093071)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// A plain double with no range check on this side; whatever is set goes straight to the
        /// host.
        /// </summary>
        double ExportResolution
        {
            [DispId(1785750866)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1785750866)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }
}

#pragma warning restore 1591
