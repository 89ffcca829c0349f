/*
 * Flattens groups, deletes hidden or named layers, strips XML tags and looks up text variables in
 * an InDesign document through its COM object model. UnGroupAll sends a dynamic target to an
 * overload for a group, spread or document. Each overload walks the target's AllPageItems
 * collection by 1-based index, ungroups unlocked groups, logs a failure on any item and carries
 * on. Every COM object fetched inside a loop is released with FinalReleaseComObject once used, and
 * the collection itself is released after the loop.
 */
using ObleRel.Server;
using InDesign;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Picks the overload from the runtime type of the argument; any other kind of object is
        /// only logged and nothing is changed.
        /// </summary>
        public static void UnGroupAll(dynamic item)
        {
            if (item is Group)
            {
                UnGroupAll((Group)item);
            }
            else if (item is Spread)
            {
                UnGroupAll((Spread)item);
            }
            else if (item is Document)
            {
                UnGroupAll((Document)item);
            }
            else
            {
                _log.Warn("Unknow item to ungroup");
            }
        }

        public static void UnGroupAll(Group group)
        {
            // Read before Ungroup so the nested items can still be reached once the outer group
            // has been dissolved.
            var items = group.AllPageItems;
            try
            {
                if (!group.Locked)
                {
                    group.Ungroup();
                    var count = items.Count;
                    // Count is taken once, so ungrouping a child inside the loop does not move the
                    // loop's bound.
                    for (int i = 1; i <= count; i++)
                    {
                        dynamic child = items[i];
                        try
                        {
                            // Only unlocked groups are dissolved; a child that throws is logged,
                            // still released, and the loop goes on to the next index.
                            if (child is Group && !child.Locked)
                            {
                                child.Ungroup();
                            }
                        }
                        catch (System.Exception exception)
                        {
                            _log.WarnException("Unable to Ungroup a Group", exception);
                        }
                        Marshal.FinalReleaseComObject(child);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WarnException("Unable to Ungroup the Group", ex);
            }
            // Sits outside the try so the collection is released even when the group is locked or
            // its Ungroup throws.
            Marshal.FinalReleaseComObject(items);
        }

        public static void UnGroupAll(Spread spread)
        {
            var items = spread.AllPageItems;
            int count = items.Count;
            for (int i = 1; i <= count; i++)
            {
                dynamic child = items[i];
                try
                {
                    if (child is Group && !child.Locked)
                    {
                        child.Ungroup();
                    }
                }
                catch (System.Exception exception)
                {
                    _log.WarnException("Unable to Ungroup a Group", exception);
                }
                Marshal.FinalReleaseComObject(child);
            }
            Marshal.FinalReleaseComObject(items);
        }

        public static void UnGroupAll(Document document)
        {
            var items = document.AllPageItems;
            int count = items.Count;
            for (int i = 1; i <= count; i++)
            {
                dynamic child = items[i];
                try
                {
                    if (child is Group && !child.Locked)
                    {
                        child.Ungroup();
                    }
                }
                catch (System.Exception exception)
                {
                    _log.WarnException("Unable to Ungroup a Group", exception);
                }
                Marshal.FinalReleaseComObject(child);
            }
            Marshal.FinalReleaseComObject(items);
        }

        public static void RemoveHidenLayer(Document document)
        {
            var layers = document.Layers;
            // Count is read again on every pass because Delete shrinks the collection, and i--
            // tests the same index again, since it now holds the next layer. For example, with
            // three layers and layer 2 hidden, deleting it moves the old layer 3 to index 2, which
            // is checked next.
            for (int i = 1; i <= layers.Count; i++)
            {
                Layer layer = layers[i];
                if (!layer.Visible)
                {
                    layer.Delete();
                    i--;
                }
                Marshal.FinalReleaseComObject(layer);
            }
            Marshal.FinalReleaseComObject(layers);
        }

        public static void RemoveLayers(Document document, string[] layerNames)
        {
            var layers = document.Layers;
            // Walking from the last index down means a deletion shifts only layers that were
            // already checked, so no index adjustment is needed.
            for (int i = layers.Count; i > 0; i--)
            {
                Layer layer = layers[i];
                if (layerNames.Any(l => l.Trim().Equals(layer.Name, true, true)))
                {
                    layer.Delete();
                }
                Marshal.FinalReleaseComObject(layer);
            }
            Marshal.FinalReleaseComObject(layers);
        }

        public static void CleanTag(Document document)
        {
            XMLElement root = document.XMLElements["Root"];
            // Always untags the last child of Root; each Untag takes the element out of Root's
            // children, which is what lets Count reach zero and end the loop.
            while (root.XMLElements.Count > 0)
            {
                XMLElement element = root.XMLElements.LastItem();
                element.Untag();
                Marshal.FinalReleaseComObject(element);
            }
            Marshal.FinalReleaseComObject(root);
        }

        public static TextVariable GetTextVariable(TextVariables textVariables, string name)
        {
            // Stays null and is returned as null when no name matches, including when the
            // collection is empty; the first match wins.
            TextVariable variable = null;
            int count = textVariables.Count;
            for (int i = 1; i <= count; i++)
            {
                if (((string)textVariables[i].Name).Equals(name, true, true))
                {
                    variable = textVariables[i];
                    break;
                }
            }
            return variable;
        }
    }
}
