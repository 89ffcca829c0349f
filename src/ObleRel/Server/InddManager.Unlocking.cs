/*
 * Prepares an InDesign document for editing through its COM interface by detaching links and
 * clearing lock flags. RemoveLinks unlinks missing or out-of-date links and can also unlink links
 * to .incx, .incd or .icml files. The unlock methods clear Locked on layers and page items, and on
 * the items inside groups. UnlockDocument and UnlockParentItem both pass item work to UnlockItem.
 * Each COM object fetched here is released with FinalReleaseComObject once it has been used, and
 * failures are caught in each method and either logged or ignored.
 */
using InDesign;
using NLog;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        public static void RemoveLinks(Document document, bool removeOtherLink = true)
        {
            var links = document.Links;
            // InDesign collections are 1-based, so the loop runs from Count down to 1; walking
            // backwards keeps the lower indexes valid if unlinking removes an entry.
            for (var c = links.Count; c > 0; c--)
            {
                Link link = links[c];
                // Only missing and out-of-date links are unlinked in this pass; links that are up
                // to date stay.
                if (Equals(link.Status, idLinkStatus.idLinkMissing) ||
                    Equals(link.Status, idLinkStatus.idLinkOutOfDate))
                {
                    link.Unlink();
                }

                Marshal.FinalReleaseComObject(link);
            }

            if (removeOtherLink)
            {
                // Count is read again after the first pass, and these links are unlinked by
                // extension whatever their status, so a current "story.icml" link is unlinked only
                // when removeOtherLink is true.
                for (var c = links.Count; c > 0; c--)
                {
                    Link link = links[c];
                    if (link.Name.EndsWith(".incx") || link.Name.EndsWith(".incd") || link.Name.EndsWith(".icml"))
                    {
                        link.Unlink();
                    }

                    Marshal.FinalReleaseComObject(link);
                }
            }

            Marshal.FinalReleaseComObject(links);
        }

        public static void UnlockDocument(Document document)
        {
            // One try covers both loops, so an error on any layer or item stops the rest of the
            // unlocking; it is logged and not rethrown.
            try
            {
                //Unlock Layers
                var layers = document.Layers;
                // The count is read once into c, and i walks the 1-based indexes from 1 to c.
                for (int c = layers.Count, i = 1; i <= c; i++)
                {
                    Layer layer = layers[i];
                    if (layer.Locked)
                    {
                        layer.Locked = false;
                    }
                    Marshal.FinalReleaseComObject(layer);
                }
                Marshal.FinalReleaseComObject(layers);

                //Unlock Items
                var pageItems = document.PageItems;
                for (int c = pageItems.Count, i = 1; i <= c; i++) //Foreach object in the page
                {
                    var item = pageItems[i];//Next item
                    // UnlockItem has its own try, so a failing item is logged there and this loop
                    // goes on to the next one.
                    UnlockItem(item);
                   
                    Marshal.FinalReleaseComObject(item);
                }
                Marshal.FinalReleaseComObject(pageItems);
            }
            catch (Exception ex)
            {
                Log.ErrorException("Could not unlock a layer or item", ex);
            }
        }

        public static void UnlockLayers(Document document)
        {
            try
            {
                //Unlock Layers
                Layers layers = document.Layers;
                for (int c = layers.Count, i = 1; i <= c; i++)
                {
                    Layer layer = layers[i];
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
                // Unlike UnlockDocument, this discards the exception and writes only a warning.
                _log.Warn("Unable to unlock the layers");
            }
        }

        /// <summary>
        /// The item is dynamic, so Locked and the Group test are resolved at run time on whatever
        /// InDesign object is passed.
        /// </summary>
        public static void UnlockItem(dynamic item)
        {
            try
            {
                //Unlock item
                if (item.Locked)
                {
                    item.Locked = false;
                }
                //Check if Item is Groupded
                if (item is Group)
                {
                    // Recursing into each child unlocks nested groups at every depth, and each
                    // child is released after its own recursion.
                    PageItems items = item.PageItems;
                    for (int c = items.Count, i = 1; i <= c; i++) //Foreach object in the page
                    {
                        var subItem = items[i];//Next item
                        UnlockItem(subItem);
                        Marshal.FinalReleaseComObject(subItem);
                    }
                    Marshal.FinalReleaseComObject(items);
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
                // Spreads and stories are left untouched.
                if (!(item is Spread) && !(item is Story))
                {
                    // A Character always has its parent unlocked, without its own Locked being
                    // read; any other item does so only when it is locked.
                    if (item is Character || item.Locked == true)
                    {
                        var parent = item.Parent;
                        // If the parent is a Group, UnlockItem also unlocks everything inside it.
                        UnlockItem(parent);
                        Marshal.FinalReleaseComObject(parent);
                        if (!(item is Character))
                        {
                            // A Character's own Locked flag is never touched.
                            if (item.Locked != false)
                            {
                                item.Locked = false;
                            }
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
