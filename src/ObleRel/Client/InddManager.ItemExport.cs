/*
 * Exports a document, spread, page or single page item through the InDesign COM object model into
 * the formats whose bits are set in export. Before exporting, layers listed in layerNotPrintable
 * are made printable, or every layer when the list holds "*". Their names are recorded so the
 * finally block can switch them back even if the export fails. The caller's Export object has its
 * ranges forced to All around the export calls in most branches and restored afterwards. Spreads
 * recurse page by page into temporary JPEGs that are merged, and onlyItem copies the item into a
 * temporary document sized to it.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using InDesign;

#endregion

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Each format flag is tested on its own, so one call can write several outputs from the
        /// same fileName, in the order PDF, JPG, PNG, IDMS. preset goes to ExportItemToPdf and, in
        /// the onlyItem branch, also names the document preset that is deleted and recreated.
        /// </summary>
        public static void ExportItem(Document document, dynamic item, string fileName, idExport export = (idExport.idPDF | idExport.idJPG), string preset = null, bool onlyItem = false, Watermark watermark = null, Export exportParameter = null, string layerNotPrintable = null)
        {
            // Only layers that this call switched from non-printable to printable go here, so the
            // finally block never turns off a layer the user had already made printable.
            var layersChanged = new List<string>();
            try
            {
                dynamic app = document.Parent;

                #region Export Layer With State Not Printable

                if (!string.IsNullOrEmpty(layerNotPrintable))
                {
                    // Names are split on commas without trimming, so "A, B" looks up a layer named
                    // " B" with a leading space.
                    string[] layers = layerNotPrintable.Split(',');

                    // A "*" anywhere in the list selects every layer, and the other names are then
                    // ignored.
                    if (layers.Any(l => l == "*"))
                    {
                        dynamic layersItem = document.Layers;
                        int nbLayer = layersItem.Count;
                        // InDesign collections are 1-based, hence the loop from 1 to Count
                        // inclusive.
                        for (int i = 1; i <= nbLayer; i++)
                        {
                            dynamic layer = layersItem[i];

                            if (!layer.Printable)
                            {
                                layer.Printable = true;
                                layersChanged.Add(layer.Name);
                            }
                            Marshal.FinalReleaseComObject(layer);
                        }

                        Marshal.FinalReleaseComObject(layersItem);
                    }
                    else
                    {
                        foreach (string currentLayer in layers)
                        {
                            // Names with no matching layer are skipped. As above, only a layer that
                            // was not printable is recorded, to be set back after the export.
                            dynamic layer = LayerByName(document, currentLayer);

                            if (layer != null)
                            {
                                if (!layer.Printable)
                                {
                                    layer.Printable = true;
                                    layersChanged.Add(layer.Name);
                                }
                                Marshal.FinalReleaseComObject(layer);
                            }
                        }
                    }
                }
                #endregion

                // A fresh Export is created when none is passed, so the save and restore of its
                // ranges below always has an object to work on.
                if (exportParameter == null)
                    exportParameter = new Export();

                if (item is Document)
                {
                    Log.Trace("ExportItem - Item is Document");
                    if (watermark != null)
                        watermark.SetWatermark(document, watermark);

                    // exportParameter may be the caller's own object. Its ranges are saved, forced
                    // to All for a whole-document export, and then put back so the caller sees its
                    // original values.
                    var oldRangeExport = exportParameter.ExportRange;
                    var oldPngRangeExport = exportParameter.PngExportRange;

                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;

                    if ((export & idExport.idPDF) == idExport.idPDF)
                        ExportItemToPdf(document, item, fileName, preset);
                    if ((export & idExport.idJPG) == idExport.idJPG)
                        ExportItemToJpg(document, item, fileName, exportParameter: exportParameter);
                    if ((export & idExport.idPNG) == idExport.idPNG)
                        ExportItemToPng(document, item, fileName, exportParameter: exportParameter);
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                        ExportItemToIdms(document, item, fileName);

                    exportParameter.ExportRange = oldRangeExport;
                    exportParameter.PngExportRange = oldPngRangeExport;

                    if (watermark != null)
                        watermark.UnsetWatermark(document);
                }
                else if (item is Spread)
                {
                    Log.Trace("ExportItem - Item is Spread");
                    Pages pages = item.Pages;

                    // Pages are 1-based and the array is 0-based: page 1 of a two-page spread goes
                    // to imgList[0] and page 2 to imgList[1].
                    string[] imgList = new string[pages.Count];
                    for (int pageIndex = 1; pageIndex <= pages.Count; pageIndex++)
                    {
                        // Each page gets its own random temporary path with a .jpg extension. The
                        // recursive call sees a Page and takes the Page branch, and because
                        // layerNotPrintable is not passed, layers are handled only by this outer
                        // call.
                        string randomPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                        randomPath = Path.ChangeExtension(randomPath, ".jpg");

                        ExportItem(document, pages[pageIndex], randomPath, export, preset, onlyItem, watermark, exportParameter);

                        imgList[pageIndex - 1] = randomPath;
                    }

                    Marshal.FinalReleaseComObject(pages);

                    // Combine all images selected in result
                    var result = CombineBitmap(imgList, true, false);
                    // The merged image is always saved as JPEG. .jpg is added only when fileName
                    // has no extension, so an existing extension is kept unchanged.
                    if (!Path.HasExtension(fileName))
                        fileName = Path.ChangeExtension(fileName, ".jpg");
                    result.Save(fileName, ImageFormat.Jpeg);
                    // Destroy images
                    foreach (string s in imgList)
                        File.Delete(s);
                    result.Dispose();
                    result = null;
                }
                else if (item is Page)
                {
                    Log.Trace("ExportItem - Item is Page");
                    if (watermark != null)
                        watermark.SetWatermark(document, watermark);

                    // The page is picked by this name inside a whole-document export. With prefix
                    // "A" and page name "3", the name is "A3" when IncludeSectionPrefix is false;
                    // when it is true, only "3" is used.
                    string name = string.Format("{0}{1}", (string) (!item.AppliedSection.IncludeSectionPrefix ? item.AppliedSection.SectionPrefix : ""), (string) item.Name);

                    // This branch passes exportParameter through without forcing its ranges to
                    // All, so the page name decides what is exported.
                    if ((export & idExport.idPDF) == idExport.idPDF)
                        ExportItemToPdf(document, document, fileName, preset, name);
                    if ((export & idExport.idJPG) == idExport.idJPG)
                        ExportItemToJpg(document, document, fileName, name, exportParameter);
                    if ((export & idExport.idPNG) == idExport.idPNG)
                        ExportItemToPng(document, document, fileName, name, exportParameter);
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                        ExportItemToIdms(document, document, fileName);

                    if (watermark != null)
                        watermark.UnsetWatermark(document);
                }
                else if (onlyItem)
                {
                    Log.Trace("ExportItem - Item is Unknow - onlyItem is true");
                    // InDesign bounds are [top, left, bottom, right]. With bounds [20, 10, 120,
                    // 60], height is 100 and width 50, giving a portrait page of 120 by 70 with
                    // the 10-unit bleed on each side.
                    var itemBound = item.VisibleBounds;
                    double height = itemBound[2] - itemBound[0];
                    double width = itemBound[3] - itemBound[1];
                    double bleed = 10;

                    dynamic documentPreset = null;
                    // Looking up a missing preset by name throws; that is logged and ignored. A
                    // preset with the same name is deleted so that the new one carries exactly the
                    // settings below.
                    try
                    {
                        documentPreset = app.DocumentPresets[preset];
                    }
                    catch
                    {
                        Log.Info(string.Format("Preset {0} not found", preset));
                    }

                    if (documentPreset != null)
                        documentPreset.Delete();

                    documentPreset = app.DocumentPresets.Add();
                    documentPreset.ColumnCount = 1;
                    documentPreset.Name = preset;
                    documentPreset.ColumnGutter = 0;
                    documentPreset.DocumentBleedBottomOffset = 0;
                    documentPreset.DocumentBleedInsideOrLeftOffset = 0;
                    documentPreset.DocumentBleedOutsideOrRightOffset = 0;
                    documentPreset.DocumentBleedTopOffset = 0;
                    documentPreset.Left = 0;
                    // Equal height and width fall through to landscape.
                    if (height > width)
                        documentPreset.PageOrientation = idPageOrientation.idPortrait;
                    else
                        documentPreset.PageOrientation = idPageOrientation.idLandscape;
                    documentPreset.Right = 0;
                    documentPreset.SlugBottomOffset = 0;
                    documentPreset.SlugInsideOrLeftOffset = 0;
                    documentPreset.SlugRightOrOutsideOffset = 0;
                    documentPreset.SlugTopOffset = 0;
                    documentPreset.Top = 0;
                    documentPreset.Bottom = 0;
                    documentPreset.PageHeight = height + bleed*2;
                    documentPreset.PageWidth = width + bleed*2;

                    dynamic newDoc = app.Documents.Add(true, documentPreset);
                    var marginPref = newDoc.MarginPreferences;
                    marginPref.Left = 0;
                    marginPref.Right = 0;
                    marginPref.Top = 0;
                    marginPref.Bottom = 0;
                    marginPref.ColumnCount = 1;
                    Marshal.FinalReleaseComObject(marginPref);
                    // The copy is placed so that it sits on the new document's baseline grid in
                    // the same phase as in the source. With division 12, start 36 and item top
                    // 100, the offset 64 leaves a remainder of 4, so itemTopPosition is 6.
                    var baselineInterval = (double) document.GridPreferences.BaselineDivision;
                    var itemBaselineOffset = itemBound[0] - document.GridPreferences.BaselineStart;
                    var itemTopPosition = (double) (bleed - itemBaselineOffset%baselineInterval);
                    double itemTop;
                    // A negative position means the remainder exceeds the bleed. With division 24
                    // and remainder 15, the position is -5, so bleed grows to 15, the grid starts
                    // at 0 and the page is enlarged to keep the item's phase. An item above the
                    // grid start gives a negative C# remainder, which makes the position larger
                    // than the bleed instead.
                    if (itemTopPosition < 0)
                    {
                        bleed = bleed - itemTopPosition;
                        itemTop = 0;
                        newDoc.DocumentPreferences.PageHeight = height + bleed*2;
                        newDoc.DocumentPreferences.PageWidth = width + bleed*2;
                    }
                    else
                    {
                        itemTop = itemTopPosition;
                    }
                    
                    newDoc.GridPreferences.BaselineDivision = baselineInterval;
                    newDoc.GridPreferences.BaselineStart = itemTop;
                    // The duplicate lands on the new document's only page and is moved so that its
                    // top-left corner sits at (bleed, bleed), inside the bleed margin computed
                    // above.
                    var newItem = item.Duplicate(newDoc.Pages[1]);
                    newItem.Move(new[] {bleed, bleed});
                    Marshal.FinalReleaseComObject(newItem);

                    if (watermark != null)
                        watermark.SetWatermark(newDoc, watermark);

                    var oldRangeExport = exportParameter.ExportRange;
                    var oldPngRangeExport = exportParameter.PngExportRange;

                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;

                    if ((export & idExport.idPDF) == idExport.idPDF)
                        ExportItemToPdf(newDoc, newDoc, fileName, preset);
                    if ((export & idExport.idJPG) == idExport.idJPG)
                        ExportItemToJpg(newDoc, newDoc, fileName, exportParameter: exportParameter);
                    if ((export & idExport.idPNG) == idExport.idPNG)
                        ExportItemToPng(newDoc, newDoc, fileName, exportParameter: exportParameter);
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                        ExportItemToIdms(newDoc, newDoc, fileName);

                    exportParameter.ExportRange = oldRangeExport;
                    exportParameter.PngExportRange = oldPngRangeExport;

                    // The temporary document is closed unsaved and its preset deleted, so neither
                    // stays open in the application after the export.
                    newDoc.Close(idSaveOptions.idNo);
                    Marshal.FinalReleaseComObject(newDoc);

                    documentPreset.Delete();
                    Marshal.FinalReleaseComObject(documentPreset);
                }
                else
                {
                    Log.Trace("ExportItem - Item is Unknow");
                    dynamic toExport = null;
                    bool unGroup = false;
                    bool grouped = false;
                    
                    // A PageItems collection with no items exports the whole document. A single
                    // item is exported directly, and several items are grouped temporarily so they
                    // export as one object.
                    if (item is PageItems)
                    {
                        if (item.Count == 0)
                        {
                            toExport = document;
                        }
                       else if (item.Count == 1)
                        {
                            toExport = item[1];
                        }
                        else
                        {
                           
                            toExport = document.Groups.Add(item);
                            grouped = true;
                        }
                        unGroup = true;
                    }
                    else
                    {
                        toExport = item;
                        unGroup = false;
                    }

                    if (watermark != null)
                        watermark.SetWatermark(document, watermark);

                    var oldRangeExport = exportParameter.ExportRange;
                    var oldPngRangeExport = exportParameter.PngExportRange;

                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;

                    if ((export & idExport.idPDF) == idExport.idPDF)
                        ExportItemToPdf(document, toExport, fileName, preset);
                    if ((export & idExport.idJPG) == idExport.idJPG)
                        ExportItemToJpg(document, toExport, fileName,  exportParameter: exportParameter);
                    if ((export & idExport.idPNG) == idExport.idPNG)
                        ExportItemToPng(document, toExport, fileName,  exportParameter: exportParameter);
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                        ExportItemToIdms(document, toExport, fileName);

                    // The group created above is taken apart again, and the caller's document
                    // reference is never released here.
                    if (grouped) toExport.Ungroup();
                    // Casting to object compares references rather than dispatching ==
                    // dynamically. An item taken from a collection is released, unless the
                    // empty-collection case substituted the document.
                    if (unGroup && (object)toExport != (object)document) Marshal.FinalReleaseComObject(toExport);

                    exportParameter.ExportRange = oldRangeExport;
                    exportParameter.PngExportRange = oldPngRangeExport;

                    if (watermark != null)
                        watermark.UnsetWatermark(document);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers receive no exception and some
                // requested outputs may simply be missing.
                Log.ErrorException("Error while exporting the item", ex);
            }
            finally
            {

                #region Layer Not Printable - Set Back to Not Printable

                // Layers are looked up again by name because the references from the try block
                // were already released. A layer renamed or removed in the meantime is skipped.
                foreach (string layerName in layersChanged)
                {
                    dynamic layer = LayerByName(document, layerName);

                    if (layer != null)
                    {
                        layer.Printable = false;
                        Marshal.FinalReleaseComObject(layer);
                    }
                }

                #endregion
            }
        }
    }
}
