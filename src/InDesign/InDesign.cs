/*
 * Declares COM dispatch interfaces that let managed code drive a host application's scripting
 * objects: PDF and PNG export preferences, pages and their items, paragraphs and paragraph styles,
 * and preflight profiles and processes. Every interface is IDispatch-only, so a call goes through
 * IDispatch::Invoke with the member's DispId, and those numbers, not the member order, must match
 * the server. Collection interfaces share one shape: a VARIANT-indexed default indexer that
 * returns an untyped IDispatch object, IEnumerable for foreach, and mostly a Count. Objects are
 * runtime-callable wrappers, so property sets change live state in the host application rather
 * than a local copy.
 */
namespace InDesign
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds the PDF export page range. It is one VARIANT-typed property, so no page-range type is
    /// fixed on the managed side.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("496F0BE0-7834-11D2-AAF0-00C04FA37726")]
    public interface PDFExportPreference
    {
        /// <summary>
        /// Marshaled as a VARIANT in both directions, so the getter may return whatever value type
        /// the server stored.
        /// </summary>
        object PageRange
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885566073)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885566073)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// DefaultMember("Name") pairs with DispId 0 on Name, which is DISPID_VALUE, so the name is the
    /// object's default value for late-bound callers.
    /// </summary>
    [ComImport, Guid("A3736549-4F5C-11D2-AB07-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name")]
    public interface PDFExportPreset
    {
        /// <summary>
        /// Shares DispId 0 with the default member, so reading the preset itself by value yields
        /// this string.
        /// </summary>
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Presets are reached through the indexer, enumeration or FirstItem.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("A373654A-4F5C-11D2-AB07-00C04FA349C7")]
    public interface PDFExportPresets : IEnumerable
    {
        /// <summary>
        /// Uses the same DispId as every other Count in this file, so a single dispatch number
        /// serves all the collections here.
        /// </summary>
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        /// <summary>
        /// The index is a VARIANT, so any key type the server accepts can be passed. The result
        /// comes back as a plain IDispatch object, which the caller casts to the interface it
        /// expects.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Returns an IDispatch object like the indexer does, so it also needs a cast before typed
        /// use.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1718186611)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object FirstItem();
    }

    /// <summary>
    /// Settings for PNG export. The enum properties marshal as their underlying integer values, so
    /// the enum members must keep the server's numbering.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("08DA1FAA-956A-4321-A60A-ED424D95DA0E")]
    public interface PNGExportPreference
    {
        /// <summary>
        /// Paired with PageString below, which carries the page text as a BSTR.
        /// </summary>
        idPNGExportRangeEnum PNGExportRange
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886278209)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886278209)]
            [param: In]
            set;
        }
        string PageString
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785745486)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785745486)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        bool ExportingSpread
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785747539)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785747539)]
            [param: In]
            set;
        }
        idPNGQualityEnum PNGQuality
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886277713)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886277713)]
            [param: In]
            set;
        }
        /// <summary>
        /// A double that is passed to the server unchanged. No range is checked on the managed
        /// side.
        /// </summary>
        double ExportResolution
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785750866)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1785750866)]
            [param: In]
            set;
        }
        idPNGColorSpaceEnum PNGColorSpace
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886274387)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886274387)]
            [param: In]
            set;
        }
        /// <summary>
        /// A plain bool property, read and written directly with no conversion on the managed side.
        /// </summary>
        bool TransparentBackground
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1413639015)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1413639015)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// A page exposes only getters here, so it cannot be changed through these properties. Any
    /// changes go through the returned sub-objects.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("49173ED6-8B86-11D1-8065-0060B03C02E4"), DefaultMember("Name")]
    public interface Page
    {
        MarginPreference MarginPreferences { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1768779888)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        Section AppliedSection { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1399734628)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        int DocumentOffset { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1145270118)] get; }
        /// <summary>
        /// Unlike PageItems, this is returned as a VARIANT object rather than a typed interface, so
        /// the caller must inspect or cast it.
        /// </summary>
        object MasterPageItems { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1836083059)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        int Id { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1229201440)] get; }
        PageItems PageItems { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885959283)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        Guides Guides { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1734960243)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("D7D2C131-D321-11D1-AAA2-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PageItems : IEnumerable
    {
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        /// <summary>
        /// Items come back as IDispatch objects, so the caller must cast each one, with no common
        /// page-item type given.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Adds pages through Add, and reads existing pages through the indexer, Count or enumeration.
    /// </summary>
    [ComImport, Guid("49173ED7-8B86-11D1-8065-0060B03C02E4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Pages : IEnumerable
    {
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        /// <summary>
        /// When At is omitted, idUnknown is sent. When Reference is omitted, C# passes Type.Missing
        /// for this COM parameter, which marshals as a missing argument, so the server picks its
        /// own placement.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)] [return: MarshalAs(UnmanagedType.Interface)]
        Page Add([In, Optional, DefaultParameterValue(idLocationOptions.idUnknown)] idLocationOptions At, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Reference);
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [ComImport, Guid("EE96407B-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Paragraph
    {
        /// <summary>
        /// The applied style is a VARIANT, so it can hold whatever value the server returns or
        /// accepts for a style.
        /// </summary>
        object AppliedParagraphStyle
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886548852)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1886548852)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Name has DispId 0 and is also the DefaultMember, so the style's default value is its name.
    /// </summary>
    [ComImport, Guid("496F0BE1-7834-11D2-AAF0-00C04FA37726"), DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ParagraphStyle
    {
        /// <summary>
        /// ReplacingWith is optional. Omitted, it reaches the server as a missing argument, and the
        /// server decides what replaces the deleted style's uses. This shares its DispId with
        /// PreflightProfile.Delete.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1684368495)]
        void Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object ReplacingWith);
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// A plain collection of groups, reached only through the indexer, Count and enumeration.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("736A624E-CA83-46C8-A626-4F6DD4CCFBE0")]
    public interface ParagraphStyleGroups : IEnumerable
    {
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [ComImport, Guid("496F0BE2-7834-11D2-AAF0-00C04FA37726"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ParagraphStyles : IEnumerable
    {
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Has no Count, so callers size it by enumerating or by indexing until the server reports an
    /// error.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE96407C-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Paragraphs : IEnumerable
    {
        /// <summary>
        /// Each result is an IDispatch object that the caller casts to Paragraph.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// The working profile is a VARIANT, so the value type is whatever the server gives or accepts.
    /// </summary>
    [ComImport, Guid("DA059773-68F3-4D85-AE97-5590A3821E34"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PreflightOption
    {
        /// <summary>
        /// Shares the VARIANT marshaling used by PageRange and AppliedParagraphStyle.
        /// </summary>
        object PreflightWorkingProfile
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885755216)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1885755216)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// A running preflight check. One path through these types is to create a process with
    /// PreflightProcesses.Add, call WaitForProcess, and then read ProcessResults.
    /// </summary>
    [ComImport, Guid("FED458F5-51C2-4046-B14F-924967F8ABE0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PreflightProcess
    {
        /// <summary>
        /// WaitTime is optional and is marshaled as a VARIANT. The bool returned is the server's
        /// answer about the wait.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1349670736)]
        bool WaitForProcess([In, Optional, MarshalAs(UnmanagedType.Struct)] object WaitTime);
        /// <summary>
        /// Read-only BSTR text produced by the server for the process.
        /// </summary>
        string ProcessResults { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1349546578)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        object TargetObject { get; }
    }

    /// <summary>
    /// Collection that also creates processes: Add takes the document and profile as typed
    /// interfaces, not VARIANTs.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("9DF9D22D-42BD-44B5-ADCC-C42FD947E769")]
    public interface PreflightProcesses : IEnumerable
    {
        /// <summary>
        /// PreflightOptions is an optional VARIANT. Omitted, it reaches the server as a missing
        /// argument, so the server applies its defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668441452)] [return: MarshalAs(UnmanagedType.Interface)]
        PreflightProcess Add([In, MarshalAs(UnmanagedType.Interface)] Document TargetObject, [In, MarshalAs(UnmanagedType.Interface)] PreflightProfile AppliedProfile, [In, Optional, MarshalAs(UnmanagedType.Struct)] object PreflightOptions);
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// A named profile that can be deleted, updated or saved. Name at DispId 0 is its default
    /// member.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("6A61125E-F75F-4B40-A987-846C18D82DB4"), DefaultMember("Name")]
    public interface PreflightProfile
    {
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1684368495)]
        void Delete();
        /// <summary>
        /// Using is optional. Omitted, the server chooses the source for the update.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1970300020)]
        void Update([In, Optional, MarshalAs(UnmanagedType.Struct)] object Using);
        /// <summary>
        /// The target is passed as a BSTR string exactly as given. It is not checked on the managed
        /// side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1935767141)]
        void Save([In, MarshalAs(UnmanagedType.BStr)] string To);
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Profiles are read through the same indexer, Count and enumeration pattern as the other
    /// collections.
    /// </summary>
    [ComImport, Guid("D70FBB1B-B7E4-4ED8-982E-DBA0FCA64E22"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PreflightProfiles : IEnumerable
    {
        /// <summary>
        /// Same shared Count DispId, so it is dispatched exactly like the other collections'
        /// counts.
        /// </summary>
        int Count { [MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)] get; }
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
