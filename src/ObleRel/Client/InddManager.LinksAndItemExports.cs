/*
 * Repairs or redirects the links of an InDesign document and exports single page items to JPG,
 * PNG, PDF or IDMS files through the InDesign COM interop. The link methods walk the document's
 * Links collection by index, hand each Link to a per-link routine, and release each COM wrapper
 * once that routine returns. The JPG and PNG exporters snapshot the application-level export
 * preferences they touch, apply the values from an Export parameter, export, and then write the
 * snapshot back. Every exporter appends a default extension when the name has none, creates the
 * target directory, and logs export failures instead of rethrowing them.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using InDesign;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        #region Link

        /// <summary>
        /// Reads Count once, then fetches, updates and releases each link in turn, so only one link
        /// wrapper is held at a time.
        /// </summary>
        public static void UpdateLinks(Document document)
        {
            var links = document.Links;
            int linkCount = links.Count;

            // InDesign collections are one-based, so the index runs from 1 to Count inclusive; an
            // empty collection skips the loop entirely.
            for (int i = 1; i <= linkCount; i++)
            {
                Link link = links[i];
                UpdateLink(link);

                // Forces the runtime wrapper's reference count to zero so the InDesign object is
                // not held until garbage collection; link must not be touched after this call.
                Marshal.FinalReleaseComObject(link);
            }

            Marshal.FinalReleaseComObject(links);
        }

        /// <summary>
        /// Runs three independent checks, for out of date, missing and inaccessible links, each in
        /// its own try block, so a failed Update is logged as a warning and the next check still
        /// runs. Links in any other status are left alone, and no exception escapes to the caller.
        /// </summary>
        public static void UpdateLink(Link link)
        {
            try
            {
                if (link.Status.Equals(idLinkStatus.idLinkOutOfDate))
                {
                    link.Update();
                }
            }
            catch (Exception ex)
            {
                Log.WarnException(string.Format("Could not update the out of date link {0}", link.Name), ex);
            }

            try
            {
                // Status is read again rather than cached, so a link already brought up to date by
                // the first block no longer matches here and is not updated twice.
                if (link.Status.Equals(idLinkStatus.idLinkMissing))
                {
                    link.Update();
                }
            }
            catch (Exception ex)
            {
                Log.WarnException(string.Format("Could not update the missing link {0}; {1}", link.Name, link.FilePath), ex);
            }

            try
            {
                if (link.Status.Equals(idLinkStatus.idLinkInaccessible))
                {
                    link.Update();
                }
            }
            catch (Exception ex)
            {
                Log.WarnException(string.Format("Could not update the inaccessible link {0}", link.Name), ex);
            }
        }

        /// <summary>
        /// Same fetch, process and release loop as the other UpdateLinks overload, but each link's
        /// path is rewritten instead of refreshed.
        /// </summary>
        public static void UpdateLinks(Document document, string oldLink, string newLink)
        {
            var links = document.Links;
            int linkCount = links.Count;

            for (int i = 1; i <= linkCount; i++)
            {
                Link link = links[i];
                UpdateLink(link, oldLink, newLink);
                Marshal.FinalReleaseComObject(link);
            }

            Marshal.FinalReleaseComObject(links);
        }

        /// <summary>
        /// Only links whose file path contains oldLink are relinked; any failure, including reading
        /// FilePath or placing the file, is logged as an error and swallowed, so one bad link does
        /// not stop the loop in UpdateLinks.
        /// </summary>
        public static void UpdateLink(Link link, string oldLink, string newLink)
        {
            try
            {
                string linkPath = link.FilePath.ToString();
                if (StringExtension.Contains(linkPath, oldLink, true, true))
                {
                    linkPath = StringExtension.Replace(linkPath, oldLink, newLink, true, false);
                    // The link's parent is the linked item and its parent the container holding
                    // it; placing the rewritten path there brings the file at that path into the
                    // container.
                    link.Parent.Parent.Place(linkPath);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not relink {0}", link.Name), ex);
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Export the selected item to a JPEG file.
        /// </summary>
        /// <param name="document">The InDesign instance.</param>
        /// <param name="pageItem">The selected item</param>
        /// <param name="fileName">The export file name.</param>
        public static void ExportItemToJpg(Document document, dynamic pageItem, string fileName, string pageName = null, Export exportParameter = null)
        {
            Log.Trace(string.Format("Exporting an item to JPG as '{0}' with pageName '{1}'", fileName, pageName));
            // document.Parent is the InDesign application, and the JPEG export preferences live
            // there, so any change applies to every document until it is written back.
            var application = document.Parent;

            if (exportParameter == null)
            {
                // A null parameter falls back to a new Export instance, so callers can pass only
                // the file name.
                exportParameter = new Export();
            }

            // Each value changed below is captured first so it can be restored after the export.
            var jpgPreferences = application.JPEGExportPreferences;
            var transparencyPref = document.TransparencyPreferences;
            var exportingSpread = jpgPreferences.ExportingSpread;
            var jpegExportRange = jpgPreferences.JPEGExportRange;
            var exportResolution = jpgPreferences.ExportResolution;
            var jpegQuality = jpgPreferences.JPEGQuality;
            var jpegColor = jpgPreferences.JpegColorSpace;
            var jpegRenderingStyle = jpgPreferences.JPEGRenderingStyle;
            var simulateOverprint = jpgPreferences.SimulateOverprint;
            var antiAlias = jpgPreferences.AntiAlias;
            var blendingSpace = transparencyPref.BlendingSpace;

            jpgPreferences.ExportingSpread = exportParameter.ExportSpread;
            // Each cast assumes the Export value matches a member of the target InDesign enum.
            jpgPreferences.JPEGExportRange = (idExportRangeOrAllPages)exportParameter.ExportRange;
            jpgPreferences.ExportResolution = exportParameter.ExportResolution;
            jpgPreferences.JPEGQuality = (idJPEGOptionsQuality)exportParameter.ExportQuality;
            jpgPreferences.JpegColorSpace = (idJpegColorSpaceEnum)exportParameter.ExportColor;

            // For grayscale output, overprint simulation is turned off, anti-aliasing on and the
            // document blending space set to RGB; all three were captured above and are put back
            // after the export.
            if (jpgPreferences.JpegColorSpace.Equals(idJpegColorSpaceEnum.idGray))
            {
                jpgPreferences.SimulateOverprint = false;
                jpgPreferences.AntiAlias = true;
                transparencyPref.BlendingSpace = idBlendingSpace.idRGB;
            }

            jpgPreferences.JPEGRenderingStyle = (idJPEGOptionsFormat)exportParameter.ExportFormat;

            // PageString is applied only when a page name is given and is not part of the
            // snapshot, so it keeps the new value after this method returns.
            if (!string.IsNullOrEmpty(pageName))
            {
                jpgPreferences.PageString = pageName;
            }

            // FileInfo.Extension is empty when the last path segment has no dot, so "out/cover"
            // becomes "out/cover.jpg" while "out/cover.jpeg" is left as is.
            var file = new FileInfo(fileName);
            if (string.IsNullOrEmpty(file.Extension))
            {
                fileName += ".jpg";
            }

            // Export errors are caught here so that the preference restore below still runs.
            try
            {
                IO.CreateDirectoryFromPathFile(fileName);
                // pageItem is dynamic, so any InDesign object with an Export method can be passed;
                // ForceSave overwrites an existing file and ShowingOptions false keeps the options
                // dialog from opening.
                pageItem.Export(idExportFormat.idJPG, fileName, ForceSave: true, ShowingOptions: false);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as JPG", ex);
            }

            // Writes every captured value back, so later exports start from the settings that were
            // in place before this call.
            jpgPreferences.ExportingSpread = exportingSpread;
            jpgPreferences.JPEGExportRange = jpegExportRange;
            jpgPreferences.ExportResolution = exportResolution;
            jpgPreferences.JPEGQuality = jpegQuality;
            jpgPreferences.JpegColorSpace = jpegColor;
            jpgPreferences.JPEGRenderingStyle = jpegRenderingStyle;
            jpgPreferences.SimulateOverprint = simulateOverprint;
            jpgPreferences.AntiAlias = antiAlias;
            transparencyPref.BlendingSpace = blendingSpace;

            // Only the preference objects are released; the application obtained from the document
            // is not.
            Marshal.FinalReleaseComObject(jpgPreferences);
            Marshal.FinalReleaseComObject(transparencyPref);

            Log.Trace("ExportItemToJpg - Export done");
        }

        /// <summary>
        /// Export the selected item to a PNG file.
        /// </summary>
        /// <param name="document">The InDesign instance.</param>
        /// <param name="pageItem">The selected item.</param>
        /// <param name="fileName">The export file name.</param>
        public static void ExportItemToPng(Document document, dynamic pageItem, string fileName, string pageName = null, Export exportParameter = null)
        {
            Log.Trace(string.Format("Exporting an item to PNG as '{0}' with pageName '{1}'", fileName, pageName));
            var application = document.Parent;

            if (exportParameter == null)
            {
                exportParameter = new Export();
            }

            // Same snapshot, apply, export and restore sequence as the JPG exporter, applied to
            // the PNG export preferences.
            var pngPreferences = application.PNGExportPreferences;
            var exportingSpread = pngPreferences.ExportingSpread;
            var exportResolution = pngPreferences.ExportResolution;
            var transparentBackground = pngPreferences.TransparentBackground;
            var pngExportRange = pngPreferences.PNGExportRange;
            var pngQuality = pngPreferences.PNGQuality;
            var pngColourSpace = pngPreferences.PNGColorSpace;

            pngPreferences.ExportingSpread = exportParameter.ExportSpread;
            pngPreferences.ExportResolution = exportParameter.ExportResolution;
            pngPreferences.TransparentBackground = exportParameter.TransparentBackground;
            pngPreferences.PNGExportRange = (idPNGExportRangeEnum)exportParameter.PngExportRange;
            pngPreferences.PNGQuality = (idPNGQualityEnum)exportParameter.PngExportQuality;
            pngPreferences.PNGColorSpace = (idPNGColorSpaceEnum)exportParameter.PngExportColor;

            // As with JPG, PageString is set only for a non-empty page name and is not restored.
            if (!string.IsNullOrEmpty(pageName))
            {
                pngPreferences.PageString = pageName;
            }

            var file = new FileInfo(fileName);
            if (string.IsNullOrEmpty(file.Extension))
            {
                fileName += ".png";
            }

            try
            {
                IO.CreateDirectoryFromPathFile(fileName);
                pageItem.Export(idExportFormat.idPNGFormat, fileName, ForceSave: true, ShowingOptions: false);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as PNG", ex);
            }

            // Restores the captured PNG settings after the export, whether or not it succeeded.
            pngPreferences.ExportingSpread = exportingSpread;
            pngPreferences.ExportResolution = exportResolution;
            pngPreferences.TransparentBackground = transparentBackground;
            pngPreferences.PNGExportRange = pngExportRange;
            pngPreferences.PNGQuality = pngQuality;
            pngPreferences.PNGColorSpace = pngColourSpace;

            Marshal.FinalReleaseComObject(pngPreferences);

            Log.Trace("ExportItemToPng - Export done");
        }

        /// <summary>
        /// Export the selected item to a PDF file.
        /// </summary>
        /// <param name="document">The InDesign instance.</param>
        /// <param name="item">The selected item.</param>
        /// <param name="fileName">The export file name.</param>
        /// <param name="preset">The export preset.</param>
        /// <param name="pageName">A customized range.</param>
        public static void ExportItemToPdf(Document document, dynamic item, string fileName, string preset = null, string pageName = null)
        {
            Log.Trace(string.Format("Exporting an item to PDF as '{0}' with preset '{1}' and pageName '{2}'", fileName, preset, pageName));
            var application = document.Parent;
            var preferences = application.PDFExportPreferences;
            // Resets the page range to all pages before any custom range is applied; this value is
            // not captured or restored.
            preferences.PageRange = idPageRange.idAllPages;

            var presets = application.PDFExportPresets;
            PDFExportPreset pdfPreset = null;

            // Get preset
            if (presets.Count > 0)
            {
                try
                {
                    // Looks the preset up by name; a null or unknown name makes the indexer throw,
                    // which is logged at info level so the fallback below can take over.
                    pdfPreset = presets[preset];
                }
                catch
                {
                    Log.Info(string.Format("Preset {0} not found", preset));
                }
            }

            // fallback on the first preset
            if (pdfPreset == null)
            {
                try
                {
                    // Falls back to the application's first preset; if even that fails, the COM
                    // objects are released and the method returns without exporting.
                    pdfPreset = presets.FirstItem();
                }
                catch (Exception ex)
                {
                    Log.ErrorException("No preset found", ex);

                    Marshal.FinalReleaseComObject(presets);
                    Marshal.FinalReleaseComObject(preferences);

                    return;
                }
            }

            Log.Info(string.Format("Using preset : {0}", pdfPreset.Name));

            // Add .pdf to filename
            var file = new FileInfo(fileName);
            if (string.IsNullOrEmpty(file.Extension))
            {
                // Appends ".pdf" only when the name has no extension, as the JPG and PNG exporters
                // do.
                fileName += ".pdf";
            }

            try
            {
                // set custom name
                if (!string.IsNullOrEmpty(pageName))
                {
                    // A non-empty pageName replaces the all-pages range set above with the given
                    // range string.
                    application.PDFExportPreferences.PageRange = pageName;
                }

                IO.CreateDirectoryFromPathFile(fileName);

                // The chosen preset supplies the PDF settings through the Using argument,
                // alongside the same overwrite and no-dialog flags as the other exporters.
                item.Export(idExportFormat.idPDFType, fileName, Using: pdfPreset, ForceSave: true, ShowingOptions: false);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as PDF", ex);
            }

            Log.Trace("ExportItemToPdf - Export done");

            // Releases the preset, the preset collection and the preference object once the export
            // has been attempted.
            Marshal.FinalReleaseComObject(pdfPreset);
            Marshal.FinalReleaseComObject(presets);
            Marshal.FinalReleaseComObject(preferences);
        }

        /// <summary>
        /// Export the selected item to a IDMS file.
        /// </summary>
        /// <param name="document">The InDesign instance.</param>
        /// <param name="pageItem">The selected item.</param>
        /// <param name="fileName">The export file name.</param>
        public static void ExportItemToIdms(Document document, dynamic pageItem, string fileName)
        {
            // Writes the item as an InDesign snippet; no export preferences are read or changed,
            // so nothing needs restoring.
            Log.Trace(string.Format("Exporting an item to IDMS as '{0}'", fileName));

            var file = new FileInfo(fileName);
            if (string.IsNullOrEmpty(file.Extension))
            {
                fileName += ".idms";
            }

            try
            {
                IO.CreateDirectoryFromPathFile(fileName);
                // Any failure, including directory creation, is logged as an error and not passed
                // to the caller.
                pageItem.Export(idExportFormat.idInDesignSnippet, fileName, ForceSave: true, ShowingOptions: false);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as IDMS", ex);
            }

            Log.Trace("ExportItemToIdms - Export done");
        }

        #endregion
    }
}
