/*
 * Sets the InDesign lock flag on page items whose label holds JSON with Locked or Fixed set. The
 * document-wide pass checks each page item by its own label only. The two-argument overload walks
 * groups recursively: a fully marked group is locked whole, and a partly marked one is ungrouped
 * so its former children can be handled one by one. COM references taken while iterating are
 * released after use.
 */
using System.Runtime.InteropServices;
using InDesign;
using IDGroup = InDesign.Group;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public static void LockDocument(Document document)
        {
            dynamic pageItems = document.PageItems;
            var count = (int)pageItems.Count;
            for (int i = 1; i <= count; i++)
            {
                dynamic item = pageItems[i];
                LockItem(item);
                Marshal.FinalReleaseComObject(item);
            }

            Marshal.FinalReleaseComObject(pageItems);
        }

        public static void LockItem(dynamic item)
        {
            EmbededInformation info = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label)) ?? new EmbededInformation();
            if (info.Locked || info.Fixed)
            {
                item.Locked = true;
            }
        }

        /// <summary>
        /// Return true is the item was locked after
        /// </summary>
        public static bool LockItem(dynamic item, bool fromGroup)
        {
            EmbededInformation info = JsonHelper.JsonDeserialize<EmbededInformation>(GetJsonString(item.Label)) ?? new EmbededInformation();
            if (info.Locked || info.Fixed)
            {
                // Inside a group, a marked child is only reported to the caller, which decides
                // whether to lock the whole group or ungroup it.
                if (fromGroup)
                {
                    return true;
                }

                item.Locked = true;
            }
            else if (item is IDGroup group)
            {
                bool anyChildMarked = false;
                bool allChildrenMarked = true;
                dynamic pageItems = group.PageItems;
                int itemCount = pageItems.Count;
                for (int i = 1; i <= itemCount; i++)
                {
                    bool childMarked = LockItem(pageItems[i], true);
                    // A nested group reports whether any of its descendants is marked, so a partly
                    // marked subgroup counts as marked at this level.
                    anyChildMarked = anyChildMarked ? true : childMarked;
                    allChildrenMarked = !allChildrenMarked ? false : childMarked;
                    // Once one child is marked and another is not, the result cannot change. For
                    // example, children marked [yes, no] give any=true and all=false after the
                    // second child, and the loop stops there.
                    if (!allChildrenMarked && anyChildMarked)
                    {
                        break;
                    }
                }

                if (fromGroup)
                {
                    Marshal.FinalReleaseComObject(pageItems);

                    return anyChildMarked;
                }

                // An empty group keeps allChildrenMarked true and so gets locked.
                if (allChildrenMarked) // Les enfants sont tous verouillés
                {
                    item.Locked = true;
                }
                else if (anyChildMarked)
                {
                    // The children are collected first so they can still be visited after the
                    // group is dissolved.
                    var groupItems = new object[itemCount];
                    for (int i = 1; i <= itemCount; i++)
                    {
                        groupItems[i - 1] = pageItems[i];
                    }

                    item.Ungroup();
                    for (int i = 0; i < itemCount; i++)
                    {
                        // Each former child is handled as a top-level item, so a marked one is
                        // locked and a partly marked subgroup is ungrouped in turn.
                        LockItem(groupItems[i], false);
                    }
                }

                Marshal.FinalReleaseComObject(pageItems);
            }

            return false;
        }
    }
}
