namespace ObleRel.Server
{
    using System;
    using System.IO;
    using InDesign;
    using NLog;

    /// <summary>
    /// InDesign manager.
    /// </summary>
    public static partial class InddManager
    {
        /// <summary>
        /// Updates all links
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        public static void UpdateLinks(Document document)
        {
            var links = document.Links;
            var count = links.Count;
            // InDesign collections are 1-based, so the index runs from 1 to Count inclusive;
            // starting at 0 would fail on the first access.
            for (var i = 1; i <= count; i++)
            {
                Link link = links[i];
                UpdateLink(link);
                // Each link proxy is released at once so the COM references on the server do not
                // build up over documents with many links.
                Marshal.FinalReleaseComObject(link);
            }

            Marshal.FinalReleaseComObject(links);
        }

        /// <summary>
        /// Updates the specified link if its is out of date, missing or inaccessible.
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        public static void UpdateLink(Link link)
        {
            try
            {
                // Status is read again before each check because a successful Update changes it,
                // so a link goes through at most one status branch per pass in practice.
                if (link.Status.Equals(idLinkStatus.idLinkOutOfDate))
                {
                    link.Update();
                }
            }
            catch (Exception ex)
            {
                Log.WarnException(string.Format("Could not update the out of date link {0}", link.Name), ex);
            }

            // Each status has its own try block, so a failure on one status is logged and the
            // remaining checks still run rather than leaving the whole method.
            try
            {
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
        /// Updates all links with a new path
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="oldLink">
        /// The old link path.
        /// </param>
        /// <param name="newLink">
        /// The new link path.
        /// </param>
        public static void UpdateLinks(Document document, string oldLink, string newLink)
        {
            var links = document.Links;
            var count = links.Count;
            // Count is read once before the loop; placing a graphic through UpdateLink may rebuild
            // the link objects, but the loop still runs over the original number of entries.
            for (var i = 1; i <= count; i++)
            {
                Link link = links[i];
                UpdateLink(link, oldLink, newLink);
                Marshal.FinalReleaseComObject(link);
            }

            Marshal.FinalReleaseComObject(links);
        }

        /// <summary>
        /// Updates the specified link with a new path
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        /// <param name="oldLink">
        /// The old link path.
        /// </param>
        /// <param name="newLink">
        /// The new link path.
        /// </param>
        public static void UpdateLink(Link link, string oldLink, string newLink)
        {
            try
            {
                // Only the first link segment whose path contains oldLink is rewritten; the match
                // ignores case, and the Contains and Replace overloads are extensions defined
                // elsewhere in this program, not BCL methods.
                string path = link.FilePath.ToString();
                if (path.Contains(oldLink, true, true))
                {
                    path = path.Replace(oldLink, newLink, true, false);
                    // Link.Parent is the placed graphic and its Parent is the frame holding it, so
                    // Place puts the new file into that same frame instead of calling Relink on
                    // the link.
                    link.Parent.Parent.Place(path);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException(string.Format("Could not relink {0}", link.Name), ex);
            }
        }

        /// <summary>
        /// Exports the JPEG
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="pageItem">
        /// The page.
        /// </param>
        /// <param name="fileName">
        /// The page that will be created
        /// </param>
        /// <param name="pageName">
        /// The page name.
        /// </param>
        /// <param name="exportParameter">
        /// The export Parameter.
        /// </param>
        public static void ExportItemToJpg(Document document, dynamic pageItem, string fileName, string pageName = null, Export exportParameter = null)
        {
            Log.Trace(string.Format("Exporting an item to JPG as '{0}' with pageName '{1}'", fileName, pageName));
            var app = document.Parent;
            if (exportParameter == null)
            {
                exportParameter = new Export();
            }

            // save current settings
            var jpegPreferences = app.JPEGExportPreferences;
            var transparencyPreferences = document.TransparencyPreferences;
            var tmpExportingSpread = jpegPreferences.ExportingSpread;
            var tmpJpegExportRange = jpegPreferences.JPEGExportRange;
            var tmpExportResolution = jpegPreferences.ExportResolution;
            var tmpJpegQuality = jpegPreferences.JPEGQuality;
            var tmpJpegColorSpace = jpegPreferences.JpegColorSpace;
            var tmpJpegRenderingStyle = jpegPreferences.JPEGRenderingStyle;
            var tmpSimulateOverprint = jpegPreferences.SimulateOverprint;
            var tmpAntialias = jpegPreferences.AntiAlias;
            var tmpBlendingSpace = transparencyPreferences.BlendingSpace;

            // Update app with passed settings
            jpegPreferences.ExportingSpread = exportParameter.ExportSpread;
            jpegPreferences.JPEGExportRange = (idExportRangeOrAllPages)exportParameter.ExportRange;
            jpegPreferences.ExportResolution = exportParameter.ExportResolution;
            jpegPreferences.JPEGQuality = (idJPEGOptionsQuality)exportParameter.ExportQuality;
            jpegPreferences.JpegColorSpace = (idJpegColorSpaceEnum)exportParameter.ExportColor;
            // The colour space is read back from the preferences rather than from exportParameter,
            // so the gray adjustments follow the value the application actually accepted.
            if (jpegPreferences.JpegColorSpace.Equals(idJpegColorSpaceEnum.idGray))
            {
                jpegPreferences.SimulateOverprint = false;
                jpegPreferences.AntiAlias = true;
                // For gray output the blending space is switched to RGB on the document, not the
                // application, and it is restored together with the JPEG settings below.
                transparencyPreferences.BlendingSpace = idBlendingSpace.idRGB;
            }

            jpegPreferences.JPEGRenderingStyle = (idJPEGOptionsFormat)exportParameter.ExportFormat;

            // Set the pages to export
            if (!string.IsNullOrEmpty(pageName))
            {
                // PageString is set only when pageName is given and is not saved beforehand, so a
                // value set here stays on the application after the export.
                jpegPreferences.PageString = pageName;
            }

            // Append the file extension if required
            var fileInfo = new FileInfo(fileName);
            // FileInfo.Extension is empty for a name such as "out/cover", which becomes
            // "out/cover.jpg"; a name with any other extension, such as "cover.v2", is kept as it
            // is.
            if (string.IsNullOrEmpty(fileInfo.Extension))
            {
                fileName += ".jpg";
            }

            // export
            try
            {
                // The target folder is created before Export, because the export fails when the
                // folder does not exist.
                IO.CreateDirectoryFromPathFile(fileName);

                // ForceSave lets the export go ahead even when the document has unsaved changes or
                // the target file already exists.
                pageItem.Export(idExportFormat.idJPG, fileName, ForceSave: true);
            }
            catch (Exception ex)
            {
                // An export failure is logged and not rethrown, so the settings below are always
                // restored and the caller gets no error signal.
                Log.ErrorException("Unable to export as JPG", ex);
            }

            // Put the settings back
            jpegPreferences.ExportingSpread = tmpExportingSpread;
            jpegPreferences.JPEGExportRange = tmpJpegExportRange;
            jpegPreferences.ExportResolution = tmpExportResolution;
            jpegPreferences.JPEGQuality = tmpJpegQuality;
            jpegPreferences.JpegColorSpace = tmpJpegColorSpace;
            jpegPreferences.JPEGRenderingStyle = tmpJpegRenderingStyle;
            jpegPreferences.SimulateOverprint = tmpSimulateOverprint;
            jpegPreferences.AntiAlias = tmpAntialias;
            transparencyPreferences.BlendingSpace = tmpBlendingSpace;

            // The preference objects are released only after every property has been written back;
            // releasing them earlier would break the restore writes.
            Marshal.FinalReleaseComObject(jpegPreferences);
            Marshal.FinalReleaseComObject(transparencyPreferences);
            Log.Trace("ExportItemToJpg - Export done");
        }

        /// <summary>
        /// The export as PNG.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="pageItem">
        /// The page.
        /// </param>
        /// <param name="fileName">
        /// The page that will be created
        /// </param>
        /// <param name="pageName">
        /// The page name.
        /// </param>
        /// <param name="exportParameter">
        /// The export Parameter.
        /// </param>
        public static void ExportItemToPng(Document document, dynamic pageItem, string fileName, string pageName = null, Export exportParameter = null)
        {
            Log.Trace(string.Format("Exporting an item to PNG as '{0}' with pageName '{1}'", fileName, pageName));

            var app = document.Parent;
            if (exportParameter == null)
            {
                exportParameter = new Export();
            }

            // save current settings
            var pngPreferences = app.PNGExportPreferences;
            var tmpExportingSpread = pngPreferences.ExportingSpread;
            var tmpExportResolution = pngPreferences.ExportResolution;
            var tmpTransparentBackground = pngPreferences.TransparentBackground;
            var tmpPngExportRange = pngPreferences.PNGExportRange;
            var tmpPngQuality = pngPreferences.PNGQuality;
            var tmpPngColorSpace = pngPreferences.PNGColorSpace;

            // Update app with passed settings
            pngPreferences.ExportingSpread = exportParameter.ExportSpread;
            pngPreferences.ExportResolution = exportParameter.ExportResolution;
            pngPreferences.TransparentBackground = exportParameter.TransparentBackground;
            // The integer values in exportParameter are cast straight to the InDesign enums, so
            // they must match those enum values or the assignment fails with a COM error before
            // the export runs.
            pngPreferences.PNGExportRange = (idPNGExportRangeEnum)exportParameter.PngExportRange;
            pngPreferences.PNGQuality = (idPNGQualityEnum)exportParameter.PngExportQuality;
            pngPreferences.PNGColorSpace = (idPNGColorSpaceEnum)exportParameter.PngExportColor;

            // Set the pages to export
            if (!string.IsNullOrEmpty(pageName))
            {
                pngPreferences.PageString = pageName;
            }

            // Append the file extension if required
            var fileInfo = new FileInfo(fileName);
            if (string.IsNullOrEmpty(fileInfo.Extension))
            {
                fileName += ".png";
            }

            // export
            try
            {
                IO.CreateDirectoryFromPathFile(fileName);

                // The PNG export shares the same rules as the JPEG export: a missing folder is
                // created first and existing files are overwritten.
                pageItem.Export(idExportFormat.idPNGFormat, fileName, ForceSave: true);
            }
            catch (Exception ex)
            {
                // Failures are swallowed here too, so the PNG settings are restored whether the
                // export succeeds or not.
                Log.ErrorException("Unable to export as PNG", ex);
            }

            // Put the settings back
            pngPreferences.ExportingSpread = tmpExportingSpread;
            pngPreferences.ExportResolution = tmpExportResolution;
            pngPreferences.TransparentBackground = tmpTransparentBackground;
            pngPreferences.PNGExportRange = tmpPngExportRange;
            pngPreferences.PNGQuality = tmpPngQuality;
            pngPreferences.PNGColorSpace = tmpPngColorSpace;
            Marshal.FinalReleaseComObject(pngPreferences);
            Log.Trace("ExportItemToPng - Export done");
        }

        /// <summary>
        /// Exports the specified item to a PDF
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="item">
        /// The page.
        /// </param>
        /// <param name="fileName">
        /// The page that will be created
        /// </param>
        /// <param name="preset">
        /// The preset.
        /// </param>
        /// <param name="pageName">
        /// The page name.
        /// </param>
        public static void ExportItemToPdf(Document document, dynamic item, string fileName, string preset = null, string pageName = null)
        {
            Log.Trace(string.Format("Exporting an item to PDF as '{0}' with preset '{1}' and pageName '{2}'", fileName, preset, pageName));

            var app = document.Parent;
            var pdfExportPrefs = app.PDFExportPreferences;
            // The page range is reset to all pages on every call, and it stays that way
            // afterwards, because no earlier value is saved.
            pdfExportPrefs.PageRange = idPageRange.idAllPages;

            // Select preset.
            var pdfExportPresets = app.PDFExportPresets;
            PDFExportPreset activePreset = null;
            // The preset is looked up by name only when presets exist; an unknown or null name
            // throws from the indexer, and this is logged at Info level because the code falls
            // back to the first preset below.
            if (pdfExportPresets.Count > 0)
            {
                try
                {
                    activePreset = pdfExportPresets[preset];
                }
                catch
                {
                    Log.Info(string.Format("Preset {0} not found", preset));
                }

            }

            if (activePreset == null)
            {
                try
                {
                    // Get the first preset if not set
                    activePreset = pdfExportPresets.FirstItem();
                }
                catch (Exception ex)
                {
                    Log.ErrorException("No preset found", ex);
                    Marshal.FinalReleaseComObject(pdfExportPresets);
                    Marshal.FinalReleaseComObject(pdfExportPrefs);
                    return;
                }

            }

            Log.Info(string.Format("Using preset : {0}", activePreset.Name));

            // Append the file extension if required
            var fileInfo = new FileInfo(fileName);
            if (string.IsNullOrEmpty(fileInfo.Extension))
            {
                fileName += ".pdf";
            }

            // export
            try
            {
                if (!string.IsNullOrEmpty(pageName))
                {
                    // A given pageName replaces the all-pages range set above; it is written
                    // through a fresh preferences proxy, but it changes the same application
                    // setting.
                    app.PDFExportPreferences.PageRange = pageName;
                }

                IO.CreateDirectoryFromPathFile(fileName);

                // The chosen preset is passed explicitly, so the export uses its settings rather
                // than any earlier preset choice.
                item.Export(idExportFormat.idPDFType, fileName, Using: activePreset, ForceSave: true);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as PDF", ex);
            }

            Log.Trace("ExportItemToPdf - Export done");
            Marshal.FinalReleaseComObject(activePreset);
            Marshal.FinalReleaseComObject(pdfExportPresets);
            Marshal.FinalReleaseComObject(pdfExportPrefs);
        }

        /// <summary>
        /// The export as IDMS.
        /// </summary>
        /// <param name="document">
        /// The document.
        /// </param>
        /// <param name="pageItem">
        /// The page.
        /// </param>
        /// <param name="fileName">
        /// The page that will be created
        /// </param>
        public static void ExportItemToIdms(Document document, dynamic pageItem, string fileName)
        {
            Log.Trace(string.Format("Exporting an item to IDMS as '{0}'", fileName));
            // Append the file extension if required
            var fileInfo = new FileInfo(fileName);
            if (string.IsNullOrEmpty(fileInfo.Extension))
            {
                fileName += ".idms";
            }

            // export
            try
            {
                IO.CreateDirectoryFromPathFile(fileName);
                // Snippet export changes no preferences, so unlike the other exports there is
                // nothing to save or restore around this call.
                pageItem.Export(idExportFormat.idInDesignSnippet, fileName, ForceSave: true);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Unable to export as IDMS", ex);
            }

            Log.Trace("ExportItemToIdms - Export done");
        }
    }
}
