/*
 * Declares late-bound IDispatch interfaces for the host application, its preference objects, open
 * documents, document presets, fonts and gradients. Each one is tied to the host only by its Guid.
 * The collection interfaces derive from IEnumerable so they can be walked with foreach, expose an
 * object-typed indexer, mostly a Count, and an Add where creation is offered. Unlike the cell
 * style interfaces, no member here carries a DispId attribute.
 */
namespace InDesign
{
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The application object that documents return as their Parent. Its members are those of _Application.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("60D6AABF-D275-4048-8A29-E0B821813FBD")]
    public interface Application : _Application
    {
        /// <summary>
        /// The three preference objects are get-only, so settings are changed on the returned
        /// object rather than by replacing it.
        /// </summary>
        ViewPreference ViewPreferences { get; }
        GuidePreference GuidePreferences { get; }
        LinkingPreference LinkingPreferences { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("9FF12D5B-A53F-426D-9B81-DFE151CE3604")]
    public interface LinkingPreference
    {
        /// <summary>
        /// Both link checks are plain read/write booleans, with no VARIANT conversion needed.
        /// </summary>
        bool CheckLinksAtOpen { get; set; }
        bool FindMissingLinksAtOpen { get; set; }
    }

    /// <summary>
    /// The open documents, 1-based.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("AC37EA79-6F9A-49B9-8B9B-47B73B265215")]
    public interface Documents : IEnumerable
    {
        int Count { get; }
        /// <summary>
        /// Index is typed object so it passes through as a VARIANT, and the untyped result must be
        /// cast by the caller, for example to Document.
        /// </summary>
        object this[object Index] { get; }
        /// <summary>
        /// Both parameters are optional, so a plain Add() asks for a shown window and passes a null
        /// preset.
        /// </summary>
        Document Add(bool ShowingWindow = true, object DocumentPreset = null);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("5301B1F6-B178-42AC-858B-34C1597D1CAC")]
    public interface DocumentPresets : IEnumerable
    {
        object this[object Index] { get; }
        /// <summary>
        /// Add takes no arguments, so the new preset's sizes are set afterwards through its
        /// properties, and Delete removes it again.
        /// </summary>
        DocumentPreset Add();
    }

    /// <summary>
    /// Page size, margins, bleed and slug of new documents. Measurements go through as VARIANTs.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C2205B88-6F0E-4AAC-8CA9-7F286D737348")]
    public interface DocumentPreset
    {
        string Name { get; set; }
        /// <summary>
        /// ColumnCount is the only int among the layout values; the gutter, like every other size
        /// in this preset, is object-typed.
        /// </summary>
        int ColumnCount { get; set; }
        object ColumnGutter { get; set; }
        idPageOrientation PageOrientation { get; set; }
        object PageWidth { get; set; }
        object PageHeight { get; set; }
        object Top { get; set; }
        object Bottom { get; set; }
        object Left { get; set; }
        object Right { get; set; }
        object DocumentBleedTopOffset { get; set; }
        object DocumentBleedBottomOffset { get; set; }
        object DocumentBleedInsideOrLeftOffset { get; set; }
        object DocumentBleedOutsideOrRightOffset { get; set; }
        object SlugTopOffset { get; set; }
        object SlugBottomOffset { get; set; }
        object SlugInsideOrLeftOffset { get; set; }
        object SlugRightOrOutsideOffset { get; set; }
        void Delete();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("5555C753-DE46-407E-AB5A-16ECEEACD86B")]
    public interface DocumentPreference
    {
        object PageWidth { get; set; }
        object PageHeight { get; set; }
        /// <summary>
        /// StartPageNumber and the two shuffle flags are typed int and bool, unlike the
        /// object-typed page sizes above them.
        /// </summary>
        int StartPageNumber { get; set; }
        bool AllowPageShuffle { get; set; }
        bool PreserveLayoutWhenShuffling { get; set; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("86F298BE-7317-4D8C-A610-E13690F45D16")]
    public interface GridPreference
    {
        object BaselineStart { get; set; }
        object BaselineDivision { get; set; }
        /// <summary>
        /// The relative option is an enum, while the start and division are object-typed
        /// measurements.
        /// </summary>
        idBaselineGridRelativeOption BaselineGridRelativeOption { get; set; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3F3D8D8F-A8CD-463A-AF75-AD5D3477B214")]
    public interface Fonts : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("FAE990CC-6FD8-49DF-AD85-BE48D28CCD72")]
    public interface Font
    {
        /// <summary>
        /// All three Font members are get-only, so fonts can be read but not renamed through this
        /// interface.
        /// </summary>
        string FontFamily { get; }
        string FontStyleName { get; }
        string Name { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("897AB622-106D-41F3-B664-98D2E5C94385")]
    public interface Gradients : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        /// <summary>
        /// Add returns a typed Gradient, unlike the object-typed indexer, so its Name can be set
        /// straight away.
        /// </summary>
        Gradient Add();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D4F9001B-C3CA-49D8-B4AB-189E01B83D11")]
    public interface Gradient
    {
        string Name { get; set; }
        /// <summary>
        /// GradientStops can only be read; individual stops come from its indexer, and their
        /// StopColor is object-typed.
        /// </summary>
        GradientStops GradientStops { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("31196C9C-100D-40AE-8AA1-5306B59A0466")]
    public interface GradientStops : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("22ED45C3-5B89-4981-9FB3-3DD32F2B9A52")]
    public interface GradientStop
    {
        object StopColor { get; set; }
    }

    /// <summary>
    /// Tint and HyperlinkTextDestination declare no members, so holding one gives a typed handle
    /// with nothing to call through it.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("727250E4-C76D-4E87-8108-9914127BF878")]
    public interface Tint
    {
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("ABF1223F-A034-4110-BD09-ACAAB14083DA")]
    public interface HyperlinkTextDestination
    {
    }
}
