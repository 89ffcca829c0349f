/*
 * Computes a bounding box as a four-number array, starting from an image item's bounds and
 * widening it with the bounds of page items. A collection is walked item by item, and groups are
 * descended into recursively. Each result is merged by taking the smaller top/left and the larger
 * bottom/right values. A single non-group item instead returns only its own bounds.
 */
using InDesign;
using System.Text.RegularExpressions;

namespace ObleRel.Client
{
    public static partial class InddManager
    {

        /// <summary>
        /// visibleBounds chooses VisibleBounds over GeometricBounds at every level and is passed
        /// down unchanged through each recursive call.
        /// </summary>
        public static dynamic GetGeometricBoundsImage(dynamic item, dynamic imageItem, bool visibleBounds = false)
        {
            dynamic bounds = null;
            dynamic imageBounds = null;
            if (visibleBounds)
            {
                bounds = imageItem.VisibleBounds;
            }
            else
            {
                bounds = imageItem.GeometricBounds;
            }
            if (item is InDesign.PageItems)
            {
                int count = item.Count;
                // The collection is indexed from 1 up to Count inclusive.
                for (int i = 1; i <= count; i++)
                {
                    if (item[i] is InDesign.Group)
                    {
                        // The group's box is joined to what the earlier items gathered.
                        imageBounds = GetGeometricBoundsImage(item[i].PageItems, imageItem, visibleBounds);
                        bounds[0] = System.Math.Min(bounds[0], imageBounds[0]);
                        bounds[1] = System.Math.Min(bounds[1], imageBounds[1]);
                        bounds[2] = System.Math.Max(bounds[2], imageBounds[2]);
                        bounds[3] = System.Math.Max(bounds[3], imageBounds[3]);
                    }
                    else if (!(item[i] is InDesign.TextFrame && (item[i].RotationAngle == 90 || item[i].RotationAngle == -90)))
                    {
                        // A non-group item lands in the final branches of this recursive call, so
                        // imageBounds holds just that item's own box.
                        imageBounds = GetGeometricBoundsImage(item[i], imageItem, visibleBounds);
                        // Text frames widen only indices 0 and 2, the top and bottom in InDesign's
                        // [y1, x1, y2, x2] order. For example, bounds [10,20,50,60] and a frame at
                        // [5,0,55,100] give [5,20,55,60].
                        if (item[i] is InDesign.TextFrame)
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
            else if (item is InDesign.Group)
            {
                // A group passed directly has its children merged against the image item's bounds.
                bounds = GetGeometricBoundsImage(item.PageItems, imageItem, visibleBounds);
            }
            else if (visibleBounds)
            {
                // The image item's bounds are dropped here, and only this item's box is returned.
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
