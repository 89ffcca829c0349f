/*
 * Reads page layout from an InDesign document through COM interop and snaps positions to it.
 * GetMargin builds top, left, bottom, right margins from the page's ruler guides, falling back to
 * the page margin preferences. GetGuides lists the guide positions, GetColumnPosition turns the
 * column layout into left-edge offsets, and the two Magnet methods snap a coordinate to the
 * nearest entry of such a list. Each COM object fetched from the document is released with
 * Marshal.FinalReleaseComObject once its values are read, so it must not be touched afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using InDesign;
using NLog;
using XML = ObleRel.Client.XML;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Returns [top, left, bottom, right]. With useGuid set, horizontal guides above half the
        /// page height compete for the top margin, where the smallest location wins, and those
        /// below compete for the bottom, where the largest wins. Vertical guides split the same way
        /// at half the width into left and right.
        /// </summary>
        public static double[] GetMargin(Document document, int pageNumber, bool useGuid = true)
        {
            Log.Debug($"Get margin for page {pageNumber}");

            // Nullable slots mark sides that no guide claimed, so the margin preferences can be
            // used for those sides instead.
            var pageMargin = new double?[4];
            dynamic page = document.Pages[pageNumber];

            double halfWidth = document.DocumentPreferences.PageWidth / 2;
            double halfHeight = document.DocumentPreferences.PageHeight / 2;

            if (useGuid)
            {
                dynamic guides = page.Guides;
                int countGuides = guides.Count;

                for (int i = 1; i <= countGuides; i++)
                {
                    dynamic guide = guides[i];
                    double guideLocation = guide.Location;
                    if (guide.Orientation == idHorizontalOrVertical.idHorizontal)
                    {
                        if (guideLocation < halfHeight)
                        {
                            if (!pageMargin[0].HasValue) pageMargin[0] = guideLocation;
                            else if (pageMargin[0] > guideLocation && pageMargin[0] is double) pageMargin[0] = guideLocation;
                        }
                        else
                        {
                            if (!pageMargin[2].HasValue) pageMargin[2] = guideLocation;
                            else if (pageMargin[2] < guideLocation && pageMargin[2] is double) pageMargin[2] = guideLocation;
                        }
                    }
                    else
                    {
                        if (guideLocation < halfWidth)
                        {
                            if (!pageMargin[1].HasValue) pageMargin[1] = guideLocation;
                            else if (pageMargin[1] > guideLocation && pageMargin[1] is double) pageMargin[1] = guideLocation;
                        }
                        else
                        {
                            if (!pageMargin[3].HasValue) pageMargin[3] = guideLocation;
                            else if (pageMargin[3] < guideLocation && pageMargin[3] is double) pageMargin[3] = guideLocation;
                        }
                    }

                    // Location and Orientation are read before release, because the released
                    // wrapper cannot be used again.
                    Marshal.FinalReleaseComObject(guide);
                }

                Marshal.FinalReleaseComObject(guides);
            }

            var margin = new double[4];
            if (!pageMargin[0].HasValue) margin[0] = page.MarginPreferences.Top;
            else margin[0] = Convert.ToDouble(pageMargin[0]);
            if (!pageMargin[1].HasValue) margin[1] = page.MarginPreferences.Left;
            else margin[1] = Convert.ToDouble(pageMargin[1]);
            // Bottom and right guides are measured from the top and left edges, so they are
            // subtracted from the page size. For example, with a height of 300 and horizontal
            // guides at 12, 280 and 290, top is 12 and bottom is 300 - 290 = 10.
            if (!pageMargin[2].HasValue)margin[2] = page.MarginPreferences.Bottom;
            else margin[2] = document.DocumentPreferences.PageHeight - Convert.ToDouble(pageMargin[2]);
            if (!pageMargin[3].HasValue) margin[3] = page.MarginPreferences.Right;
            else margin[3] = document.DocumentPreferences.PageWidth - Convert.ToDouble(pageMargin[3]);

            var startPageNumber = document.DocumentPreferences.StartPageNumber;
            // Example: with StartPageNumber 1, pageNumber 2 gives (1 - 1 + 2) % 2 = 0, so left and
            // right are swapped. pageNumber 1 gives 1, so they are kept.
            if ((startPageNumber - 1 + pageNumber)%2 == 0)  // The page [n] is recto
            {
                var tempMargin = margin[1];
                margin[1] = margin[3];
                margin[3] = tempMargin;

            }

            // The page is released only here because the fallback branches above still read its
            // MarginPreferences.
            Marshal.FinalReleaseComObject(page);
            return margin;
        }

        /// <summary>
        /// Returns two arrays, horizontal locations first and vertical second, each in the order of
        /// the guides collection. Exceptions are logged and rethrown.
        /// </summary>
        public static double[][] GetGuides(Document document, int pageNumber)
        {
            try
            {
                // The current lock state is saved so that it can be restored after the guides have
                // been read unlocked.
                var guidesAreLocked = document.GuidePreferences.GuidesLocked;
                document.GuidePreferences.GuidesLocked = false;

                var horizontalPosition = new List<double>();
                var verticalPosition = new List<double>();

                dynamic page = document.Pages[pageNumber];

                dynamic guides = page.Guides;
                int countGuides = guides.Count;

                // The COM guides collection is indexed from 1 to Count.
                for (int i = 1; i <= countGuides; i++)
                {
                    dynamic guide = guides[i];
                    double guideLocation = guide.Location;

                    if (guide.Orientation == idHorizontalOrVertical.idHorizontal) horizontalPosition.Add(guideLocation);
                    else verticalPosition.Add(guideLocation);

                    Marshal.FinalReleaseComObject(guide);
                }

                Marshal.FinalReleaseComObject(guides);

                Marshal.FinalReleaseComObject(page);
                document.GuidePreferences.GuidesLocked = guidesAreLocked;

                return new double[][] { horizontalPosition.ToArray(), verticalPosition.ToArray() };
            }
            catch (Exception exception)
            {
                _log.ErrorException("Could not get the guides", exception);
                throw;
                
            }
        }

        /// <summary>
        /// Each call runs a full GetGuides pass, so asking for both orientations walks the guides
        /// twice.
        /// </summary>
        public static double[] GetHorizontalGuides(Document document, int pageNumber)
        {
            return GetGuides(document, pageNumber)[0];
        }

        public static double[] GetVerticalGuides(Document document, int pageNumber)
        {
            return GetGuides(document, pageNumber)[1];
        }

        /// <summary>
        /// The size comes from the document preferences, so every page gets the same [width,
        /// height].
        /// </summary>
        public static double[] GetPageWidthHeight(Document document, int pageNumber)
        {
            var size = new double[2];

            size[0] = document.DocumentPreferences.PageWidth;
            size[1] = document.DocumentPreferences.PageHeight;

            return size;
        }

        public static double[] GetUsablePageWidthHeight(Document document, int pageNumber)
        {
            var size = new double[2];
            var margin = GetMargin(document, pageNumber);

            // Example: a width of 210 with a left margin of 15 and a right margin of 10 gives a
            // usable width of 185. Margins come from GetMargin with guides enabled.
            size[0] = document.DocumentPreferences.PageWidth - (margin[3] + margin[1]);
            size[1] = document.DocumentPreferences.PageHeight - (margin[2] + margin[0]);

            return size;
        }

        public static double[] GetColumnPosition(Document document, int pageNumber, double margin)
        {
            dynamic page = document.Pages[pageNumber];
            dynamic pageMargin = page.MarginPreferences;
            // ColumnsPositions is a flat list of start and end pairs. Only the even entries, which
            // are the column starts, are kept.
            object[] positions = pageMargin.ColumnsPositions;

            var columnPositions = new double[positions.Length / 2];
            for (var i = 0; i < positions.Length; i += 2)
            {
                // Example: positions [0, 50, 55, 105] with a margin of 15 give [15, 70].
                columnPositions[i / 2] = (double) positions[i] + margin;
            }

            Marshal.FinalReleaseComObject(pageMargin);
            Marshal.FinalReleaseComObject(page);

            return columnPositions;
        }

        /// <summary>
        /// None returns the input unchanged. Auto leaves it unchanged when there are fewer than two
        /// columns. Any other alignment snaps to a single column, and an empty array leaves the
        /// position as it is.
        /// </summary>
        public static double MagnetArticleToColumn(double position, double[] columnPositions, XML.ColumnsAlignment columnsAlignment)
        {
            if (columnsAlignment == XML.ColumnsAlignment.None)
            {
                return position;
            }

            if (columnsAlignment == XML.ColumnsAlignment.Auto && columnPositions.Length < 2)
            {
                return position;
            }
            
            var closest = position;
            double? distance = null;
            var newDistance = 0.0;
            // Squared distances avoid sign handling. The loop stops at the first column that is
            // not strictly closer than the best so far, which finds the nearest one only when
            // positions ascend. Example: position 60 with [15, 70, 125] gives 2025, then 100, then
            // 4225, so the loop stops and returns 70.
            foreach (var columnPosition in columnPositions)
            {
                newDistance = (position - columnPosition) * (position - columnPosition);  // Even negative number will be big
                if (!distance.HasValue)
                {
                    distance = newDistance;
                    closest = columnPosition;
                }
                else
                {
                    // On an equal distance the loop also stops, so the earlier position is kept.
                    if (!(distance > newDistance)) break;
                    distance = newDistance;
                    closest = columnPosition;
                }
            }

            return closest;
        }

        public static double MagnetArticleToRow(double position, double[] rowPositions, XML.VerticalAlignment verticalAlignment)
        {
            if (verticalAlignment == XML.VerticalAlignment.None)
            {
                return position;
            }

            // Unlike the column version, fewer than two rows leaves the position unchanged for
            // every alignment except None, which has already returned.
            if (rowPositions.Length < 2)
            {
                return position;
            }

            var closest = position;
            double? distance = null;
            var newDistance = 0.0;
            foreach (var rowPosition in rowPositions)
            {
                newDistance = (position - rowPosition) * (position - rowPosition); // Even negative number will be big
                if (!distance.HasValue)
                {
                    distance = newDistance;
                    closest = rowPosition;
                }
                else
                {
                    if (!(distance > newDistance)) break;
                    distance = newDistance;
                    closest = rowPosition;
                }
            }

            return closest;
        }

        /// <summary>
        /// An id of 0 returns null without querying the document. An id that ItemByID cannot
        /// resolve is logged and also yields null, so callers must handle null.
        /// </summary>
        public static Story StoryFromId(Document document, int storyId)
        {
            Story story = null;
            if (!storyId.Equals(0))
            {
                try
                {
                    story = document.Stories.ItemByID(storyId);
                }
                catch (Exception exception)
                {
                    _log.ErrorException($"The Story '{storyId}' does not exist", exception);
                }
            }

            return story;
        }
    }
}
