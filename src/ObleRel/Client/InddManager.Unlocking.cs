/*
 * Clears layer and item locks and removes broken or unwanted links in an InDesign document through
 * its COM object model, fully releasing each COM wrapper once it has been used. UnlockDocument
 * unlocks every layer and then passes each document page item to UnlockItem, which recurses into
 * groups. UnlockParentItem unlocks an item's parent before the item itself. Failures are caught
 * rather than thrown: they are logged, reported as a warning, or dropped silently in
 * UnlockParentItem.
 */
using System;
using System.Runtime.InteropServices;
using InDesign;
using NLog;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
		public static void RemoveLinks(InDesign.Document document, bool removeOtherLink = true)
		{
			InDesign.Links links = document.Links;
			// The loop runs from Count down to 1 because InDesign collections are 1-based, and
			// unlinking an entry then cannot shift the indices still to be visited.
			for (int i = links.Count; i > 0; i--)
			{
				InDesign.Link link = links[i];
				if (link.Status.Equals(InDesign.idLinkStatus.idLinkMissing) || (link.Status.Equals(InDesign.idLinkStatus.idLinkOutOfDate)))
				{
					link.Unlink();
				}
				// Runs for every link, whether or not it was unlinked, so no runtime wrapper is
				// left holding a reference.
				Marshal.FinalReleaseComObject(link);
			}
			if (removeOtherLink)
			{
				// Count is read again here, so this pass only sees the links that survived the
				// first pass.
				for (int i = links.Count; i > 0; i--)
				{
					InDesign.Link link = links[i];
					// The suffix match is case-sensitive, so a name such as "A.ICML" is kept.
					if (link.Name.EndsWith(".incx") || link.Name.EndsWith(".incd") || link.Name.EndsWith(".icml"))
					{
						link.Unlink();
					}
					Marshal.FinalReleaseComObject(link);
				}
			}
			Marshal.FinalReleaseComObject(links);
		}

        public static void UnlockDocument(InDesign.Document document)
        {
            try
            {
                InDesign.Layers layers = document.Layers;
                // Count is read once, which holds because changing Locked neither adds nor removes
                // layers.
                int count = layers.Count;
                for (int idx = 1; idx <= count; idx++)
                {
                    InDesign.Layer layer = layers[idx];
                    if (layer.Locked)
                    {
                        layer.Locked = false;
                    }

                    Marshal.FinalReleaseComObject(layer);
                }

                Marshal.FinalReleaseComObject(layers);

                InDesign.PageItems pageItems = document.PageItems;
                int itemCount = pageItems.Count;
                for (int i = 1; i <= itemCount; i++)
                {
                    dynamic item = pageItems[i];

                    // Nested group members are not handled here but through the recursion inside
                    // UnlockItem.
                    InddManager.UnlockItem(item);
                    Marshal.FinalReleaseComObject(item);
                }
                Marshal.FinalReleaseComObject(pageItems);
            }
            catch (Exception ex)
            {
                // One failure ends the whole method, so any layers or items after it stay as they
                // are.
                Log.ErrorException("Could not unlock a layer or item", ex);
            }

        }

        public static void UnlockLayers(InDesign.Document document)
        {
            try
            {
                InDesign.Layers layers = document.Layers;
                int count = layers.Count;
                for (int idx = 1; idx <= count; idx++)
                {
                    InDesign.Layer layer = layers[idx];
                    if (layer.Locked)
                    {
                        layer.Locked = false;
                    }

                    Marshal.FinalReleaseComObject(layer);
                }

                Marshal.FinalReleaseComObject(layers);
            }
            catch (Exception)
            {
                // Unlike UnlockDocument, this writes only a warning and not the exception itself.
                _log.Warn("Unable to unlock the layers");
            }
        }

        public static void UnlockItem(dynamic item)
        {
            try
            {

                if (item.Locked)
                {
                    item.Locked = false;
                }

                // A group's members are unlocked even when the group itself was not locked, and
                // the walk goes to any depth of nesting.
                if (item is InDesign.Group)
                {
                    InDesign.PageItems groupItems = item.PageItems;
                    int groupCount = groupItems.Count;
                    for (int i = 1; i <= groupCount; i++)
                    {
                        var pageItem = groupItems[i];

                        // An exception from a member is caught inside that recursive call, so the
                        // remaining siblings are still processed.
                        InddManager.UnlockItem(pageItem);
                        Marshal.FinalReleaseComObject(pageItem);
                    }
                    Marshal.FinalReleaseComObject(groupItems);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("Could not unlock an item", ex);
            }
        }

        public static void UnlockParentItem(dynamic item)
        {
            try
            {
                //Since locking a parent item should lock it's children we need to unlock the parents in order to unlock the children.
                //Unlocking a child doesn't unlock a locked parent.
                //This should be called by anything needing to work with a child item that can't be guaranteed to be unlocked already.
                //This MUST be called before attempting to change any part of the item.
                if (!(item is InDesign.Story || item is InDesign.Spread))
                {
                    // A Character always has its parent unlocked. Any other item has its parent
                    // unlocked only when it reports Locked as true.
                    if (item is InDesign.Character || item.Locked == true)
                    {
                        var itemParent = item.Parent;
                        InddManager.UnlockItem(itemParent);
                        Marshal.FinalReleaseComObject(itemParent);
                        
                        // Locked is checked again after the parent is unlocked, and it is never
                        // written for a Character.
                        if (!(item is InDesign.Character) && item.Locked != false)
                        {
                            item.Locked = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
