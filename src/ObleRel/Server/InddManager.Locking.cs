/*
 * Locks InDesign page items whose label holds JSON with Locked or Fixed set. LockDocument passes
 * each top-level page item to the one-argument LockItem and releases its COM wrapper afterwards.
 * The two-argument LockItem also handles groups recursively: a nested call with fromGroup true
 * only reports whether the item counts as marked. The top-level call then locks the whole group if
 * every child is marked, or ungroups it and handles the children one by one if only some are.
 */
using System.Runtime.InteropServices;
using InDesign;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        public static void LockDocument(Document document)
        {
            var pageItems = document.PageItems;

            // InDesign collections are indexed from 1, so the loop runs from 1 to Count.
            for (var i = 1; i <= pageItems.Count; i++)
            {
                var currentPageItem = pageItems[i];
                LockItem(currentPageItem);
                Marshal.FinalReleaseComObject(currentPageItem);
            }

            Marshal.FinalReleaseComObject(pageItems);
        }

        public static void LockItem(dynamic item)
        {
            // A label that deserializes to null falls back to a new EmbededInformation, so the
            // flag check below never reads a null object.
            var information = ((EmbededInformation) JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label))) ??
                             new EmbededInformation();

            if (information.Locked || information.Fixed) item.Locked = true;
        }

        public static bool LockItem(dynamic item, bool fromGroup)
        {
            var information = ((EmbededInformation) JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label))) ??
                             new EmbededInformation();

            if (information.Locked || information.Fixed)
            {
                if (fromGroup) return true;

                item.Locked = true;
            }
            else
            {
                if (item is Group)
                {
                    PageItems pageItems = item.PageItems;
                    var count = pageItems.Count;

                    var allChildrenMarked = true;
                    var anyChildMarked = false;

                    for (var i = 1; i <= count; i++)
                    {
                        bool childMarked = LockItem(pageItems[i], true);
                        anyChildMarked |= childMarked;
                        allChildrenMarked &= childMarked;
                        // Once both a marked and an unmarked child have been seen, later children
                        // cannot change the outcome. For example, children marked then unmarked
                        // give any true and all false.
                        if (!allChildrenMarked && anyChildMarked)
                            break;
                    }

                    if (fromGroup)
                    {
                        Marshal.FinalReleaseComObject(pageItems);
                        // A nested group is only reported on here, never locked; it counts as
                        // marked when any one of its children is.
                        return anyChildMarked;
                    }
                    

                    if (allChildrenMarked)
                        item.Locked = true;
                    else if (anyChildMarked)
                    {
                        // The children are copied out before Ungroup, so each former member can
                        // still be reached afterwards.
                        var groupItems = new object[count];
                        for (var i = 1; i <= count; i++)
                        {
                            groupItems[i-1] = pageItems[i];
                        }

                        item.Ungroup();
                        for (var x = 0; x < count; x++)
                        {
                            // Each former child is handled as a top-level item: marked children
                            // are locked, and unmarked groups are checked again.
                            LockItem(groupItems[x], false);
                        }
                    }
                        

                    Marshal.FinalReleaseComObject(pageItems);
                }
            }

            return false;
        }
    }
}
