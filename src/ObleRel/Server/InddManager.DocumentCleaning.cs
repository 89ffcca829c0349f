/*
 * Strips labels from an InDesign document and its pages, page items and stories, deletes items
 * that sit on a spread but not on any page, and replaces the master spreads with one new spread.
 * The methods walk InDesign's 1-based COM collections and release many of the proxies they fetch
 * with Marshal.FinalReleaseComObject.
 */
using System;
using System.Runtime.InteropServices;
using InDesign;
using NLog;
namespace ObleRel.Server
{
    public static partial class InddManager
    {
        public static void CleanHiddenProperties(Document document)
        {
            try
            {
                document.Label = String.Empty;
                var pages = document.Pages;
                var count = pages.Count;
                // InDesign collections are 1-based, so the loop runs from 1 through Count
                // inclusive.
                for (var i = 1; i <= count; i++)
                    pages[i].Label = string.Empty;

                var allPageItems = document.AllPageItems;
                count = allPageItems.Count;
                for (var i = 1; i <= count; i++)
                    allPageItems[i].Label = string.Empty;

                Marshal.FinalReleaseComObject(allPageItems);


                var stories = document.Stories;
                count = stories.Count;
                for (var i = 1; i <= count; i++)
                    stories[i].Label = string.Empty;
                Marshal.FinalReleaseComObject(stories);
                Marshal.FinalReleaseComObject(pages);
            }
            catch (Exception ex)
            {
                _log.ErrorException("Unable to clean the hidden properties", ex);
                // After logging, the exception is rethrown so the caller still sees the failure.
                throw;
            }
        }

        public static void CleanDocumentSpreads(Document document)
        {
            var spreads = document.Spreads;
            var count = spreads.Count;
            for (var spreadIndex = 1; spreadIndex <= count; spreadIndex++)
            {
                Spread spread = spreads[spreadIndex];
                var items = spread.PageItems;
                // The loop runs backwards because a deletion shifts the indexes of later items.
                // With three items, deleting item 3 leaves items 1 and 2 where they were.
                for (var j = items.Count; j > 0; j--)
                {
                    var pageItem = items[j];
                    // A null ParentPage means the item belongs to no page of the spread, so only
                    // such items are removed.
                    if (pageItem.ParentPage == null)
                    {
                        if (pageItem.Locked)
                            pageItem.Locked = false;

                        // A locked layer blocks deletion, so the layer is unlocked just for the
                        // delete and then locked again.
                        if (pageItem.ItemLayer.Locked)
                        {
                            Layer layer = pageItem.ItemLayer;
                            layer.Locked = false;
                            pageItem.Delete();
                            layer.Locked = true;
                        }
                        else
                            pageItem.Delete();
                    }

                    Marshal.FinalReleaseComObject(pageItem);
                }
                Marshal.FinalReleaseComObject(items);
                Marshal.FinalReleaseComObject(spread);
            }

            Marshal.FinalReleaseComObject(spreads);

        }

        public static void RemoveMasterSpread(Document document)
        {
            // A new master spread is added first so the document keeps at least one. The loop
            // starts at Count-1, so only the spread at index Count survives: with two masters plus
            // the added one, it deletes indexes 2 and 1.
            document.MasterSpreads.Add(System.Reflection.Missing.Value);
            for (var i = document.MasterSpreads.Count - 1; i > 0; i--)
            {
                document.MasterSpreads[i].Delete();
            }
        }
    }
}
