/*
 * Exports an InDesign document's pages as a PDF, one JPEG image, or both. In plain mode every page
 * is exported as a JPEG into a temporary folder, and the page files are joined into one image at
 * fileName. Otherwise the content on each non-empty page is grouped and shifted, the page margins
 * are zeroed, and the document page size is cut to the first page's inner area plus a bleed on
 * each side. After the export, page size, margins, content position and grouping are put back from
 * the ExportMultiPage records. The restore takes each page's first item to be the content moved
 * earlier.
 */
using InDesign;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// export is a flag set, so one call can write both PDF and JPG. Plain mode ignores export
        /// and preset and always produces a JPEG.
        /// </summary>
        public static void ExportArticleMultiPage(Document document, string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, bool isPlain = false, Export exportParameter = null)
        {
            Pages pages = document.Pages;

            if (isPlain)
            {
                // GetRandomFileName returns a bare name, so the folder is created under the
                // current working directory. The recursive delete at the end removes it along with
                // anything left in it.
                string tempPath = Path.GetRandomFileName();
                Directory.CreateDirectory(tempPath);
                int count = pages.Count;
                string[] files = new string[count];
                for (int pageIndex = 1; pageIndex <= count; pageIndex++)
                {
                    // Two-digit page suffix keeps per-page files in page order, e.g. "name_03.jpg";
                    // only the file's own name is used, so the page files stay in the temporary
                    // folder.
                    string filename = string.Format("{0}_{1}.jpg", Path.GetFileName(fileName), pageIndex.ToString("00"));
                    files[pageIndex - 1] = Path.Combine(tempPath, filename);
                    ExportItem(document, pages[pageIndex], files[pageIndex - 1], idExport.idJPG, exportParameter: exportParameter);
                }

                Log.Debug("ExportArticleMultiPage - Merging JPG");
                // A missing extension becomes ".jpg". An existing extension is kept as given,
                // although the data is always saved as JPEG.
                if (!Path.HasExtension(fileName))
                {
                    fileName = fileName + ".jpg";
                }
                // With several pages, one Bitmap is built from the page files and the page files
                // are then deleted. With exactly one page, its file is copied over fileName,
                // replacing any existing file.
                if (files.Length > 1)
                {
                    Bitmap bitmap = InddManager.CombineBitmap(files, false, true);
                    bitmap.Save(fileName, ImageFormat.Jpeg);
                    foreach (string s in files)
                    {
                        File.Delete(s);
                    }
                    bitmap.Dispose();
                    bitmap = null;
                }
                else
                {
                    File.Copy(files[0], fileName, true);
                }
                Directory.Delete(tempPath, true);
            }
            else
            {
                // This is the bleed kept on each side of the cropped page, in document units. Both
                // the content shift and the page-size change use it.
                double bleed = 10;
                int pagesCount = pages.Count;
                List<ExportMultiPage> marginHolders = new List<ExportMultiPage>();

                // Only the first page's margins set the new page size, so every page gets the same
                // size even when margins differ.
                double[] orgMargin = InddManager.GetMargin(document, 1);

                for (int pageIndex = 1; pageIndex <= pagesCount; pageIndex++)
                {
                    double[] thisMargin = InddManager.GetMargin(document, pageIndex);

                    Page page = pages[pageIndex];
                    dynamic pageItems = page.PageItems;
                    // Empty pages are neither moved nor recorded, so the restore loop leaves them
                    // alone.
                    if (pageItems.Count != 0)
                    {
                        // The record holds what is needed to undo this page's changes: its
                        // margins, where its content sat, and whether a group was made.
                        ExportMultiPage marginHolder = new ExportMultiPage();
                        marginHolder.PageNumber = pageIndex;
                        marginHolder.MarginTop = page.MarginPreferences.Top;
                        marginHolder.MarginLeft = page.MarginPreferences.Left;
                        marginHolder.MarginBottom = page.MarginPreferences.Bottom;
                        marginHolder.MarginRight = page.MarginPreferences.Right;

                        dynamic group;
                        // ditch single-item groups
                        if (pageItems.Count > 1)
                        {
                            // Grouping lets the content be measured and moved as one unit. Grouped
                            // tells the restore to ungroup it again.
                            group = document.Groups.Add(pageItems);
                            marginHolder.Grouped = true;
                        }
                        else
                        {
                            group = pageItems[1];
                        }
                        // The collection wrapper is released once the group or single item has
                        // been taken from it. The group itself is released after its move.
                        Marshal.FinalReleaseComObject(pageItems);

                        // InDesign bounds run top, left, bottom, right. They are read before the
                        // move so the restore can return the content to this spot.
                        dynamic visibleBounds = group.VisibleBounds;
                        marginHolder.MoveFromTop = visibleBounds[0];
                        marginHolder.MoveFromLeft = visibleBounds[1];

                        int startPageNumber = document.DocumentPreferences.StartPageNumber;
                        // This gives the printed page number. For example, start 1 with pageIndex
                        // 2 gives 2, an even page, and start 2 with pageIndex 1 is also even.
                        if ((startPageNumber - 1 + pageIndex) % 2 == 0)
                        {
                            // Move By is relative, with x first. With thisMargin {20, 15, 30, 25}
                            // and bleed 10, an even page moves by (15, 5) and an odd page by (-5,
                            // 5).
                            group.Move(By: new double[] { thisMargin[3] - bleed, (thisMargin[2] - thisMargin[0]) / 2 });
                        }
                        else
                        {
                            group.Move(By: new double[] { -thisMargin[1] + bleed, (thisMargin[2] - thisMargin[0]) / 2 });
                        }
                        Marshal.FinalReleaseComObject(group);
                        // Margins are zeroed for the cropped page. The original values are kept in
                        // the record.
                        page.MarginPreferences.Top = 0;
                        page.MarginPreferences.Left = 0;
                        page.MarginPreferences.Bottom = 0;
                        page.MarginPreferences.Right = 0;

                        Marshal.FinalReleaseComObject(page);
                        marginHolders.Add(marginHolder);
                    }
                }

                // Enlarge page size to include bleed
                double pageWidthOrg = document.DocumentPreferences.PageWidth;
                // Width loses page 1's two horizontal margins and gains twice the bleed. For
                // example, 210 with margins 15 and 25 becomes 210 - 15 - 25 + 20 = 190. Height is
                // computed the same way from indices 0 and 2.
                document.DocumentPreferences.PageWidth = document.DocumentPreferences.PageWidth - orgMargin[1] - orgMargin[3] + bleed * 2;

                double pageHeightOrg = document.DocumentPreferences.PageHeight;
                document.DocumentPreferences.PageHeight = document.DocumentPreferences.PageHeight - orgMargin[0] - orgMargin[2] + bleed * 2;

                // The PDF covers the whole document at the reduced page size, using the given
                // preset.
                if ((export & idExport.idPDF) == idExport.idPDF)
                {
                    ExportItemToPdf(document, document, fileName, preset);
                }

                if ((export & idExport.idJPG) == idExport.idJPG)
                {
                    string[] files = new string[pagesCount];
                    for (int pageIndex = 1; pageIndex <= pagesCount; pageIndex++)
                    {
                        Page page = pages[pageIndex];
                        dynamic pageItems = page.PageItems;
                        string partialFilename = string.Empty;
                        string path = fileName;
                        // With several pages, numbered files are written next to fileName without
                        // padding, so "out.jpg" gives "out_1.jpg", "out_2.jpg". A single page is
                        // written to fileName itself.
                        if (pagesCount != 1)
                        {
                            path = Path.GetFileNameWithoutExtension(fileName);
                            string directoryName = Path.GetDirectoryName(fileName);
                            path = Path.Combine(directoryName, path);
                            if (Path.HasExtension(fileName))
                            {
                                partialFilename = Path.GetExtension(fileName);
                            }
                            else
                            {
                                partialFilename = ".jpg";
                            }
                            path = string.Format("{0}_{1}{2}", path, pageIndex, partialFilename);
                        }
                        // For one page, only its content is exported: the page if it is empty, its
                        // single item, or a temporary group that is ungrouped straight after.
                        if (pagesCount == 1)
                        {
                            if (pageItems.Count == 0)
                            {
                                ExportItem(document, page, path, idExport.idJPG, preset, exportParameter: exportParameter);
                            }
                            else if (pageItems.Count == 1)
                            {
                                ExportItem(document, pageItems[1], path, idExport.idJPG, preset, exportParameter: exportParameter);
                            }
                            else
                            {
                                Group group = document.Groups.Add(pageItems);
                                ExportItem(document, group, path, idExport.idJPG, preset, exportParameter: exportParameter);
                                group.Ungroup();
                                Marshal.FinalReleaseComObject(group);
                            }
                        }
                        else
                        {
                            // With several pages, each whole page is exported, so all images share
                            // the reduced page size.
                            ExportItem(document, page, path, idExport.idJPG, preset, exportParameter: exportParameter);
                        }
                        Marshal.FinalReleaseComObject(pageItems);
                        Marshal.FinalReleaseComObject(page);

                        files[pageIndex - 1] = path;
                    }

                    Log.Debug("ExportArticleMultiPage - Merging JPG");
                    // The numbered files are joined into one image at fileName and then deleted.
                    // With one page, the image is already at fileName.
                    if (files.Length > 1)
                    {
                        Bitmap bitmap = InddManager.CombineBitmap(files, false, false);
                        if (!Path.HasExtension(fileName))
                        {
                            fileName = fileName + ".jpg";
                        }
                        bitmap.Save(fileName, ImageFormat.Jpeg);
                        foreach (string s in files)
                        {
                            File.Delete(s);
                        }
                        bitmap.Dispose();
                        bitmap = null;
                    }

                    files = null;
                }

                // Page size is restored first, from the values read before the resize. Margins and
                // content positions follow.
                document.DocumentPreferences.PageWidth = pageWidthOrg;
                document.DocumentPreferences.PageHeight = pageHeightOrg;

                foreach (ExportMultiPage marginHolder in marginHolders)
                {
                    Page page = pages[marginHolder.PageNumber];
                    page.MarginPreferences.Top = marginHolder.MarginTop;
                    page.MarginPreferences.Left = marginHolder.MarginLeft;
                    page.MarginPreferences.Bottom = marginHolder.MarginBottom;
                    page.MarginPreferences.Right = marginHolder.MarginRight;

                    // The page's first item is taken to be the group or single item moved earlier.
                    dynamic group = page.PageItems[1];
                    // Move with an array is an absolute move to (left, top), unlike the relative
                    // By moves above. A group made for the export is then taken apart again.
                    group.Move(new double[] { marginHolder.MoveFromLeft, marginHolder.MoveFromTop });
                    if (marginHolder.Grouped) group.Ungroup();
                    Marshal.FinalReleaseComObject(page);
                }
            }

            // pages is used by every loop above, so it is released only at the end.
            Marshal.FinalReleaseComObject(pages);
        }
    }
}
