/*
 * Helpers over an InDesign COM document that find page items by id, tables by id inside a story
 * (including tables nested in cells), and layers by name, read an item's content type, merge all
 * pages into one spread or turn page shuffling back on, and copy page guides. Lookups return null
 * instead of throwing. COM wrappers obtained along the way are released with
 * Marshal.FinalReleaseComObject, while the objects handed back to callers stay live.
 */
using System;
using System.Runtime.InteropServices;
using InDesign;
using NLog;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// An id of 0 is treated as no item and returns null without touching the document; a
        /// failed ItemByID is logged and also yields null.
        /// </summary>
        public static dynamic ItemFromId(Document document, int id)
        {
            dynamic item = null;
            if (!id.Equals(0))
            {
                try
                {
                    item = document.AllPageItems.ItemByID(id);
                }
                catch (Exception ex)
                {
                    _log.ErrorException(String.Format("The Item '{0}' does not exist", id), ex);
                }
            }
            return item;
        }

        public static Table TableFromId(Document document, int storyId, int tableId)
        {
            // InDesign collections are 1-based, hence the loops from 1 to Count inclusive. The
            // story wrapper is released before a match is returned.
            Story story = StoryFromId(document, storyId);
            if (story != null)
            {
                int tableCount = story.Tables.Count;
                for (int j = 1; j <= tableCount; j++)
                {
                    Table table = story.Tables[j];
                    if (table.Id.Equals(tableId))
                    {
                        Marshal.FinalReleaseComObject(story);
                        return table;
                    }
                    // Nested tables are searched depth-first after each top-level table, so a
                    // story's first table and everything inside it come before its second table.
                    Table returnTable = TableFromCell(table, tableId);
                    if (returnTable != null)
                    {
                        Marshal.FinalReleaseComObject(story);
                        return returnTable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks every cell of parentTable and every table in each cell, recursing into those
        /// tables. For example, if table 7 sits in a cell of table A, which sits in cell 1 of the
        /// top table, the search goes top table, then cell 1, then table A, then its cells, then
        /// table 7.
        /// </summary>
        private static Table TableFromCell(Table parentTable, int tableId)
        {
            int cellCount = parentTable.Cells.Count;
            for (int i = 1; i <= cellCount; i++)
            {
                Cell cell = parentTable.Cells[i];
                int tableCount = cell.Tables.Count;
                for (int j = 1; j <= tableCount; j++)
                {
                    Table table = cell.Tables[j];
                    if (table.Id.Equals(tableId))
                    {
                        Marshal.FinalReleaseComObject(cell);
                        return table;
                    }
                    Table returnTable = TableFromCell(table, tableId);
                    if (returnTable != null)
                    {
                        Marshal.FinalReleaseComObject(cell);
                        return returnTable;
                    }
                }
            }
            return null;
        }

        public static Layer LayerByName(Document document, string name)
        {
            Layers layers = document.Layers;
            // Count is read once into index. The name match is exact and case-sensitive, and the
            // first matching layer is returned. A null name never matches, so null is returned.
            for (int index = layers.Count, i = 1; i <= index; i++)
            {
                Layer layer = layers[i];
                if (layer.Name.Equals(name))
                {
                    Marshal.FinalReleaseComObject(layers);
                    return layer;
                }
            }
            Marshal.FinalReleaseComObject(layers);
            return null;
        }

        public static idContentType GetContentType(dynamic item)
        {
            try
            {
                // Items without a ContentType member make the dynamic call throw, and the catch
                // turns that into the enum's zero value.
                return (idContentType)item.ContentType;
            }
            catch (Exception)
            {
                _log.Info("Content type not found : return the default");
                return default(idContentType);
            }
        }

        public static void UpdatePageToSpread(Document document, bool cleanDocument = true)
        {
            if (cleanDocument)
                CleanDocumentSpreads(document);
            // Shuffling is turned off so that moved pages stay in spread 1 instead of being
            // redistributed.
            document.DocumentPreferences.AllowPageShuffle = false;
            document.DocumentPreferences.PreserveLayoutWhenShuffling = false;
            // Each pass moves the first page of spread 2 to the end of spread 1, repeating until
            // the document reports a single spread.
            while (document.Spreads.Count > 1)
            {
                document.Spreads[2].Pages[1].Move(idLocationOptions.idAtEnd, document.Spreads[1]);
            }
        }

        public static void UpdateSpreadToPage(Document document)
        {
            // Only the preferences are restored here; pages already gathered into one spread are
            // not moved back by this method.
            document.DocumentPreferences.AllowPageShuffle = true;
            document.DocumentPreferences.PreserveLayoutWhenShuffling = true;
        }

        /// <summary>
        /// Create a new Page with the guides of the first page of the document
        /// </summary>
        /// <param name="document">Document where we add the new page</param>
        /// <returns>the new created Page</returns>
        public static Page AddPageAsFirst(Document document)
        {
            Page page = null;
            try
            {
                // The page is assigned before the guides are copied, so if copying fails part way,
                // the caller still receives the new page with only some guides.
                page = document.Pages.Add();

                // Create the list of the guide from the first page and clone it to the new one
                Page firstPage = document.Pages[1];
                Guides guides = firstPage.Guides;
                int guideCount = guides.Count;
                for (int j = 1; j <= guideCount; j++)
                {
                    // Only color, orientation and location are copied; other guide properties keep
                    // their defaults. Each guide wrapper is released every iteration.
                    Guide guideRef = guides[j];
                    Guide newGuide = page.Guides.Add();
                    newGuide.GuideColor = guideRef.GuideColor;
                    newGuide.Orientation = guideRef.Orientation;
                    newGuide.Location = guideRef.Location;
                    Marshal.FinalReleaseComObject(guideRef);
                    Marshal.FinalReleaseComObject(newGuide);
                }
                Marshal.FinalReleaseComObject(guides);
                Marshal.FinalReleaseComObject(firstPage);
            }
            catch (Exception ex)
            {
                Log.ErrorException("AddPageAsFirst - Unable to add a page", ex);
            }
            // The caller gets the page's live wrapper, or null on failure, and releases it when
            // done.
            return page;
        }

        /// <summary>
        /// Import all information from a page to another
        /// </summary>
        /// <param name="tagretPage">Page that need to be update</param>
        /// <param name="sourcePage">Page that is the source</param>
        public static void ImportInformationFromPage(Page tagretPage, Page sourcePage)
        {
            // Guides are added alongside any that the target already has, so calling this twice
            // duplicates them. An error is logged and swallowed, leaving whatever guides were
            // copied before it.
            try
            {
                // Create the list of the guide from the source page and clone it to the target one
                Guides guides = sourcePage.Guides;
                int guideCount = guides.Count;
                for (int j = 1; j <= guideCount; j++)
                {
                    Guide guideRef = guides[j];
                    Guide newGuide = tagretPage.Guides.Add();
                    newGuide.GuideColor = guideRef.GuideColor;
                    newGuide.Orientation = guideRef.Orientation;
                    newGuide.Location = guideRef.Location;
                    Marshal.FinalReleaseComObject(guideRef);
                    Marshal.FinalReleaseComObject(newGuide);
                }
                Marshal.FinalReleaseComObject(guides);
            }
            catch (Exception ex)
            {
                Log.ErrorException("ImportInformationFromPage - Unable to clone information", ex);
            }
        }
    }
}
