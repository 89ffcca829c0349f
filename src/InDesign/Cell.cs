/*
 * Declares a COM interop view of a table cell in a host application's object model, exposed
 * through IDispatch late binding. Callers read and write the cell's text insets, fill, baseline
 * and vertical layout, the stroke settings of each of its four edges, and its applied cell style,
 * and they get the cell's nested tables, text and paragraphs as further COM collection interfaces.
 * Each property is a single dispatch call into the host, keyed by its DispId, so nothing is cached
 * on the .NET side and every read reflects the host's current state.
 */
namespace InDesign
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity used when a COM object is cast to this type, so it must
    /// match the host's type library. Because the interface is IDispatch-based, members are reached
    /// through Invoke by DispId, which means their declaration order here does not affect binding.
    /// </summary>
    [Guid("2AEDEE08-3B9C-43A1-8D17-E51098755F02")]
    [DefaultMember("Name")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Cell
    {
        /// <summary>
        /// Read-only; with no setter, assigning it does not compile. The getter marshals a COM
        /// interface pointer as the Tables collection of tables nested inside this cell.
        /// </summary>
        Tables Tables
        {
            // In each property here the get and set carry the same DispId, so the host tells a
            // read from a write by the kind of Invoke call, not by the number.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1415736435)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Declared object and marshaled as a VARIANT, so the value's runtime type is whatever the
        /// host returns or accepts. Callers should check that type before casting rather than
        /// assuming a double. The other three insets follow the same pattern.
        /// </summary>
        object TopInset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189268)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The value passed in is converted to a VARIANT on the way out. A type the host
            // rejects fails inside the host call rather than at compile time.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189268)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftInset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189260)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189260)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomInset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189250)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189250)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightInset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189266)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1316189266)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// A VARIANT, so the interface does not fix what kind of value describes the color. Any
        /// reference returned belongs to the host's object model and stays valid only as long as
        /// the host keeps it.
        /// </summary>
        object FillColor
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1718379372)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1718379372)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Unlike the VARIANT-typed properties, this is a plain double, so the compiler enforces
        /// the numeric type and no cast is needed on read.
        /// </summary>
        double FillTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1718185076)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1718185076)]
            [param: In]
            set;
        }

        /// <summary>
        /// A .NET bool; the interop layer converts it to and from the COM boolean form that crosses
        /// the dispatch call.
        /// </summary>
        bool OverprintFill
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1870033010)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1870033010)]
            [param: In]
            set;
        }

        /// <summary>
        /// Typed as an enum, so values cross the boundary as their underlying integers. An integer
        /// cast to the enum that the host does not recognize still compiles and is only rejected by
        /// the host.
        /// </summary>
        idFirstBaseline FirstBaselineOffset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1180856166)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1180856166)]
            [param: In]
            set;
        }

        /// <summary>
        /// Enum-typed like FirstBaselineOffset, with the same integer marshaling and the same risk
        /// from unchecked casts.
        /// </summary>
        idVerticalJustification VerticalJustification
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1447715180)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1447715180)]
            [param: In]
            set;
        }

        /// <summary>
        /// VARIANT-typed, so a caller reading it must check the returned runtime type before using
        /// it as a number.
        /// </summary>
        object ParagraphSpacingLimit
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1347646316)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1347646316)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Also a VARIANT, unlike FirstBaselineOffset above, which is enum-typed; the two
        /// properties must be handled with different types.
        /// </summary>
        object MinimumFirstBaselineOffset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1180856161)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1180856161)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The left edge has six stroke settings: weight and type as VARIANTs, the two tints as
        /// doubles, and the two overprint flags as bools. The top, right and bottom edges below
        /// repeat this shape with their own DispIds, so code that loops over edges has to name each
        /// property explicitly.
        /// </summary>
        object LeftEdgeStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421559)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421559)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Like weight, the stroke type is an object, so the interface does not say whether it
        /// holds a reference or a name; check the runtime type before casting.
        /// </summary>
        object LeftEdgeStrokeType
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421555)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421555)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        double LeftEdgeStrokeTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421556)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421556)]
            [param: In]
            set;
        }

        bool LeftEdgeStrokeOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279422320)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279422320)]
            [param: In]
            set;
        }

        /// <summary>
        /// The gap settings are separate from the main stroke tint and overprint, so changing one
        /// does not change the other through this interface.
        /// </summary>
        double LeftEdgeStrokeGapTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421537)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421537)]
            [param: In]
            set;
        }

        bool LeftEdgeStrokeGapOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421552)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1279421552)]
            [param: In]
            set;
        }

        /// <summary>
        /// The top edge mirrors the left edge's six settings and types.
        /// </summary>
        object TopEdgeStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639287)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639287)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeType
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639283)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639283)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        double TopEdgeStrokeTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639284)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639284)]
            [param: In]
            set;
        }

        bool TopEdgeStrokeOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413640048)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413640048)]
            [param: In]
            set;
        }

        double TopEdgeStrokeGapTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639265)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639265)]
            [param: In]
            set;
        }

        bool TopEdgeStrokeGapOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639280)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1413639280)]
            [param: In]
            set;
        }

        /// <summary>
        /// The right edge mirrors the left edge's six settings and types.
        /// </summary>
        object RightEdgeStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084855)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084855)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeType
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084851)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084851)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        double RightEdgeStrokeTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084852)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084852)]
            [param: In]
            set;
        }

        bool RightEdgeStrokeOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380085616)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380085616)]
            [param: In]
            set;
        }

        double RightEdgeStrokeGapTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084833)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084833)]
            [param: In]
            set;
        }

        bool RightEdgeStrokeGapOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084848)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1380084848)]
            [param: In]
            set;
        }

        /// <summary>
        /// The bottom edge mirrors the left edge's six settings and types.
        /// </summary>
        object BottomEdgeStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649399)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649399)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeType
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649395)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649395)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        double BottomEdgeStrokeTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649396)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649396)]
            [param: In]
            set;
        }

        bool BottomEdgeStrokeOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111650160)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111650160)]
            [param: In]
            set;
        }

        double BottomEdgeStrokeGapTint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649377)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649377)]
            [param: In]
            set;
        }

        /// <summary>
        /// The last of the twenty-four edge properties; each edge has the same six members.
        /// </summary>
        bool BottomEdgeStrokeGapOverprint
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649392)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1111649392)]
            [param: In]
            set;
        }

        /// <summary>
        /// A VARIANT, so the returned style object or identifier comes back as an object and must
        /// be checked before casting. Writing it is a single host call, and what that does to
        /// existing cell overrides is decided by the host, not here.
        /// </summary>
        object AppliedCellStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1885565812)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1885565812)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Read-only, marshaled as a COM interface pointer like Tables. Each access makes a new
        /// dispatch call, so callers iterating it repeatedly should keep the returned reference.
        /// </summary>
        Texts Texts
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1954051187)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Read-only collection of the cell's paragraphs, obtained the same way as Texts and
        /// subject to the same per-access call cost.
        /// </summary>
        Paragraphs Paragraphs
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1885434483)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
