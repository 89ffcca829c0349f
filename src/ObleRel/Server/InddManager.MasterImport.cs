using System;
using System.Linq;
using System.Runtime.InteropServices;
using InDesign;

namespace ObleRel.Server
{
    /// <summary>
    /// Manage Indesign Document
    /// </summary>
    public static partial class InddManager
    {
        /// <summary>
        /// Import masters from one document to a blank target
        /// </summary>
        /// <param name="targetDocument">A Document that we will use as target</param>
        /// <param name="sourceDocument">A Document that we will use as source</param>
        /// <param name="targetBaseNameMaster">If filled with no empty/null value, uses it as extension to the master</param>
        public static void ImportMasters(Document targetDocument, Document sourceDocument, string targetBaseNameMaster = null)
        {
            //Masters
            MasterSpreads sourceMasterSpreads = sourceDocument.MasterSpreads;
            // InDesign collections are indexed from 1, so the loops below run from 1 to Count
            // inclusive.
            int sourceCountMasterSpread = sourceMasterSpreads.Count;
            // If we have an extension to the base name, Change the base name and add if we want 
            if (String.IsNullOrEmpty(targetBaseNameMaster) == false)
            {
                for (int i = 1; i <= sourceCountMasterSpread; i++)
                {
                    // Masters that already carry the extension are skipped, so running the import
                    // twice does not append it a second time.
                    if (sourceMasterSpreads[i].BaseName.Contains(targetBaseNameMaster) == false)
                    {
                        try
                        {
                            // The source document itself is renamed, not a copy, so the suffix
                            // stays on the source masters after this method returns.
                            sourceMasterSpreads[i].BaseName = string.Format("{0}_{1}", sourceMasterSpreads[i].BaseName, targetBaseNameMaster);
                        }
                        catch (Exception exception)
                        {
                            Log.WarnException(string.Format("Unable to rename the master with the extension {0}", targetBaseNameMaster), exception);
                        }
                    }
                }
            }
            //We do an duplication of the source to point us that is a source
            for (int j = 1; j <= sourceCountMasterSpread; j++)
            {
                // The check uses Name, which is read after any renaming above, so a prefixed
                // master is compared with the target under its new name.
                if (GetMasterFromName(targetDocument, sourceMasterSpreads[j].Name) == null)
                {
                    sourceMasterSpreads[j].Duplicate(idLocationOptions.idAtEnd, targetDocument);
                }
            }
            // FinalReleaseComObject drops every runtime reference to the collection at once, so
            // sourceMasterSpreads must not be touched after this line.
            Marshal.FinalReleaseComObject(sourceMasterSpreads);
        }

        /// <summary>
        /// Apply a master to a page of a document
        /// </summary>
        /// <param name="document">The document</param>
        /// <param name="masterName">The name of the master we want to apply</param>        
        /// <param name="pageNumber">The page number</param>
        /// <param name="keepAppliedMaster">boolean to define if we keep the base master</param>
        public static void ApplyMaster(Document document,
                                       string masterName,
                                       int pageNumber = 0,
                                       bool keepAppliedMaster = false)
        {
            MasterSpread master = null;
            if ((master = GetMasterFromName(document, masterName)) != null)
            {
                // A page number of 0 means every page, because InDesign page indexes start at 1.
                if (pageNumber.Equals(0))
                {
                    //We want to apply the master every where in the project
                    int countAllPages = document.Pages.Count;
                    for (int i = 1; i <= countAllPages; i++)
                    {
                        MasterSpread appliedMaster = null;
                        //If we want to keep the master applied
                        if (keepAppliedMaster)
                        {
                            if ((appliedMaster = document.Pages[i].AppliedMaster) != null)
                            {
                                // Walk to the deepest master in the based-on chain, so the chosen
                                // master goes beneath every master already applied instead of
                                // replacing the page's own master.
                                while (appliedMaster.AppliedMaster != null)
                                    appliedMaster = appliedMaster.AppliedMaster;
                                // A chain shared with an earlier page already ends with the
                                // chosen master, which must not become its own parent.
                                if ((object)appliedMaster != (object)master)
                                {
                                    appliedMaster.AppliedMaster = master;
                                    // Releasing here also releases the shared wrapper for whatever
                                    // master ended the chain, which the next page may reach again.
                                    Marshal.FinalReleaseComObject(appliedMaster);
                                }
                                continue;
                            }

                        }
                        document.Pages[i].AppliedMaster = master;
                    }
                }
                else
                {
                    MasterSpread appliedMaster = null;
                    //If we want to keep the master
                    if (keepAppliedMaster)
                    {
                        if ((appliedMaster = document.Pages[pageNumber].AppliedMaster) != null)
                        {
                            while (appliedMaster.AppliedMaster != null)
                                appliedMaster = appliedMaster.AppliedMaster;
                            if ((object)appliedMaster != (object)master)
                            {
                                appliedMaster.AppliedMaster = master;
                                Marshal.FinalReleaseComObject(appliedMaster);
                            }
                        }
                        else
                            document.Pages[pageNumber].AppliedMaster = master;
                    }
                    else
                        document.Pages[pageNumber].AppliedMaster = master;
                }
                // When the name is not found in the document, nothing is applied and no error is
                // raised.
                Marshal.FinalReleaseComObject(master);
            }
        }

    }
}
