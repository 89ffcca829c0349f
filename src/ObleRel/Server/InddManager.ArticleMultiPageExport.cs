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
        /// Exports the article as one picture. In plain mode, each page is rendered to JPG and the
        /// results are stitched together. Otherwise, each page is cropped to its content, exported
        /// as PDF and/or JPG according to the export flags, and then page size, margins and content
        /// positions are restored.
        /// </summary>
        public static void ExportArticleMultiPage(InDesign.Document document, string fileName, idExport export = idExport.idPDF | idExport.idJPG, string preset = null, bool isPlain = false, Export exportParameter =null)
        {
            var pages = document.Pages;
            if (isPlain == true)
            {
                string randomFolder = Path.GetRandomFileName();
                Directory.CreateDirectory(randomFolder);
                int pagesCount = pages.Count;
                var pagesOld = new string[pagesCount];
                for (int i = 1; i <= pagesCount; i++)
                {
                    // Two-digit suffixes keep the page file names in order, as in name_01.jpg. Only
                    // the file's own name is used, so the pages stay in the random folder.
                    string newFileName = string.Format("{0}_{1}.jpg", Path.GetFileName(fileName), i.ToString("00"));
                    pagesOld[i - 1] = Path.Combine(randomFolder, newFileName);
                    ExportItem(document, pages[(object)i], pagesOld[i - 1], idExport.idJPG, exportParameter: exportParameter);
                }
                Log.Debug("ExportArticleMultiPage - Merging JPG");
                // The extension is added only after the page names are built from the bare name.
                if (!Path.HasExtension(fileName)) fileName += ".jpg";
                if (pagesOld.Length > 1)
                {
                    var bitmap = CombineBitmap(pagesOld, false, true);
                    bitmap.Save(fileName, ImageFormat.Jpeg);
                    foreach (string s in pagesOld)
                    {
                        File.Delete(s);
                    }
                    bitmap.Dispose();
                    bitmap = null;
                }
                else
                {
                    // A single page is copied rather than merged; its temporary file goes with the
                    // folder.
                    File.Copy(pagesOld[0], fileName, true);
                }
                // Recursive delete also removes any page files that are left over.
                Directory.Delete(randomFolder, true);
            }
            else
            {
                double artcleMargin = 10;
                int pagesCount = pages.Count;
                var oldPageSetting = new List<ExportMultiPage>();
                double[] oldDocMargin = GetMargin(document, 1, false);

                for (int i = 1; i <= pagesCount; i++)
                {
                    double[] oldPageMargin = GetMargin(document, i, false);
                    InDesign.Page page = pages[(object)i];
                    dynamic pageItems = page.PageItems;
                    if (pageItems.Count > 0)
                    {
                        var oldPage = new ExportMultiPage();
                        oldPage.PageNumber = i;
                        oldPage.MarginTop = page.MarginPreferences.Top;
                        oldPage.MarginLeft = page.MarginPreferences.Left;
                        oldPage.MarginBottom = page.MarginPreferences.Bottom;
                        oldPage.MarginRight = page.MarginPreferences.Right;
                        //Move Page Item 
                        ExportMultiPage temp = oldPage;
                        dynamic tmpGroup;



                        if (pageItems.Count > 1)
                        {
                            tmpGroup = document.Groups.Add(pageItems);
                            oldPage.Grouped = true;
                        }
                        else
                        {
                            tmpGroup = pageItems[1];
                        }

                        // Only the collection is released here; the group or single item is still
                        // held through tmpGroup.
                        Marshal.FinalReleaseComObject(pageItems);
                        dynamic visibleBounds = tmpGroup.VisibleBounds;
                        // yTop, xLeft, yBottom, xRight -> top, left, bottom, right
                        oldPage.MoveFromTop = visibleBounds[0];
                        oldPage.MoveFromLeft = visibleBounds[1];
                        int sPage = document.DocumentPreferences.StartPageNumber;
                        // Parity of the printed page number, which depends on the start page
                        // number, picks the horizontal shift. For example, with right margin 15,
                        // top 12 and bottom 18, an even page moves By {5, 3}, as x then y.
                        if ((sPage - 1 + i) % 2 == 0)
                        {
                            tmpGroup.Move(By: new double[2] { oldPageMargin[3] - artcleMargin, (oldPageMargin[2] - oldPageMargin[0]) / 2 });
                        }
                        else
                        {
                            tmpGroup.Move(By: new double[2] { -oldPageMargin[1] + artcleMargin, (oldPageMargin[2] - oldPageMargin[0]) / 2 });
                        }
                        Marshal.FinalReleaseComObject(tmpGroup);
                        // Margins are zeroed only after the move, which used the original values.
                        page.MarginPreferences.Top = 0;
                        page.MarginPreferences.Left = 0;
                        page.MarginPreferences.Bottom = 0;
                        page.MarginPreferences.Right = 0;
                        Marshal.FinalReleaseComObject(page);
                        // temp is the same object as oldPage, so the offsets set after its
                        // assignment are recorded too. Only pages that had items are listed, so
                        // only those are restored.
                        oldPageSetting.Add(temp);
                    }
                }
                // Read after the loop and before resizing, so the restore below returns the
                // original size.
                double oldPageWidth = document.DocumentPreferences.PageWidth;
                double oldPageHeight = document.DocumentPreferences.PageHeight;
                
                // Shrinks the page to the margin area plus 10 on each side. For example, width 210
                // with left 20 and right 15 gives 210 - 35 + 20 = 195.
                document.DocumentPreferences.PageWidth = oldPageWidth - oldDocMargin[1] - oldDocMargin[3] + artcleMargin * 2;
                document.DocumentPreferences.PageHeight = oldPageHeight - oldDocMargin[0] - oldDocMargin[2] + artcleMargin * 2;
                // Bit 1 selects PDF and bit 2 selects JPG; both are set by default.
                if ((1 & (int)export) == 1)
                {
                    ExportItemToPdf(document, document, fileName,preset);
                }
                if ((2 & (int)export) == 2)
                {
                    var newPages = new string[pagesCount];
                    for (int i = 1; i <= pagesCount; i++)
                    {
                        //Export Article Separate Page 
                        InDesign.Page page = pages[(object)i];
                        dynamic pageItems = page.PageItems;
                        string outputFileName = string.Empty;
                        string pageFileName = fileName;
                        // With several pages, each page is written as name_N plus the extension,
                        // defaulting to .jpg, before merging. A single page is written straight to
                        // fileName.
                        if (pagesCount != 1)
                        {
                            pageFileName = Path.GetFileNameWithoutExtension(fileName);
                            string directory = Path.GetDirectoryName(fileName);
                            pageFileName = Path.Combine(directory, pageFileName);
                            if (Path.HasExtension(fileName))
                            {
                                outputFileName = Path.GetExtension(fileName);
                            }
                            else
                            {
                                outputFileName = ".jpg";
                            }
                            pageFileName = string.Format("{0}_{1}{2}", pageFileName, i, outputFileName);
                        }
                        if (pagesCount == 1)
                        {
                            if (pageItems.Count == 0)
                            {
                                ExportItem(document, page, pageFileName, idExport.idJPG, preset,exportParameter: exportParameter);
                            }
                            else if (pageItems.Count == 1)
                            {
                                ExportItem(document, pageItems[(object)1], pageFileName, idExport.idJPG, preset, exportParameter: exportParameter);
                            }
                            else
                            {
                                // The temporary group is only for export and is ungrouped again
                                // afterwards.
                                InDesign.Group tmpGroup = document.Groups.Add(pageItems);
                                ExportItem(document, tmpGroup, pageFileName, idExport.idJPG, preset, exportParameter: exportParameter); tmpGroup.Ungroup(); Marshal.FinalReleaseComObject(tmpGroup);
                            }
                        }
                        else
                        {
                            ExportItem(document, page, pageFileName, idExport.idJPG, preset, exportParameter: exportParameter);
                        }
                        Marshal.FinalReleaseComObject(pageItems);
                        Marshal.FinalReleaseComObject(page);
                        newPages[i - 1] = pageFileName;
                    }
                    Log.Debug("ExportArticleMultiPage - Merging JPG");
                    // With one page there is no merge and no cleanup, because that page file is
                    // already the output.
                    if (newPages.Length > 1)
                    {
                        var bitmap = CombineBitmap(newPages, false);
                        if (!Path.HasExtension(fileName)) fileName += ".jpg";
                        bitmap.Save(fileName, ImageFormat.Jpeg);
                        foreach (string s in newPages)
                        {
                            File.Delete(s);
                        }
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    newPages = null;
                }
                document.DocumentPreferences.PageWidth = oldPageWidth;
                document.DocumentPreferences.PageHeight = oldPageHeight;
                foreach (ExportMultiPage temp in oldPageSetting)
                {
                    InDesign.Page pp = pages[(object)temp.PageNumber];
                    pp.MarginPreferences.Top = temp.MarginTop;
                    pp.MarginPreferences.Left = temp.MarginLeft;
                    pp.MarginPreferences.Bottom = temp.MarginBottom;
                    pp.MarginPreferences.Right = temp.MarginRight;
                    // The positional argument is an absolute destination, unlike the By offset
                    // above. Item 1 is the group made earlier, so it carries all of the page's
                    // content back to the recorded left and top, and is then taken apart again.
                    dynamic moved = pp.PageItems[1];
                    moved.Move(new double[] { temp.MoveFromLeft, temp.MoveFromTop });
                    if (temp.Grouped)
                        moved.Ungroup();
                    Marshal.FinalReleaseComObject(pp);
                }
            }
            Marshal.FinalReleaseComObject(pages);
        }
    }
}
