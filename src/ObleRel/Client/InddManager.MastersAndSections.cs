/*
 * Helpers that act on an InDesign document through COM. ApplyMaster sets a master spread on one
 * page or on every page, and can keep a page's previous master by attaching it under the root of
 * the new master's parent chain. GetMasterFromName looks up a master spread by name. The two
 * CreatePageWithSection overloads add pages and open numbering sections, passing each new page
 * with the document's first page to ImportInformationFromPage. Collections are indexed from 1, and
 * COM wrappers are freed with Marshal.FinalReleaseComObject once the code is done with them.
 */
using System;
using NLog;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;

namespace ObleRel.Client
{
    /// <summary>
    /// Classe permettant de gérer Indesign
    /// </summary>
    public static partial class InddManager
    {
        /// <summary>
        /// Permet d'appliquer un masterSpred sur un document
        /// </summary>
        public static void ApplyMaster(InDesign.Document document, InDesign.MasterSpread masterToApply, int pageNumber = 0, bool keepAppliedMaster=false )
        {
            // Holds the page's previous master only when keepAppliedMaster is true. When
            // masterToApply is null the method does nothing.
            InDesign.MasterSpread appliedMaster = null;
            if (masterToApply != null)
            {
                // A pageNumber of 0 means every page. Any other value is used directly as the
                // 1-based index into document.Pages.
                if (pageNumber.Equals(0))
                {
                    int pagesCount = document.Pages.Count;
                    for (int i = 1; i <= pagesCount; i++)
                    {
                        // Reset on each pass so that a master kept for the previous page is not
                        // chained or released again.
                        appliedMaster = null;
                        if (keepAppliedMaster)
                            appliedMaster = document.Pages[i].AppliedMaster;
                        document.Pages[i].AppliedMaster = masterToApply;
                        var master = masterToApply;
                        // Walks up from masterToApply to the root of its parent chain, the master
                        // with no AppliedMaster, so the kept master sits above the whole chain.
                        // For example, if B is based on A, the kept master becomes A's parent.
                        while (master.AppliedMaster!=null)
                            master = master.AppliedMaster;
                        try
                        {
                            // When keepAppliedMaster is false, this assigns null to a root whose
                            // parent is already null.
                            master.AppliedMaster = appliedMaster;
                        }
                        catch (Exception ex)
                        {
                            // A rejected assignment is only logged at info level, and the loop
                            // moves on to the next page.
                            _log.InfoException(string.Format("The master {0} is already applied", appliedMaster != null ? appliedMaster.Name : string.Empty), ex);
                        }
                        // The master parent found by walking the chain is released, unless it is
                        // masterToApply itself, which the next pages still apply.
                        if ((object)master != (object)masterToApply)
                            Marshal.FinalReleaseComObject(master);
                        // The kept wrapper is released after chaining, so each page reads its own
                        // master afresh.
                        if (appliedMaster!=null)
                            Marshal.FinalReleaseComObject(appliedMaster);
                    }
                }
                else
                {
                    if (keepAppliedMaster)
                        appliedMaster = document.Pages[pageNumber].AppliedMaster;
                    document.Pages[pageNumber].AppliedMaster = masterToApply;
                    var master = masterToApply;
                    while (master.AppliedMaster != null)
                        master = master.AppliedMaster;
                    // Unlike the all-pages branch, the root is changed only when a previous master
                    // was kept. Otherwise the chain is left untouched.
                    if (appliedMaster != null)
                    {
                        try
                        {
                            master.AppliedMaster = appliedMaster;
                        }
                        catch (Exception ex)
                        {
                            _log.InfoException(string.Format("The master {0} is already applied", appliedMaster.Name), ex);
                        }
                        Marshal.FinalReleaseComObject(master);
                        Marshal.FinalReleaseComObject(appliedMaster);
                    }
                }
            }
        }

        /// <summary>
        /// Permet de récupérer le master en fonction de son nom
        /// </summary>
        public static InDesign.MasterSpread GetMasterFromName(InDesign.Document document, string masterName)
        {
            // Searches linearly by exact, case-sensitive name. The collection wrapper is released
            // on both exits, but the returned master is left for the caller to release.
            InDesign.MasterSpreads masters = document.MasterSpreads;
            int count = masters.Count;
            for (int i = 1; i <= count; i++)
            {
                 InDesign.MasterSpread master = masters[i];
                 if (master.Name.Equals(masterName))
                 {
                     Marshal.FinalReleaseComObject(masters);
                     return master;
                 }
            }
            Marshal.FinalReleaseComObject(masters);
            return null;
        }

        /// <summary>
        /// Permet de créer une le nombre de pages mannquantes
        /// </summary>
        public static void CreatePageWithSection(InDesign.Document document, int[] pages)
        {
            // pages lists page numbers in order. The first entry sets the document start number
            // and reuses the existing first page. Each number that follows the previous one adds a
            // page, and any other number adds a page plus a section that restarts numbering there.
            // For {5, 6, 9}: start is 5 and lastPage 6; 6 matches, so a page is added and lastPage
            // becomes 7; 9 differs, so a page and a section starting at 9 are added and lastPage
            // becomes 10. An empty array changes nothing.
            int lastPage = 1;
            for (int i = 0; i < pages.Length; i++)
            {
                if (i == 0)
                {
                    document.DocumentPreferences.StartPageNumber = pages[i];
                    lastPage = pages[i] + 1;
                }
                else if (pages[i] == lastPage)
                {
                    var page = document.Pages.Add(InDesign.idLocationOptions.idUnknown);
                    ImportInformationFromPage(page, document.Pages[1]);
                    lastPage = lastPage + 1;
                    Marshal.FinalReleaseComObject(page);
                }
                else
                {
                    lastPage = pages[i];
                    var page = document.Pages.Add(InDesign.idLocationOptions.idUnknown);
                    ImportInformationFromPage(page, document.Pages[1]);
                    var sectionLastPage = document.Sections.Add();
                    sectionLastPage.ContinueNumbering = false;
                    sectionLastPage.PageNumberStart = lastPage;
                    lastPage = lastPage + 1;
                    Marshal.FinalReleaseComObject(sectionLastPage);
                    Marshal.FinalReleaseComObject(page);
                }                
            }
            
        }

        /// <summary>
        /// Permet de créer une section à partir d'un nombre de page et d'un préfixe
        /// </summary>
        /// <param name="document">Document dans lequel on ajoute la section</param>
        /// <param name="pageNumber">Le nombre de page à créer</param>
        /// <param name="prefix">Le préfixe à utiliser pour la numérotation des pages</param>
        public static void CreatePageWithSection(InDesign.Document document, int pageNumber, string prefix, bool keepPreviousPage=true)
        {
            // pageNumber is a count. With keepPreviousPage true the method adds pageNumber pages,
            // otherwise pageNumber - 1, so 3 gives three or two new pages. A count of 0 or less
            // does nothing.
            for (int i = 0; i < pageNumber; i++)
            {
                if (i.Equals(0))
                {
                    if (keepPreviousPage)
                    {
                        var page = document.Pages.Add(InDesign.idLocationOptions.idUnknown);
                        ImportInformationFromPage(page, document.Pages[1]);
                        Marshal.FinalReleaseComObject(page);
                    }
                    // Ajoute la premiere page dans une nouvelle section
                    var section = document.Sections.Add();
                    section.ContinueNumbering = false;
                    // Numbering restarts at 1 under the given prefix, whatever the document's
                    // start page is.
                    section.PageNumberStart = 1;
                    section.SectionPrefix = prefix;
                    Marshal.FinalReleaseComObject(section);
                }
                else
                {
                    // The remaining pages are added without any new section.
                    var page = document.Pages.Add(InDesign.idLocationOptions.idUnknown);
                    ImportInformationFromPage(page, document.Pages[1]);
                    Marshal.FinalReleaseComObject(page);
                }
            }
        }
    }
}
