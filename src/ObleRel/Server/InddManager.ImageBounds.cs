/*
 * Computes a bounding box for a placed image together with the page items around it.
 * GetGeometricBoundsImage starts from the image's geometric or visible bounds. For a page-item
 * collection it widens that box item by item and recurses into groups. A group is measured through
 * its own items, and any other single item yields only its own bounds. Bounds are four-element
 * arrays in InDesign's order: top, left, bottom, right.
 */
using Microsoft.Win32;
using System.Xml.XPath;

using NLog;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text.RegularExpressions;
using InDesign;
using Group = InDesign.Group;

namespace ObleRel.Server
{
    //// <summary>
    //// Class to manipulate Assets to InDesign
    //// </summary>
    public static partial class InddManager
    {
        /// <summary>
        /// The imageItem box is the starting point only when item is a collection or group; for a
        /// single non-group item, that item's own bounds replace it outright.
        /// </summary>
        public static dynamic GetGeometricBoundsImage(dynamic item, dynamic imageItem, bool visibleBounds = false)
        {
            dynamic bounds = null, imageBounds;

            if (visibleBounds)
            {
                bounds = imageItem.VisibleBounds;
            }
            else
            {
                bounds = imageItem.GeometricBounds;
            }

            if (item is PageItems)
            {
                // Indexes run 1 through Count. An empty collection leaves the image's bounds
                // unchanged. Text frames rotated 90 or -90 degrees fail the test below and are
                // skipped entirely.
                for (int itemIndex = 1, itemCount = item.Count; itemIndex <= itemCount; itemIndex++)
                {
                    if (item[itemIndex] is Group)
                    {
                        // The group's box is joined to what the earlier items gathered.
                        imageBounds = GetGeometricBoundsImage(item[itemIndex].PageItems, imageItem, visibleBounds);
                        bounds[0] = System.Math.Min(bounds[0], imageBounds[0]);
                        bounds[1] = System.Math.Min(bounds[1], imageBounds[1]);
                        bounds[2] = System.Math.Max(bounds[2], imageBounds[2]);
                        bounds[3] = System.Math.Max(bounds[3], imageBounds[3]);
                    }
                    else if (!((item[itemIndex] is TextFrame) && (item[itemIndex].RotationAngle == 90 || item[itemIndex].RotationAngle == -90)))
                    {
                        // A single non-group item falls through to the last branches of the
                        // recursive call and comes back with its own bounds.
                        imageBounds = GetGeometricBoundsImage(item[itemIndex], imageItem, visibleBounds);

                        // Text frames widen only indices 0 and 2, top and bottom, so they never
                        // stretch the box sideways. For example, start [10,20,50,60] and frame
                        // [5,0,40,100] give [5,20,50,60].
                        if (item[itemIndex] is TextFrame)
                        {
                            if (imageBounds[0] < bounds[0])
                            {
                                bounds[0] = imageBounds[0];
                            }

                            if (imageBounds[2] > bounds[2])
                            {
                                bounds[2] = imageBounds[2];
                            }
                        }
                        else
                        {
                            // Other items may widen all four sides, and each side only ever moves
                            // outward.
                            if (imageBounds[0] < bounds[0])
                            {
                                bounds[0] = imageBounds[0];
                            }

                            if (imageBounds[1] < bounds[1])
                            {
                                bounds[1] = imageBounds[1];
                            }

                            if (imageBounds[2] > bounds[2])
                            {
                                bounds[2] = imageBounds[2];
                            }

                            if (imageBounds[3] > bounds[3])
                            {
                                bounds[3] = imageBounds[3];
                            }
                        }
                    }
                }
            }
            else if (item is Group)
            {
                // A group is measured by recursing into its items, and that call starts again from
                // the image's bounds.
                bounds = GetGeometricBoundsImage(item.PageItems, imageItem, visibleBounds);
            }
            else if (visibleBounds)
            {
                // A lone item's bounds replace the image's bounds, using the same visible or
                // geometric kind chosen for the image.
                bounds = item.VisibleBounds;
            }
            else
            {
                bounds = item.GeometricBounds;
            }
            return bounds;
        }
    }
}
