/*
 * Helpers over the InDesign COM object model that look up a table by id (including tables nested
 * inside cells at any depth), look up a layer by name, read an item's content type with a
 * fallback, and switch a document between a single merged spread and normal page shuffling. Two
 * further helpers add or target a page and copy ruler guides onto it from another page.
 * Collections are walked by index from 1 to Count. Intermediate container wrappers are released
 * with Marshal.FinalReleaseComObject once the search or copy is done, while the object found or
 * created is handed back to the caller.
 */
using InDesign;
using NLog;
using System;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    /// <summary>
    /// This static class contains helper methods to work with InDesign
    /// </summary>
    public static partial class InddManager
    {
        /// <summary>
        /// Obtain the table of a specific id in the document
        /// </summary>
        /// <param name="tableId"></param>
        /// <returns></returns>
        public static Table TableFromId(Document document, int storyId, int tableId)
        {
            // The story is resolved first; if StoryFromId gives null, the search is skipped and
            // the method returns null.
            Story story = StoryFromId(document, storyId);

            if (story != null)
            {
                int count = story.Tables.Count;
                // InDesign collections are indexed from 1, so the loop runs from 1 through Count
                // inclusive.
                for (int i = 1; i <= count; i++)
                {
                    Table table = story.Tables[i];
                    if (table.Id.Equals(tableId))
                    {
                        Marshal.FinalReleaseComObject(story);
                        return table;
                    }
                    else
                    {
                        //Check all the cells is nested table
                        table = TableFromCell(table, tableId);

                        //If not null is the found table
                        if (table != null)
                        {
                            Marshal.FinalReleaseComObject(story);
                            return table;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search through every cell of a table and every table inside those cells,
        /// recursing into each nested table, so a table at any depth is found. Returns null when no
        /// match exists below parentTable.
        /// </summary>
        private static Table TableFromCell(Table parentTable, int tableId)
        {
            int count = parentTable.Cells.Count;
            for (int cell = 1; cell <= count; cell++)
            {
                Cell currentCell = parentTable.Cells[cell];
                int countCellTable = currentCell.Tables.Count;
                for (int i = 1; i <= countCellTable; i++)
                {
                    Table nestedTable = currentCell.Tables[i];

                    if (nestedTable.Id.Equals(tableId))
                    {
                        Marshal.FinalReleaseComObject(currentCell);
                        return nestedTable;
                    }
                    else
                    {
                        // Recursing here means a table three levels deep, inside a cell of a table
                        // inside a cell, is still reached before the next sibling table is tried.
                        nestedTable = TableFromCell(nestedTable, tableId);

                        if (nestedTable != null)
                        {
                            Marshal.FinalReleaseComObject(currentCell);
                            return nestedTable;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get a layer from a list
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Layer LayerByName(Document document, string name)
        {
            Layers layers = document.Layers;

            int count = layers.Count;

            for (int i = 1; i <= count; i++)
            {
                Layer layer = layers[i];
                // The match is exact and case-sensitive; when several layers share the name, the
                // one with the lowest index is returned.
                if (layer.Name.Equals((name)))
                {
                    Marshal.FinalReleaseComObject(layers);
                    return layer;
                }
            }

            // The collection wrapper is released on both exits, and the matching layer is returned
            // to the caller.
            Marshal.FinalReleaseComObject(layers);
            return null;
        }

        /// <summary>
        /// Get the type from the item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static idContentType GetContentType(dynamic item)
        {
            try
            {
                // Read late-bound through dynamic, so any object exposing ContentType works. An
                // item lacking the property throws, and that is turned into the enum's default
                // value instead.
                return (idContentType)item.ContentType;
            }
            catch (Exception)
            {
                _log.Info("Content type not found : return the default");
                return default(idContentType);
            }
        }

        /// <summary>
        /// Update the ixvezo document to support spread
        /// </summary>
        /// <param name="document"></param>
        /// <param name="cleanDocument">Clean new spread</param>
        public static void UpdatePageToSpread(Document document, bool cleanDocument = true)
        {
            // Existing spreads are cleaned before merging unless the caller passes false.
            if (cleanDocument)
                CleanDocumentSpreads(document);

            // Shuffling is turned off so that moved pages stay together in one spread rather than
            // being redistributed.
            document.DocumentPreferences.AllowPageShuffle = false;
            document.DocumentPreferences.PreserveLayoutWhenShuffling = false;
            // Repeatedly moves the first page of spread 2 to the end of spread 1. For example,
            // spreads of 2, 2 and 1 pages take five moves, ending with one spread of 5 pages. The
            // loop ends only when Spreads.Count reaches 1, so it relies on an emptied spread
            // leaving the collection.
            while (document.Spreads.Count > 1)
            {
                document.Spreads[2].Pages[1].Move(idLocationOptions.idAtEnd, document.Spreads[1]);
            }
        }

        /// <summary>
        /// Update the ixvezo document to not support spread
        /// </summary>
        /// <param name="document"></param>
        public static void UpdateSpreadToPage(Document document)
        {
            // Undoes only the two preferences set by UpdatePageToSpread; pages already merged into
            // one spread are not moved back.
            document.DocumentPreferences.AllowPageShuffle = true;
            document.DocumentPreferences.PreserveLayoutWhenShuffling = true;
        }

        public static Page AddPageAsFirst(Document document)
        {
            Page newPage = null;
            try
            {
                // Add is called with no arguments, and the guides are then copied from whatever
                // page sits at index 1 afterwards.
                newPage = document.Pages.Add();
                Page firstPage = document.Pages[1];
                Guides guides = firstPage.Guides;
                //Create for the new pages the guides
                int count = guides.Count;
                for (int i = 1; i <= count; i++)
                {
                    Guide templateGuide = guides[i];
                    // Missing.Value fills the COM optional parameter; the new guide's color,
                    // orientation and location are then copied one by one.
                    Guide guide = newPage.Guides.Add(System.Reflection.Missing.Value);
                    guide.GuideColor = templateGuide.GuideColor;
                    guide.Orientation = templateGuide.Orientation;
                    guide.Location = templateGuide.Location;
                    Marshal.FinalReleaseComObject(templateGuide);
                    Marshal.FinalReleaseComObject(guide);
                }
                Marshal.FinalReleaseComObject(guides);
                Marshal.FinalReleaseComObject(firstPage);
            }
            catch (Exception e)
            {
                // On failure the error is logged and newPage is returned, which is null if Add
                // itself failed or the page created before the failure otherwise.
                Log.ErrorException("AddPageAsFirst - Unable to add a page", e);
            }

            // The caller gets the page's live wrapper and releases it when done.
            return newPage;
        }

        /// <summary>
        /// Copy the guides of the source page to the target page
        /// </summary>
        /// <param name="tagretPage"></param>
        /// <param name="sourcePage"></param>
        public static void ImportInformationFromPage(Page tagretPage, Page sourcePage)
        {
            try
            {
                // Each guide of sourcePage becomes a new guide on the target page with the same
                // color, orientation and location. Guides already on the target are kept, so
                // calling twice duplicates them.
                Guides guides = sourcePage.Guides;
                int count = guides.Count;
                for (int i = 1; i <= count; i++)
                {
                    Guide templateGuide = guides[i];
                    Guide pageGuide = tagretPage.Guides.Add(System.Reflection.Missing.Value);
                    pageGuide.GuideColor = templateGuide.GuideColor;
                    pageGuide.Orientation = templateGuide.Orientation;
                    pageGuide.Location = templateGuide.Location;
                    Marshal.FinalReleaseComObject(templateGuide);
                    Marshal.FinalReleaseComObject(pageGuide);
                }
                Marshal.FinalReleaseComObject(guides);
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown, so a failure partway leaves the guides copied
                // so far on the target page.
                Log.ErrorException("ImportInformationFromPage - Unable to clone information", e);
            }

        }
    }
}
