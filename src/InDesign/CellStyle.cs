/*
 * Declares a late-bound COM dispatch interface through which .NET code reads and changes one cell
 * style object owned by a host application. The style covers its name and position, its four
 * insets, its fill, its vertical text placement and a stroke and gap setting set for each cell
 * edge, and it can also be deleted or duplicated. Every call is routed by the DispId on the
 * member, not by its .NET name. Values cross the boundary as VARIANTs typed object, except Name (a
 * BSTR string) and Index (an int). Duplicate returns the same interface, so a copy can be handled
 * with these members.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace InDesign
{
    #region CellStyle Interface

    /// <summary>
    /// ComImport means the runtime never constructs this type itself; it is only a cast target for
    /// COM objects obtained from the host. InterfaceIsIDispatch means there is no vtable layout to
    /// match: every member call becomes an IDispatch Invoke keyed by DispId, so the order of
    /// members here has no effect. DefaultMember("Name") marks Name as the default member for
    /// reflection and late-bound callers.
    /// </summary>
    [ComImport, Guid("95D1FBCF-3ECF-4FE2-B185-57E3A9A37A99"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name")]
    public interface CellStyle
    {
        /// <summary>
        /// ReplacingWith is marshaled as a VARIANT and may be left out. When a C# caller omits an
        /// optional object parameter like this one, it passes Type.Missing, and COM interop sends
        /// that as the marker for a missing argument. So the host sees "no argument", not a null
        /// VARIANT. Passing null explicitly is a different call from omitting the argument. After
        /// Delete succeeds, the interface reference should not be used again.
        /// </summary>
        [DispId(1684368495)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete([MarshalAs(UnmanagedType.Struct)][In, Optional] object ReplacingWith);

        /// <summary>
        /// The returned dispatch pointer is wrapped as another CellStyle, so the copy is reached
        /// through the same DispIds. Its Name, Index and other values are read from the host, not
        /// assumed from the source style.
        /// </summary>
        [DispId(1685418085)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CellStyle Duplicate();

        /// <summary>
        /// Typed object, so whatever VARIANT the host returns reaches the caller unchanged. Nothing
        /// here narrows it to a particular interface, so test its type before casting it.
        /// </summary>
        object AppliedParagraphStyle
        {
            // The getter and setter share one DispId because IDispatch tells a read from a write
            // by the invoke flags, not by the ID. Changing only one of the pair would send reads
            // and writes to different host members.
            [DispId(1886548852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The assigned value is packed into a VARIANT according to its runtime .NET type. The
            // host decides whether that type is acceptable, so a wrong type surfaces as a
            // COMException at this call, not at compile time.
            [DispId(1886548852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopInset
        {
            [DispId(1316189268)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // Setting one inset does not touch the other three; each side is a separate Invoke.
            [DispId(1316189268)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftInset
        {
            [DispId(1316189260)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1316189260)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomInset
        {
            [DispId(1316189250)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1316189250)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightInset
        {
            [DispId(1316189266)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1316189266)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// FillColor holds whatever object the host accepts for a fill. It can be passed on again
        /// without interpretation, but this interface gives no shape for it beyond object.
        /// </summary>
        object FillColor
        {
            [DispId(1718379372)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1718379372)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// FillTint pairs with FillColor but is set through its own DispId. Writing one leaves the
        /// other as it was.
        /// </summary>
        object FillTint
        {
            [DispId(1718185076)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1718185076)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Although the name suggests an on/off setting, the declared type is object. A read yields
        /// a boxed VARIANT value that should be converted, not cast.
        /// </summary>
        object OverprintFill
        {
            [DispId(1870033010)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1870033010)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// FirstBaselineOffset and MinimumFirstBaselineOffset (below) are separate members with
        /// distinct DispIds. Setting one does not set the other.
        /// </summary>
        object FirstBaselineOffset
        {
            [DispId(1180856166)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1180856166)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// VerticalJustification is exchanged as a raw VARIANT. Any named choices the host uses are
        /// not declared here, so callers must supply values the host understands.
        /// </summary>
        object VerticalJustification
        {
            [DispId(1447715180)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1447715180)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// ParagraphSpacingLimit is read and written as an object like the other layout settings.
        /// Any range checking happens only in the host, when the setter's Invoke runs.
        /// </summary>
        object ParagraphSpacingLimit
        {
            [DispId(1347646316)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1347646316)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Uses the same accessor pattern as FirstBaselineOffset, but a different DispId.
        /// </summary>
        object MinimumFirstBaselineOffset
        {
            [DispId(1180856161)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1180856161)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Each of the four edges (left, then top, right and bottom below) has the same eight
        /// properties in the same order: weight, type, color, tint, overprint, gap color, gap tint
        /// and gap overprint, making 32 edge members. When adding or correcting a member, take its
        /// DispId from the host. An ID copied from a sibling block would silently address that
        /// sibling's setting.
        /// </summary>
        object LeftEdgeStrokeWeight
        {
            [DispId(1279421559)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421559)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The stroke type is passed through as an object without interpretation. Valid values are
        /// whatever the host recognises for an edge stroke.
        /// </summary>
        object LeftEdgeStrokeType
        {
            [DispId(1279421555)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421555)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeColor
        {
            [DispId(1279421539)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421539)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeTint
        {
            [DispId(1279421556)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421556)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeOverprint
        {
            [DispId(1279422320)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279422320)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The gap settings (color, tint and overprint) are separate from the stroke's own color,
        /// tint and overprint, so styling a stroke fully can take up to six writes per edge.
        /// </summary>
        object LeftEdgeStrokeGapColor
        {
            [DispId(1279421543)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421543)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeGapTint
        {
            [DispId(1279421537)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421537)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeGapOverprint
        {
            [DispId(1279421552)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421552)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The top-edge block repeats the left-edge layout member for member. Only the DispIds
        /// differ.
        /// </summary>
        object TopEdgeStrokeWeight
        {
            [DispId(1413639287)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639287)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeType
        {
            [DispId(1413639283)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639283)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeColor
        {
            [DispId(1413639267)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639267)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeTint
        {
            [DispId(1413639284)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639284)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeOverprint
        {
            [DispId(1413640048)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413640048)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeGapColor
        {
            [DispId(1413639271)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639271)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeGapTint
        {
            [DispId(1413639265)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639265)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeGapOverprint
        {
            [DispId(1413639280)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639280)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The right-edge block follows the same eight-member layout.
        /// </summary>
        object RightEdgeStrokeWeight
        {
            [DispId(1380084855)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084855)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeType
        {
            [DispId(1380084851)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084851)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeColor
        {
            [DispId(1380084835)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084835)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeTint
        {
            [DispId(1380084852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084852)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeOverprint
        {
            [DispId(1380085616)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380085616)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeGapColor
        {
            [DispId(1380084839)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084839)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeGapTint
        {
            [DispId(1380084833)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084833)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeGapOverprint
        {
            [DispId(1380084848)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084848)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// The bottom-edge block is the last of the four and completes the set of edge properties.
        /// </summary>
        object BottomEdgeStrokeWeight
        {
            [DispId(1111649399)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649399)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeType
        {
            [DispId(1111649395)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649395)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeColor
        {
            [DispId(1111649379)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649379)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeTint
        {
            [DispId(1111649396)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649396)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeOverprint
        {
            [DispId(1111650160)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111650160)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeGapColor
        {
            [DispId(1111649383)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649383)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeGapTint
        {
            [DispId(1111649377)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649377)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// This is the final edge member. Like its siblings it is a VARIANT in both directions.
        /// </summary>
        object BottomEdgeStrokeGapOverprint
        {
            [DispId(1111649392)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649392)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Name uses DispId 0, the standard COM ID for an object's default value. This matches the
        /// DefaultMember attribute on the interface, so late-bound code that asks for the object's
        /// value gets its name.
        /// </summary>
        string Name
        {
            // BStr marshaling turns the host's BSTR into a managed string on read, and a managed
            // string into a BSTR on write. A null string is sent as a null BSTR.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Renaming goes through the same DispId 0 with the put flag. Whether a duplicate or
            // empty name is accepted is decided by the host, which reports a refusal as an
            // exception.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Index has only a getter, so assigning it does not compile. The int crosses as a
        /// four-byte integer VARIANT without a MarshalAs attribute. Its value reflects the style's
        /// current position in the host, so it is not a stable key after other styles are deleted
        /// or duplicated.
        /// </summary>
        int Index
        {
            [DispId(1885955192)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }
    }

    #endregion
}
