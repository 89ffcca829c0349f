/*
 * Describes an open document as a late-bound COM dispatch interface, so each member with a DispId
 * becomes an IDispatch invocation under that id. Most members are read-only getters that return
 * typed collection or preference interfaces, which are themselves COM objects; from these a caller
 * reaches styles, pages, frames, colors and other content. Only ZeroPoint and Label can be written
 * directly. ImportStyles and Close act on the document as a whole, and Save takes one untyped
 * target and returns a Document.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
    [ComImport]
    [Guid("1A5E8DB4-3443-11D1-803C-0060B03C02E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface Document
    {
        /// <summary>
        /// ImportStyles loads styles of the given format from the location named in From. If
        /// GlobalStrategy is omitted, the C# default idLoadAllWithOverwrite is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1768772436)]
        void ImportStyles(
                          [In] idImportFormat Format,
                          [In][MarshalAs(UnmanagedType.BStr)] string From,
                          [In] idGlobalClashResolutionStrategy GlobalStrategy = idGlobalClashResolutionStrategy.idLoadAllWithOverwrite);

        /// <summary>
        /// Saving defaults to idAsk through DefaultParameterValue, and ForceSave defaults to false.
        /// SavingIn and VersionComments have no default, so when they are left out C# sends them as
        /// missing values rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(1668050803)]
        void Close(
                   [In][Optional][DefaultParameterValue(idSaveOptions.idAsk)] idSaveOptions Saving,
                   [In][Optional][MarshalAs(UnmanagedType.Struct)] object SavingIn,
                   [In][Optional][MarshalAs(UnmanagedType.Struct)] object VersionComments,
                   [In] bool ForceSave = false);

        /// <summary>
        /// None of the preference getters declares a setter. Settings can only be reached through
        /// the interfaces they return.
        /// </summary>
        [DispId(1885753200)]
        PreflightOption PreflightOptions { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1886941264)]
        TransparencyPreference TransparencyPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1684238448)]
        DocumentPreference DocumentPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1735553136)]
        GridPreference GridPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1734635632)]
        GuidePreference GuidePreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1768779888)]
        MarginPreference MarginPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1987539056)]
        ViewPreference ViewPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// AllPageItems is typed as Objects, not as PageItems, which the PageItems property further
        /// down returns.
        /// </summary>
        [DispId(1632659305)]
        Objects AllPageItems { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// FullName is read-only and arrives as a BSTR.
        /// </summary>
        [DispId(1718509933)]
        string FullName { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1769174628)]
        bool Saved { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// ZeroPoint is a VARIANT in both directions, so this declaration does not fix its element
        /// type. Callers must convert what they read and pass a value the COM side accepts.
        /// </summary>
        [DispId(2053468783)]
        object ZeroPoint { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [param: In][param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig)] set; }

        /// <summary>
        /// Label is one of the two writable members and is marshalled as a BSTR both ways.
        /// </summary>
        [DispId(1886675303)]
        string Label { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig)] set; }

        [DispId(1884320358)]
        WatermarkPreference WatermarkPreferences { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Parent is typed as Application, letting callers step from the document up to the object
        /// that owns it.
        /// </summary>
        [DispId(1885434469)]
        Application Parent { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Index is read-only. Nothing in this declaration says whether it counts from zero or one.
        /// </summary>
        [DispId(1885955192)]
        int Index { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        [DispId(1935166796)]
        XMLElements XMLElements { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1718382451)]
        Stories Stories { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Paragraph, character, table and cell styles each come as a pair of getters, one for the
        /// styles and one for their groups. TextVariables and StrokeStyles have no group getter.
        /// </summary>
        [DispId(1349743731)]
        ParagraphStyleGroups ParagraphStyleGroups { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1131639923)]
        CharacterStyleGroups CharacterStyleGroups { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1668510835)]
        CharacterStyles CharacterStyles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1886614643)]
        ParagraphStyles ParagraphStyles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1414947634)]
        TextVariables TextVariables { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1416852595)]
        TableStyles TableStyles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1416065139)]
        TableStyleGroups TableStyleGroups { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// A caller can create a cell style through the returned collection's Add.
        /// </summary>
        [DispId(1667461996)]
        CellStyles CellStyles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1181184115)]
        CellStyleGroups CellStyleGroups { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1400132467)]
        StrokeStyles StrokeStyles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Pages, Spreads and MasterSpreads are three separate collections, each returned through
        /// its own getter.
        /// </summary>
        [DispId(1885431667)]
        Pages Pages { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1886545011)]
        Spreads Spreads { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1885959283)]
        PageItems PageItems { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1919247219)]
        Rectangles Rectangles { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1954047603)]
        TextFrames TextFrames { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1935896179)]
        Sections Sections { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1836281971)]
        MasterSpreads MasterSpreads { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1819175795)]
        Links Links { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1819898483)]
        Layers Layers { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1735553139)]
        Groups Groups { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1937204083)]
        Swatches Swatches { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// The returned collection's Add creates a color. Swatches and Gradients are reached
        /// through separate getters.
        /// </summary>
        [DispId(1668051571)]
        Colors Colors { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1735550067)]
        Gradients Gradients { [MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Save takes its target as a plain object with no marshalling attribute and returns a
        /// Document.
        /// </summary>
        Document Save(object To);
    }
}
