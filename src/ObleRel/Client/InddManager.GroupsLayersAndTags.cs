/*
 * Flattens groups, deletes layers and strips XML tags in an InDesign document reached through COM,
 * and looks up text variables by name. The dynamic UnGroupAll checks the runtime type and hands
 * off to the typed overload for a group, spread or document. Each overload reads the flat
 * AllPageItems collection, walks it with 1-based indexes, ungroups unlocked groups and releases
 * every COM reference it fetched. A failure on one item is logged and the pass carries on with the
 * next.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using NLog;

namespace ObleRel.Client
{
    public static partial class InddManager
    {

        /// <summary>
        /// Any type other than a group, spread or document is only logged with a warning and left
        /// untouched.
        /// </summary>
        public static void UnGroupAll(dynamic item)
        {
            //Go deep to find sub groups and ungroup them to the end
            if (item is InDesign.Group) { UnGroupAll((InDesign.Group) item); return; }
            if (item is InDesign.Spread) { UnGroupAll((InDesign.Spread) item); return; }
            if (item is InDesign.Document) { UnGroupAll((InDesign.Document) item); return; }
            _log.Warn("Unknow item to ungroup");
        }

        public static void UnGroupAll(InDesign.Group group)
        {
            // Read before the outer group is ungrouped, so the loop below works on the items that
            // were listed under it.
            var items = group.AllPageItems;
            try
            {
                // A locked group is left whole, nested groups included, and nothing is logged.
                if (!group.Locked)
                {
                    group.Ungroup();
                    // Count is read once at the start, and i runs from 1 to count because InDesign
                    // collections are 1-based.
                    for (int count = items.Count, i = 1; i <= count; i++)
                    {
                        var item = items[i];
                        try
                        {
                            if (item is InDesign.Group && !item.Locked) item.Ungroup();
                        }
                        catch (Exception ex)
                        {
                            _log.WarnException("Unable to Ungroup a Group", ex);
                        }
                        // Runs whether or not ungrouping succeeded, so the reference taken for
                        // each item is always released.
                        Marshal.FinalReleaseComObject(item);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WarnException("Unable to Ungroup the Group", ex);
            }
            // Also reached after the outer catch has logged a failure.
            Marshal.FinalReleaseComObject(items);
        }

        public static void UnGroupAll(InDesign.Spread spread)
        {
            var items = spread.AllPageItems;
            for (int count = items.Count, i = 1; i <= count; i++)
            {
                var item = items[i];
                try
                {
                    if (item is InDesign.Group && !item.Locked) item.Ungroup();
                }
                catch (Exception ex)
                {
                    _log.WarnException("Unable to Ungroup a Group", ex);
                }
                Marshal.FinalReleaseComObject(item);
            }
            Marshal.FinalReleaseComObject(items);
        }

        public static void UnGroupAll(InDesign.Document document)
        {
            var items = document.AllPageItems;
            for (int count = items.Count, i = 1; i <= count; i++)
            {
                var item = items[i];
                try
                {
                    if (item is InDesign.Group && !item.Locked) item.Ungroup();
                }
                catch (Exception ex)
                {
                    _log.WarnException("Unable to Ungroup a Group", ex);
                }
                Marshal.FinalReleaseComObject(item);
            }
            Marshal.FinalReleaseComObject(items);
        }

        public static void RemoveHidenLayer(InDesign.Document document)
        {
            var layers = document.Layers;
            // layers.Count is read again on every pass because each delete shrinks it.
            for (var i = 1; i <= layers.Count; i++)
            {
                //The iteration has cut in say 4 layers = 1;2;3;4 but in fact we only have 3; 
                //It's because we deleate the current layer, so we need to substract to i
                InDesign.Layer layer = layers[i];
                if (!layer.Visible)
                {
                    layer.Delete();
                    // Example with layers 1 to 4 where layer 2 is hidden: at i = 2 it is deleted,
                    // i drops to 1 and then steps back to 2, which is now the former layer 3.
                    i--;
                }
                // Released after Delete as well.
                Marshal.FinalReleaseComObject(layer);
            }
            Marshal.FinalReleaseComObject(layers);
        }

        public static void RemoveLayers(InDesign.Document document, string[] layerNames)
        {
            var layers = document.Layers;
            //Order must be inverted because layer indexes are dynmaic ...
            for (var i = layers.Count; i > 0; i--)
            {
                InDesign.Layer layer = layers[i];
                // Each requested name is trimmed before it is compared. Duplicate names do no
                // harm, since Any stops at the first match, and an empty array deletes nothing.
                if (layerNames.Any(l => StringExtension.Equals(l.Trim(), layer.Name, true, true)))
                {
                    layer.Delete();
                }
                Marshal.FinalReleaseComObject(layer);
            }
            Marshal.FinalReleaseComObject(layers);
        }

        public static void CleanTag(InDesign.Document document)
        {
            // Expects the document to have a root XML element named "Root".
            InDesign.XMLElement rootElement = document.XMLElements["Root"];
            // Each pass untags the last child, and the loop ends once the root's child count
            // reaches zero.
            while (rootElement.XMLElements.Count > 0)
            {
                InDesign.XMLElement element = rootElement.XMLElements.LastItem();
                element.Untag();
                Marshal.FinalReleaseComObject(element);
            }
            Marshal.FinalReleaseComObject(rootElement);
        }

        public static InDesign.TextVariable GetTextVariable(InDesign.TextVariables textVariables, string name)
        {
            // Stays null when no variable matches, and the first match wins when several share a
            // name.
            InDesign.TextVariable result = null;
            for (int count = textVariables.Count, i = 1; i <= count; i++)
            {
                if (StringExtension.Equals((string)textVariables[i].Name, name, true, true))
                {
                    result = textVariables[i];
                    break;
                }
            }
            return result;
        }
    }
}
