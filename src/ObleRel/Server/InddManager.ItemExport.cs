/*
 * Exports an InDesign document, spread, page or page item to PDF, JPEG, PNG and/or IDMS, as chosen
 * by the bit flags in export. Before exporting, the layers named in layerNotPrintable (or every
 * layer, for "*") are made printable, and the finally block turns those same layers back off. The
 * item's runtime type picks the branch. A document or page is exported from the source document,
 * and a spread goes out page by page to temporary JPEGs that are stitched into one image. Any
 * other item is either copied into a temporary document sized to fit it, or exported in place.
 * Every branch hands off to ExportItemToPdf, ExportItemToJpg, ExportItemToPng and
 * ExportItemToIdms, and errors are logged rather than rethrown.
 */
using ObleRel.Server;
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using NLog;
using InDesign;
using Rectangle = InDesign.Rectangle;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Linq;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Export a object (Document, Spread, Page, PageItems) to the specified format : PDF, JPEG, PNG, IDMS
        /// </summary>
        public static void ExportItem(Document document, 
                                      dynamic item, 
                                      String fileName, 
                                      idExport export = idExport.idPDF | idExport.idJPG, 
                                      String preset = null, 
                                      Boolean onlyItem = false, 
                                      Watermark watermark = null, 
                                      Export exportParameter = null,
                                      String layerNotPrintable = null)
        {
            // Names of the layers this call switched from non-printable to printable. It is
            // declared outside the try so the finally block can read it even after a failure.
            List<String> listLayerSetAsPrintable = new List<string>();
            try
            {
                // The owning application is needed only by the onlyItem branch, which adds and
                // deletes a document preset there.
                Application application = document.Parent;

                #region Layer not printable
                if (!String.IsNullOrEmpty(layerNotPrintable))
                {
                    // The list is comma separated. Names are matched exactly as split, so spaces
                    // around commas stay part of the name.
                    var layerNames = layerNotPrintable.Split(',');

                    // A "*" entry anywhere in the list means every layer of the document, and any
                    // other names given with it are ignored.
                    if (layerNames.Any(l => l == "*"))
                    {
                        var allLayers = document.Layers;
                        // InDesign COM collections are 1-based, so the loop runs from 1 to Count
                        // inclusive.
                        for (int i = 1; i <= allLayers.Count; i++)
                        {
                            dynamic layer = allLayers[i];
                            if (!layer.Printable)
                            {
                                layer.Printable = true;
                                // Only layers that were non-printable are recorded, so layers that
                                // were already printable are never turned off afterwards.
                                listLayerSetAsPrintable.Add(layer.Name);
                            }
                            // Each layer's COM reference is released as soon as it is handled.
                            // Layers are looked up again by name in the finally block.
                            Marshal.FinalReleaseComObject(layer);
                        }
                        Marshal.FinalReleaseComObject(allLayers);
                    }
                    else
                    {
                        foreach (var layerName in layerNames)
                        {
                            // A name with no matching layer yields null and is skipped without
                            // error.
                            var layer = LayerByName(document, layerName);
                            if (layer != null)
                            {
                                // Only a layer that was not printable is recorded, to be set back
                                // after the export.
                                if (!layer.Printable)
                                {
                                    layer.Printable = true;
                                    listLayerSetAsPrintable.Add(layer.Name);
                                }
                                Marshal.FinalReleaseComObject(layer);
                            }
                        }
                    }
                }
                #endregion

                #region Export parameter
                if (exportParameter == null)
                {
                    // A default Export object lets the branches below read and temporarily change
                    // its ranges without null checks.
                    exportParameter = new Export();
                }
                #endregion
                if (item is Document)
                {
                    Log.Trace("ExportItem - Item is Document");
                    if (watermark != null)
                    {
                        watermark.SetWatermark(document, watermark);
                    }

                    // The caller's ranges are saved here, because the export helpers are run with
                    // both ranges forced to All and the originals are put back afterwards. That
                    // keeps the caller's Export object unchanged on the normal path.
                    var exportRange = exportParameter.ExportRange;
                    var pngExportRange = exportParameter.PngExportRange;
                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;
                    if ((export & idExport.idPDF) == idExport.idPDF)
                    {
                        // Each format flag is tested on its own, so one call can write several
                        // formats. For example, the default idPDF | idJPG writes both a PDF and a
                        // JPEG to fileName.
                        InddManager.ExportItemToPdf(document, item, fileName, preset);
                    }
                    if ((export & idExport.idJPG) == idExport.idJPG)
                    {
                        InddManager.ExportItemToJpg(document, item, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idPNG) == idExport.idPNG)
                    {
                        InddManager.ExportItemToPng(document, item, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                    {
                        InddManager.ExportItemToIdms(document, item, fileName);
                    }
                    exportParameter.ExportRange = exportRange;
                    exportParameter.PngExportRange = pngExportRange;
                    // The watermark is applied only for the length of the export and is removed
                    // from the source document after it.
                    if (watermark != null)
                    {
                        watermark.UnsetWatermark(document);
                    }
                }
                else if (item is Spread)
                {
                    Log.Trace("ExportItem - Item is Spread");
                    // Each page of the spread is exported through a recursive call, and the
                    // resulting images are then combined.
                    var pages = item.Pages;
                    var imageFiles = new string[pages.Count];
                    for (var i = 1; i <= pages.Count; i++)
                    {
                        // GetRandomFileName returns a name with an extension, and ChangeExtension
                        // swaps it for .jpg so the temporary file reads as a JPEG.
                        string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                        tempPath = Path.ChangeExtension(tempPath, ".jpg");
                        // layerNotPrintable is not passed on, so the inner calls change no layers.
                        // The layers made printable by this outer call stay printable until its
                        // own finally block runs.
                        ExportItem(document, pages[i], tempPath, export, preset, onlyItem, watermark, exportParameter);
                        imageFiles[i - 1] = tempPath;
                    }
                    Marshal.FinalReleaseComObject(pages);

                    // The temporary page images are handed over in page order, because
                    // imageFiles[i - 1] holds page i.
                    var combinedImage = CombineBitmap(imageFiles, true);
                    // A .jpg extension is added only when fileName has none. An existing extension
                    // is kept even though the data is always saved as JPEG.
                    if (!Path.HasExtension(fileName))
                    {
                        fileName = Path.ChangeExtension(fileName, ".jpg");
                    }
                    combinedImage.Save(fileName, ImageFormat.Jpeg);
                    // The temporary page files are deleted only after the combined image has been
                    // saved.
                    foreach (var tempPath in imageFiles)
                    {
                        File.Delete(tempPath);
                    }
                    // Disposing frees the bitmap's native resources before the method returns.
                    combinedImage.Dispose();
                    combinedImage = null;
                }
                else if (item is Page)
                {
                    Log.Trace("ExportItem - Item is Page");
                    if (watermark != null)
                    {
                        watermark.SetWatermark(document, watermark);
                    }

                    // The page is addressed by its displayed name. When its section includes a
                    // prefix, that prefix goes first, so a page "3" in a section with prefix "A-"
                    // becomes "A-3".
                    string pageName = String.Format("{0}{1}", (!item.AppliedSection.IncludeSectionPrefix)
                                                     ? "" : item.AppliedSection.SectionPrefix,
                                                     item.Name);

                    if ((export & idExport.idPDF) == idExport.idPDF)
                    {
                        // The whole document is passed along with the page name, so the helpers
                        // limit output to that page. The IDMS export below receives no page name.
                        InddManager.ExportItemToPdf(document, document, fileName, preset, pageName);
                    }
                    if ((export & idExport.idJPG) == idExport.idJPG)
                    {
                        InddManager.ExportItemToJpg(document, document, fileName, pageName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idPNG) == idExport.idPNG)
                    {
                        InddManager.ExportItemToPng(document, document, fileName, pageName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                    {
                        InddManager.ExportItemToIdms(document, document, fileName);
                    }
                    if (watermark != null)
                    {
                        watermark.UnsetWatermark(document);
                    }
                }
                else if (onlyItem)
                {
                    Log.Trace("ExportItem - Item is Unknow - onlyItem is true");
                    // InDesign bounds are ordered [top, left, bottom, right]. For example, bounds
                    // [100, 50, 300, 200] give a height of 200 and a width of 150.
                    var bound = item.VisibleBounds;
                    double height = bound[2] - bound[0];
                    double width = bound[3] - bound[1];
                    // A 10-unit border is left around the item on every side of the temporary
                    // page.
                    double margin = 10;
                    //Create new Preset
                    DocumentPreset documentPreset = null;
                    // Looking up a preset name that does not exist throws. The exception is caught
                    // and logged so that a fresh preset can be created under that name.
                    try
                    {
                        documentPreset = application.DocumentPresets[preset];
                    }
                    catch
                    {
                        Log.Info(String.Format("Preset {0} not found", preset));
                    }
                    if (documentPreset != null)
                    {
                        // Any preset already holding the name is deleted so the new one can take
                        // it with the settings below.
                        documentPreset.Delete();
                    }
                    documentPreset = application.DocumentPresets.Add();
                    documentPreset.ColumnCount = 1;
                    documentPreset.Name = preset;
                    documentPreset.ColumnGutter = 0;
                    documentPreset.DocumentBleedBottomOffset = 0;
                    documentPreset.DocumentBleedInsideOrLeftOffset = 0;
                    documentPreset.DocumentBleedOutsideOrRightOffset = 0;
                    documentPreset.DocumentBleedTopOffset = 0;
                    documentPreset.Left = 0;
                    // Orientation follows the item's shape. Equal height and width count as
                    // landscape.
                    if (height > width)
                    {
                        documentPreset.PageOrientation = idPageOrientation.idPortrait;
                    }
                    else
                    {
                        documentPreset.PageOrientation = idPageOrientation.idLandscape;
                    }
                    documentPreset.Right = 0;
                    documentPreset.SlugBottomOffset = 0;
                    documentPreset.SlugInsideOrLeftOffset = 0;
                    documentPreset.SlugRightOrOutsideOffset = 0;
                    documentPreset.SlugTopOffset = 0;
                    documentPreset.Top = 0;
                    documentPreset.Bottom = 0;
                    // With the example bounds, the page becomes 220 high and 170 wide, which means
                    // portrait.
                    documentPreset.PageHeight = height + margin * 2;
                    documentPreset.PageWidth = width + margin * 2;

                    //Create new Document with preset
                    var newDocument = application.Documents.Add(true, documentPreset);

                    //Define margin
                    MarginPreference marginPreference = newDocument.MarginPreferences;
                    marginPreference.Left = 0;
                    marginPreference.Right = 0;
                    marginPreference.Top = 0;
                    marginPreference.Bottom = 0;
                    marginPreference.ColumnCount = 1;
                    Marshal.FinalReleaseComObject(marginPreference);

                    //Define baseline and start baseline
                    var baselineDivision = (double)document.GridPreferences.BaselineDivision;
                    var baselineStart = (double)document.GridPreferences.BaselineStart;
                    // The item's offset within the source baseline grid is kept in the new page.
                    // For example, with bound[0]=105, start 36 and division 12, (105-36)%12 is 9,
                    // so newY = 10-9 = 1, and the item placed at 10 again sits 9 above the next
                    // grid line.
                    var newY = margin - (bound[0] - baselineStart) % baselineDivision;
                    // When the remainder is larger than the margin, the grid start would be
                    // negative. The margin is widened by that amount and the grid starts at 0. For
                    // example, a remainder of 11 gives newY = -1, so the margin becomes 11.
                    if (newY < 0)
                    {
                        margin -= newY;
                        newY = 0;
                        // The page is resized because the margin changed after the preset had
                        // fixed the page size.
                        newDocument.DocumentPreferences.PageHeight = height + margin * 2;
                        newDocument.DocumentPreferences.PageWidth = width + margin * 2;
                    }
                    newDocument.GridPreferences.BaselineDivision = baselineDivision;
                    newDocument.GridPreferences.BaselineStart = newY;

                    //Clone 
                    var newItem = item.Duplicate(newDocument.Pages[1]);
                    newItem.Move(new double[] { margin, margin });

                    Marshal.FinalReleaseComObject(newItem);

                    if (watermark != null)
                    {
                        watermark.SetWatermark(newDocument, watermark);
                    }

                    var exportRange = exportParameter.ExportRange;
                    var pngExportRange = exportParameter.PngExportRange;
                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;

                    //Export
                    if ((export & idExport.idPDF) == idExport.idPDF)
                    {
                        // The preset name is used both for the temporary document preset and as
                        // the preset handed to the PDF export.
                        InddManager.ExportItemToPdf(newDocument, newDocument, fileName, preset);
                    }
                    if ((export & idExport.idJPG) == idExport.idJPG)
                    {
                        InddManager.ExportItemToJpg(newDocument, newDocument, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idPNG) == idExport.idPNG)
                    {
                        InddManager.ExportItemToPng(newDocument, newDocument, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                    {
                        InddManager.ExportItemToIdms(newDocument, newDocument, fileName);
                    }
                    exportParameter.ExportRange = exportRange;
                    exportParameter.PngExportRange = pngExportRange;

                    //Close and remove used document and preset
                    newDocument.Close(idSaveOptions.idNo, Type.Missing, Type.Missing, false);
                    Marshal.FinalReleaseComObject(newDocument);

                    documentPreset.Delete();
                    Marshal.FinalReleaseComObject(documentPreset);
                }
                else
                {
                    Log.Trace("ExportItem - Item is Unknow");
                    dynamic itemToCopy = null;
                    Boolean removeAfter;
                    Boolean grouped = false;

                    if (item is PageItems)
                    {
                        // An empty collection falls back to exporting the whole document. A single
                        // item is exported by itself.
                        if (item.Count == 0)
                        {
                            itemToCopy = document;
                        }
                        else if (item.Count == 1)
                        {
                            itemToCopy = item[1];
                        }
                        else
                        {
                            // Several items are grouped so the helpers receive a single object.
                            // The group is created in the source document.
                            itemToCopy = document.Groups.Add(item);
                            grouped = true;
                        }
                        // removeAfter marks references this method obtained itself, so they can be
                        // released. An item passed in directly is left for the caller to release.
                        removeAfter = true;
                    }
                    else
                    {
                        itemToCopy = item;
                        removeAfter = false;
                    }

                    if (watermark != null)
                    {
                        watermark.SetWatermark(document, watermark);
                    }

                    var exportRange = exportParameter.ExportRange;
                    var pngExportRange = exportParameter.PngExportRange;
                    exportParameter.ExportRange = Export.ExportRanges.All;
                    exportParameter.PngExportRange = Export.PngExportRanges.All;
                    if ((export & idExport.idPDF) == idExport.idPDF)
                    {
                        InddManager.ExportItemToPdf(document, itemToCopy, fileName, preset);
                    }
                    if ((export & idExport.idJPG) == idExport.idJPG)
                    {
                        InddManager.ExportItemToJpg(document, itemToCopy, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idPNG) == idExport.idPNG)
                    {
                        InddManager.ExportItemToPng(document, itemToCopy, fileName, exportParameter: exportParameter);
                    }
                    if ((export & idExport.idIDMS) == idExport.idIDMS)
                    {
                        InddManager.ExportItemToIdms(document, itemToCopy, fileName);
                    }
                    // The group made above is taken apart again; the caller's document reference is
                    // never released by this method.
                    if (grouped)
                    {
                        itemToCopy.Ungroup();
                    }
                    if (removeAfter && (object)itemToCopy != (object)document)
                    {
                        Marshal.FinalReleaseComObject(itemToCopy);
                    }
                    exportParameter.ExportRange = exportRange;
                    exportParameter.PngExportRange = pngExportRange;
                    if (watermark != null)
                    {
                        watermark.UnsetWatermark(document);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so a caller cannot tell from the return
                // whether the export succeeded.
                Log.ErrorException("Error while exporting the item", e);
            }
            finally
            {
                // This runs whether the export succeeded or failed, and turns each recorded layer
                // back to non-printable after looking it up again by name.
                foreach (var layerName in listLayerSetAsPrintable)
                {
                    var layer = LayerByName(document, layerName);
                    if (layer != null)
                    {
                        layer.Printable = false;
                        Marshal.FinalReleaseComObject(layer);
                    }
                }
            }
        }
    }
}
