/*
 * Copies master spreads from one InDesign document into another and applies a named master to
 * pages through the InDesign object model. ImportMasters can first add a suffix to the source
 * masters' base names, then duplicates into the target each master whose name it does not already
 * hold, using GetMasterFromName for the lookup. ApplyMaster finds a master by name and either
 * replaces a page's applied master or, when asked to keep it, attaches the new master at the
 * bottom of that page's master chain.
 */
using InDesign;
using NLog;
using System;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// The renaming changes the source document's own masters, before any are copied; for
        /// example, base name "Body" with suffix "FR" becomes "Body_FR".
        /// </summary>
        public static void ImportMasters(Document targetDocument, Document sourceDocument, string targetBaseNameMaster = null)
        {
            MasterSpreads masters = sourceDocument.MasterSpreads;
            int count = masters.Count;

            //Rename 
            if (!string.IsNullOrEmpty(targetBaseNameMaster))
            {
                // InDesign collections are indexed from 1, so the loop runs from 1 to count
                // inclusive.
                for (int i = 1; i <= count; i++)
                {
                    // Skipping names that already contain the suffix keeps repeated imports from
                    // stacking suffixes such as "Body_FR_FR".
                    if (!masters[i].BaseName.Contains(targetBaseNameMaster))
                    {
                        try
                        {
                            masters[i].BaseName = string.Format("{0}_{1}", masters[i].BaseName, targetBaseNameMaster);
                        }
                        catch (Exception ex)
                        {
                            // A failed rename is only logged, and that master is still imported
                            // under its old name.
                            Log.WarnException(string.Format("Unable to rename the master with the extension {0}", targetBaseNameMaster), ex);
                        }
                    }
                }
            }

            // Masters whose name already exists in the target are left as they are, so the
            // target's version is kept.
            for (int i = 1; i <= count; i++)
            {
                // tests if the target document doesn't already hold this master
                if (GetMasterFromName(targetDocument, masters[i].Name) == null)
                {
                    masters[i].Duplicate(idLocationOptions.idAtEnd, targetDocument);
                }
            }

            Marshal.FinalReleaseComObject(masters);
        }

        /// <summary>
        /// A pageNumber of 0 applies to every page, and any other value is a 1-based page index; if
        /// no master has the given name, nothing changes.
        /// </summary>
        public static void ApplyMaster(Document document, string masterName, int pageNumber = 0, bool keepAppliedMaster = false)
        {
            // gets the renamed master from the targeted document
            MasterSpread master;
            if ((master = GetMasterFromName(document, masterName)) != null)
            {
                if (pageNumber.Equals(0))
                {
                    int pageCount = document.Pages.Count;
                    for (int i = 1; i <= pageCount; i++)
                    {
                        MasterSpread appliedMaster;
                        if (keepAppliedMaster)
                        {
                            if ((appliedMaster = document.Pages[i].AppliedMaster) != null)
                            {
                                // Walks to the last master in the chain so the new master is
                                // attached beneath all masters already applied, unless an earlier
                                // page sharing this chain already ends it with the new master.
                                while (appliedMaster.AppliedMaster != null) { appliedMaster = appliedMaster.AppliedMaster; }
                                // Reference comparison stops the master from being chained onto
                                // itself.
                                if ((object)appliedMaster != (object)master)
                                {
                                    appliedMaster.AppliedMaster = master;
                                    Marshal.FinalReleaseComObject(appliedMaster);
                                }
                                // Skipping to the next page leaves the page's existing applied
                                // master in place.
                                continue;
                            }
                        }
                        // Reached when existing masters are not kept or the page has none, so the
                        // master replaces whatever was applied.
                        document.Pages[i].AppliedMaster = master;
                    }
                }
                else
                {
                    MasterSpread appliedMaster;
                    if (keepAppliedMaster)
                    {
                        if ((appliedMaster = document.Pages[pageNumber].AppliedMaster) != null)
                        {
                            while (appliedMaster.AppliedMaster != null) { appliedMaster = appliedMaster.AppliedMaster; }
                            if ((object)appliedMaster != (object)master)
                            {
                                appliedMaster.AppliedMaster = master;
                                Marshal.FinalReleaseComObject(appliedMaster);
                            }
                            // The master is released here because the early return skips the
                            // release at the end.
                            Marshal.FinalReleaseComObject(master);
                            return;
                        }
                    }
                    document.Pages[pageNumber].AppliedMaster = master;
                }
                Marshal.FinalReleaseComObject(master);
            }
        }
    }
}
