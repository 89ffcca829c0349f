/*
 * Exports an InDesign document as one merged JPEG, and optionally as a PDF, with each page's
 * content trimmed close around it. In plain mode each page is exported unchanged to a temporary
 * JPEG, and CombineBitmap merges these into one image. Otherwise the code groups and shifts each
 * page's items and zeroes the page margins. It then shrinks the document page size by the first
 * page's margins plus a fixed border, and exports the PDF and per-page JPEGs. Afterwards the page
 * size, margins, item positions and groupings are put back from the ExportMultiPage records.
 */
using System.Collections.Generic;
using ObleRel;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Diagnostics;
using NLog;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// fileName is the final output path. export is tested bit by bit, so the default asks for
        /// both PDF and JPG.
        /// </summary>
        public static void ExportArticleMultiPage(InDesign.Document document, string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, bool isPlain = false, Export exportParameter =null)
        {
            var pages = document.Pages;
            // Plain mode does not read export or preset: it always writes a JPEG and leaves the
            // page layout untouched.
            if (isPlain == true)
            {
                // GetRandomFileName gives only a name, so the scratch folder is created under the
                // current working directory and deleted with its contents at the end.
                string randomFolder = Path.GetRandomFileName();
                Directory.CreateDirectory(randomFolder);
                int pagesCount = pages.Count;
                var pageFiles = new string[pagesCount];
                // InDesign collections are indexed from 1, so i runs from 1 to pagesCount while
                // pageFiles is filled from index 0.
                for (int i = 1; i <= pagesCount; i++)
                {
                    // Two-digit suffixes keep the page file names in order, as in name_01.jpg. Only
                    // the file's own name is used, so the pages stay in the random folder.
                    string newFileName = string.Format("{0}_{1}.jpg", Path.GetFileName(fileName), i.ToString("00"));
                    pageFiles[i - 1] = Path.Combine(randomFolder, newFileName);
                    ExportItem(document, pages[i], pageFiles[i - 1], idExport.idJPG, exportParameter: exportParameter);
                }
                Log.Debug("ExportArticleMultiPage - Merging JPG");
                // The extension is settled before saving, so a bare name such as out/report
                // becomes out/report.jpg.
                if (!Path.HasExtension(fileName)) fileName += ".jpg";
                if (pageFiles.Length > 1)
                {
                    // The merged bitmap is saved as JPEG, the page files are then deleted, and the
                    // bitmap is disposed to free its image memory.
                    var bitmap = CombineBitmap(pageFiles, false, true);
                    bitmap.Save(fileName, ImageFormat.Jpeg);
                    foreach (string s in pageFiles)
                    {
                        File.Delete(s);
                    }
                    bitmap.Dispose();
                    bitmap = null;
                }
                else
                {
                    // A single page needs no merge, so its file is copied over any existing
                    // output.
                    File.Copy(pageFiles[0], fileName, true);
                }
                Directory.Delete(randomFolder, true);
            }
            else
            {
                // Border, in document units, kept around the content once the margins are removed.
                // It is added twice to each page dimension below.
                double articleMargin = 10;
                int pagesCount = pages.Count;
                var oldPageSetting = new List<ExportMultiPage>();
                // The first page's margins stand for the whole document when the page size is
                // shrunk later.
                double[] oldDocMargin = GetMargin(document, 1, false);

                for (int i = 1; i <= pagesCount; i++)
                {
                    double[] oldPageMargin = GetMargin(document, i, false);
                    InDesign.Page page = pages[i];
                    dynamic pageItems = page.PageItems;
                    // Pages with no items are skipped: nothing is moved and their margins stay as
                    // they are.
                    if (pageItems.Count > 0)
                    {
                        var oldPage = new ExportMultiPage();
                        oldPage.PageNumber = i;
                        oldPage.MarginTop = page.MarginPreferences.Top;
                        oldPage.MarginLeft = page.MarginPreferences.Left;
                        oldPage.MarginBottom = page.MarginPreferences.Bottom;
                        oldPage.MarginRight = page.MarginPreferences.Right;
                        //Move Page Item 
                        dynamic group;



                        // Grouping lets all of the page's content move as one unit. Grouped
                        // records that the group must be taken apart again on restore.
                        if (pageItems.Count > 1)
                        {
                            group = document.Groups.Add(pageItems);
                            oldPage.Grouped = true;
                        }
                        else
                        {
                            group = pageItems[1];
                        }

                        // Only the collection is released here; the group or single item is still
                        // held through group.
                        Marshal.FinalReleaseComObject(pageItems);
                        dynamic visibleBounds = group.VisibleBounds;
                        // yTop, xLeft, yBottom, xRight -> top, left, bottom, right
                        oldPage.MoveFromTop = visibleBounds[0];
                        oldPage.MoveFromLeft = visibleBounds[1];
                        int startPageNumber = document.DocumentPreferences.StartPageNumber;
                        // Sides are told apart from the document's start page number. With start
                        // page 1, i = 2 gives (1 - 1 + 2) % 2 = 0 and takes this branch, while i =
                        // 1 takes the other.
                        if ((startPageNumber - 1 + i) % 2 == 0)
                        {
                            // Both branches shift down by half the difference of margins [2] and
                            // [0]: with 12 and 20 that is (20 - 12) / 2 = 4. Here the horizontal
                            // shift is margin [3] less the border.
                            group.Move(By: new double[2] { oldPageMargin[3] - articleMargin, (oldPageMargin[2] - oldPageMargin[0]) / 2 });
                        }
                        else
                        {
                            // On this side the content moves left by margin [1], then back right
                            // by the border.
                            group.Move(By: new double[2] { -oldPageMargin[1] + articleMargin, (oldPageMargin[2] - oldPageMargin[0]) / 2 });
                        }
                        Marshal.FinalReleaseComObject(group);
                        page.MarginPreferences.Top = 0;
                        page.MarginPreferences.Left = 0;
                        page.MarginPreferences.Bottom = 0;
                        page.MarginPreferences.Right = 0;
                        Marshal.FinalReleaseComObject(page);
                        // Only pages that had items are listed, so only those are restored.
                        oldPageSetting.Add(oldPage);
                    }
                }
                double oldPageWidth = document.DocumentPreferences.PageWidth;
                double oldPageHeight = document.DocumentPreferences.PageHeight;
                
                // The width drops both horizontal margins and gains the border on each side. For
                // example, width 210 with margins 20 and 15 becomes 210 - 20 - 15 + 20 = 195.
                document.DocumentPreferences.PageWidth = oldPageWidth - oldDocMargin[1] - oldDocMargin[3] + articleMargin * 2;
                document.DocumentPreferences.PageHeight = oldPageHeight - oldDocMargin[0] - oldDocMargin[2] + articleMargin * 2;
                if ((export & idExport.idPDF) == idExport.idPDF)
                {
                    // The document itself is passed as the item, so the PDF covers every page at
                    // the reduced size.
                    ExportItemToPdf(document, document, fileName,preset);
                }
                if ((export & idExport.idJPG) == idExport.idJPG)
                {
                    var pageFiles = new string[pagesCount];
                    for (int i = 1; i <= pagesCount; i++)
                    {
                        //Export Article Separate Page 
                        InDesign.Page page = pages[i];
                        dynamic pageItems = page.PageItems;
                        string extension = string.Empty;
                        string pageFileName = fileName;
                        // With several pages, each page gets its own numbered file beside the
                        // output. Unlike plain mode, the number is not zero-padded here.
                        if (pagesCount != 1)
                        {
                            pageFileName = Path.GetFileNameWithoutExtension(fileName);
                            string directory = Path.GetDirectoryName(fileName);
                            pageFileName = Path.Combine(directory, pageFileName);
                            if (Path.HasExtension(fileName))
                            {
                                extension = Path.GetExtension(fileName);
                            }
                            else
                            {
                                extension = ".jpg";
                            }
                            // For example, out/a.png on page 3 becomes out/a_3.png, and out/a
                            // becomes out/a_3.jpg.
                            pageFileName = string.Format("{0}_{1}{2}", pageFileName, i, extension);
                        }
                        // A single page is exported by its content: the page itself when it is
                        // empty, its only item, or a temporary group of all items that is
                        // ungrouped straight after the export.
                        if (pagesCount == 1)
                        {
                            if (pageItems.Count == 0)
                            {
                                ExportItem(document, page, pageFileName, idExport.idJPG, preset,exportParameter: exportParameter);
                            }
                            else if (pageItems.Count == 1)
                            {
                                ExportItem(document, pageItems[1], pageFileName, idExport.idJPG, preset, exportParameter: exportParameter);
                            }
                            else
                            {
                                InDesign.Group group = document.Groups.Add(pageItems);
                                ExportItem(document, group, pageFileName, idExport.idJPG, preset, exportParameter: exportParameter); group.Ungroup(); Marshal.FinalReleaseComObject(group);
                            }
                        }
                        else
                        {
                            // With several pages, whole pages are exported at the shrunken page
                            // size.
                            ExportItem(document, page, pageFileName, idExport.idJPG, preset, exportParameter: exportParameter);
                        }
                        Marshal.FinalReleaseComObject(pageItems);
                        Marshal.FinalReleaseComObject(page);
                        pageFiles[i - 1] = pageFileName;
                    }
                    Log.Debug("ExportArticleMultiPage - Merging JPG");
                    // Only a multi-page export is merged. With one page, pageFileName equals
                    // fileName, so that file is already the result.
                    if (pageFiles.Length > 1)
                    {
                        var bitmap = CombineBitmap(pageFiles, false);
                        // Page files were named with .jpg when fileName lacked an extension, and
                        // the merged file follows the same rule.
                        if (!Path.HasExtension(fileName)) fileName += ".jpg";
                        bitmap.Save(fileName, ImageFormat.Jpeg);
                        foreach (string s in pageFiles)
                        {
                            File.Delete(s);
                        }
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    pageFiles = null;
                }
                // The original size is restored before the margins and positions. Only pages
                // recorded in oldPageSetting get their margins and items back.
                document.DocumentPreferences.PageWidth = oldPageWidth;
                document.DocumentPreferences.PageHeight = oldPageHeight;
                foreach (ExportMultiPage oldPage in oldPageSetting)
                {
                    InDesign.Page page = pages[oldPage.PageNumber];
                    page.MarginPreferences.Top = oldPage.MarginTop;
                    page.MarginPreferences.Left = oldPage.MarginLeft;
                    page.MarginPreferences.Bottom = oldPage.MarginBottom;
                    page.MarginPreferences.Right = oldPage.MarginRight;
                    // The positional argument is an absolute destination, unlike the By offset
                    // above. Item 1 is the group made earlier, so it carries all of the page's
                    // content back to the recorded left and top, and is then taken apart again.
                    dynamic moved = page.PageItems[1];
                    moved.Move(new double[] { oldPage.MoveFromLeft, oldPage.MoveFromTop });
                    if (oldPage.Grouped)
                        moved.Ungroup();
                    Marshal.FinalReleaseComObject(page);
                }
            }
            // Released last because the page loops above index into this collection.
            Marshal.FinalReleaseComObject(pages);
        }
    }
}
