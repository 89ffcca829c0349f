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
        /// Returns bounds as [top, left, bottom, right], starting from the image and widened by the
        /// items in a collection.
        /// </summary>
        public static dynamic GetGeometricBoundsImage(dynamic item, dynamic imageItem, bool visibleBounds = false)
        {
            dynamic a = null, b;

            if (visibleBounds)
            {
                a = imageItem.VisibleBounds;
            }
            else
            {
                a = imageItem.GeometricBounds;
            }

            if (item is PageItems)
            {
                // InDesign collections are indexed from 1, and the count is read once before the
                // loop.
                for (int itemIndex = 1, itemCount = item.Count; itemIndex <= itemCount; itemIndex++)
                {
                    if (item[itemIndex] is Group)
                    {
                        // The group's box is joined to what the earlier items gathered.
                        b = GetGeometricBoundsImage(item[itemIndex].PageItems, imageItem, visibleBounds);
                        a[0] = System.Math.Min(a[0], b[0]);
                        a[1] = System.Math.Min(a[1], b[1]);
                        a[2] = System.Math.Max(a[2], b[2]);
                        a[3] = System.Math.Max(a[3], b[3]);
                    }
                    else if (!((item[itemIndex] is TextFrame) && (item[itemIndex].RotationAngle == 90 || item[itemIndex].RotationAngle == -90)))
                    {
                        // Reached only for items that are not text frames turned exactly 90 or -90
                        // degrees, so a frame at 180 still counts.
                        b = GetGeometricBoundsImage(item[itemIndex], imageItem, visibleBounds);

                        if (item[itemIndex] is TextFrame)
                        {
                            // Text frames move only the top and bottom edges, so they widen the
                            // box vertically.
                            if (b[0] < a[0])
                            {
                                a[0] = b[0];
                            }

                            if (b[2] > a[2])
                            {
                                a[2] = b[2];
                            }
                        }
                        else
                        {
                            if (b[0] < a[0])
                            {
                                a[0] = b[0];
                            }

                            if (b[1] < a[1])
                            {
                                a[1] = b[1];
                            }

                            if (b[2] > a[2])
                            {
                                a[2] = b[2];
                            }

                            if (b[3] > a[3])
                            {
                                a[3] = b[3];
                            }
                        }
                    }
                }
            }
            else if (item is Group)
            {
                // A lone group is measured through its children, starting again from the image
                // bounds.
                a = GetGeometricBoundsImage(item.PageItems, imageItem, visibleBounds);
            }
            else if (visibleBounds)
            {
                a = item.VisibleBounds;
            }
            else
            {
                a = item.GeometricBounds;
            }
            return a;
        }
    }
}
