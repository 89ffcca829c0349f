/*
 * Reads page geometry from an InDesign document over COM and snaps positions to the nearest column
 * or row. GetMargin works out each side's margin from the outermost guide on that half of the
 * page. It falls back to the page's margin preferences and swaps left and right on even pages, and
 * GetUsablePageWidthHeight subtracts those margins from the page size. GetGuides collects guide
 * locations by orientation, and the horizontal and vertical helpers each pick one half of its
 * result. GetColumnPosition yields column starts suited to MagnetArticleToColumn, and the id
 * lookups return null for id zero or a failed lookup.
 */
namespace ObleRel.Client
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Remoting;
    using InDesign;
    using NLog;
    using System.Linq;
    using System.Runtime.InteropServices;

    public static partial class InddManager
    {
        /// <summary>
        ///     Gets the margin for the specified page and document. The sequence of the returned margins is in relation to the
        ///     underscore syntax for css.
        /// </summary>
        /// <returns>
        ///     Returns an Array with 4 double values which represent the top, left, bottom and right margin (in that
        ///     order).
        /// </returns>
        public static double[] GetMargin(Document document, int pageNumber, bool useGuid = true)
        {
            Log.Debug(string.Format("Get margin for page {0}", pageNumber));
            // Slots follow the returned order top, left, bottom, right; a slot stays null while no
            // guide has been found for that side.
            double?[] possibleMargins = new double?[4];

            var page = (Page)document.Pages[pageNumber];
            // Guides are split at the page's centre lines: a horizontal guide above half the
            // height counts toward the top, any other toward the bottom, and vertical guides
            // likewise toward left or right.
            var pageWidthHalfed = (double)(document.DocumentPreferences.PageWidth / 2);
            var pageHeightHalfed = (double)(document.DocumentPreferences.PageHeight / 2);
            if (useGuid)
            {
                var guides = page.Guides;
                int numberGuides = guides.Count;

                // InDesign collections are indexed from 1, so the loop runs from 1 up to and
                // including Count.
                for (int counterGuides = 1; counterGuides <= numberGuides; counterGuides++)
                {
                    var guide = (Guide)guides[counterGuides];
                    var location = (double)guide.Location;
                    if (guide.Orientation == idHorizontalOrVertical.idHorizontal)
                    {
                        // Horizontal guide

                        if (location < pageHeightHalfed)
                        {
                            // Top and left keep the smallest location, the outermost guide on that
                            // side, while bottom and right keep the largest; for example,
                            // horizontal guides at 36 and 50 on a 792-high page leave the top at
                            // 36.
                            if (!possibleMargins[0].HasValue)
                                possibleMargins[0] = location;
                            else if (possibleMargins[0] > location)
                                possibleMargins[0] = location;
                        }
                        else
                        {
                            if (!possibleMargins[2].HasValue)
                                possibleMargins[2] = location;
                            else if (possibleMargins[2] < location)
                                possibleMargins[2] = location;
                        }
                    }
                    else
                    {
                        // Vertical guide

                        if (location < pageWidthHalfed)
                        {
                            if (!possibleMargins[1].HasValue)
                                possibleMargins[1] = location;
                            else if (possibleMargins[1] > location)
                                possibleMargins[1] = location;
                        }
                        else
                        {
                            if (!possibleMargins[3].HasValue)
                                possibleMargins[3] = location;
                            else if (possibleMargins[3] < location)
                                possibleMargins[3] = location;
                        }
                    }
                    // Each guide's COM reference is released as soon as its location and
                    // orientation have been read.
                    Marshal.FinalReleaseComObject(guide);
                }
                Marshal.FinalReleaseComObject(guides);
            }
            var margin = new double[4];
            // A side with no guide takes its value from the page's margin preferences instead.
            if (!possibleMargins[0].HasValue)
                margin[0] = page.MarginPreferences.Top;
            else
                margin[0] = Convert.ToDouble(possibleMargins[0]);

            if (!possibleMargins[1].HasValue)
                margin[1] = page.MarginPreferences.Left;
            else
                margin[1] = Convert.ToDouble(possibleMargins[1]);

            // Guide locations are measured from the top or left edge, so bottom and right guides
            // are turned into distances from the far edge; a height of 792 and a bottom guide at
            // 756 give a bottom margin of 36.
            if (!possibleMargins[2].HasValue)
                margin[2] = page.MarginPreferences.Bottom;
            else
                margin[2] = document.DocumentPreferences.PageHeight - Convert.ToDouble(possibleMargins[2]);

            if (!possibleMargins[3].HasValue)
                margin[3] = page.MarginPreferences.Right;
            else
                margin[3] = document.DocumentPreferences.PageWidth - Convert.ToDouble(possibleMargins[3]);

            var startPageNumber = document.DocumentPreferences.StartPageNumber;
            // Parity of the absolute page number decides the swap: with StartPageNumber 1,
            // pageNumber 2 gives (0 + 2) % 2 == 0 and swaps left and right, while pageNumber 1
            // leaves them as they are.
            if (((startPageNumber - 1) + pageNumber) % 2 == 0)
            {
                // Even page (inverted swap left and right)
                var oldValue = margin[1];
                margin[1] = margin[3];
                margin[3] = oldValue;
            }

            // The page is released only after its margin preferences have been read above.
            Marshal.FinalReleaseComObject(page);
            return margin;
        }

        /// <summary>
        ///     Gets the guides for the specified page and document.
        /// </summary>
        /// <returns>
        ///     Returns an Array with 2 Arrays which represent the Horizontal and Vertical Guides (in that order).
        /// </returns>
        public static double[][] GetGuides(Document document, int pageNumber)
        {
            try
            {
                // The current lock state is saved so it can be restored once the guides have been
                // read.
                var locked = document.GuidePreferences.GuidesLocked;
                // Guides are unlocked while they are read, then set back to their old state.
                document.GuidePreferences.GuidesLocked = false;
                var horizontalGuides = new List<double>();
                var verticalGuides = new List<double>();
                var page = (Page)document.Pages[pageNumber];
                var guides = page.Guides;
                int numberGuides = guides.Count;

                for (int counterGuides = 1; counterGuides <= numberGuides; counterGuides++)
                {
                    var guide = (Guide)guides[counterGuides];
                    var location = (double)guide.Location;
                    if (guide.Orientation == idHorizontalOrVertical.idHorizontal)
                    {
                        // Horizontal guide
                        horizontalGuides.Add(location);
                    }
                    else
                    {
                        // Vertical guide
                        verticalGuides.Add(location);
                    }
                    Marshal.FinalReleaseComObject(guide);
                }
                Marshal.FinalReleaseComObject(guides);
                Marshal.FinalReleaseComObject(page);
                document.GuidePreferences.GuidesLocked = locked;
                // Index 0 holds the horizontal locations and index 1 the vertical ones, each in
                // collection order; either array may be empty.
                return new[]
                {
                    horizontalGuides.ToArray(),
                    verticalGuides.ToArray()
                };
            }
            catch (Exception e)
            {
                // The error is logged and then rethrown, so callers still receive the original
                // exception.
                _log.ErrorException("Could not get the guides", e);
                throw;
            }
        }
        public static double[] GetHorizontalGuides(Document document, int pageNumber)
        {
            // Each call reads every guide on the page again through GetGuides and discards the
            // vertical half.
            return GetGuides(document, pageNumber)[0];
        }

        public static double[] GetVerticalGuides(Document document, int pageNumber)
        {
            // Reads every guide again and keeps only the vertical locations.
            return GetGuides(document, pageNumber)[1];
        }

        public static double[] GetPageWidthHeight(Document document, int pageNumber)
        {
            var pwh = new double[2];
            // Width and height come from the document preferences, so the result is the same for
            // every page.
            pwh[0] = document.DocumentPreferences.PageWidth;
            pwh[1] = document.DocumentPreferences.PageHeight;

            return pwh;
        }

        public static double[] GetUsablePageWidthHeight(Document document, int pageNumber)
        {
            var pwh = new double[2];
            var margin = GetMargin(document, pageNumber);
            // Usable width is page width minus right and left margins; a width of 612 with a left
            // margin of 36 and a right margin of 54 gives 522. GetMargin is called with guides
            // enabled, so guides take priority over margin preferences here.
            pwh[0] = document.DocumentPreferences.PageWidth - margin[3] - margin[1];
            pwh[1] = document.DocumentPreferences.PageHeight - margin[2] - margin[0];
            return pwh;
        }

        public static double[] GetColumnPosition(Document document, int pageNumber, double margin)
        {
            var page = (Page)document.Pages[pageNumber];
            var pageMarginPreferences = page.MarginPreferences;
            // The positions are read in pairs and only the first value of each pair, at even
            // indices, is kept, offset by margin; {0, 100, 112, 212} with margin 36 yields {36,
            // 148}.
            object[] column =
                pageMarginPreferences.ColumnsPositions;
            var columns = new double[column.Length / 2];

            for (int i = 0; i < column.Length; i += 2)
                columns[i / 2] = ((double)column[i]) + margin;

            // The preferences object and the page are both released before the computed starts are
            // returned.
            Marshal.FinalReleaseComObject(pageMarginPreferences);
            Marshal.FinalReleaseComObject(page);

            return columns;
        }

        public static double MagnetArticleToColumn(double position, double[] columnPositions,
            XML.ColumnsAlignment columnsAlignment)
        {
            // None leaves the position unchanged, and so does Auto with fewer than two columns;
            // any other alignment snaps even to a single column. An empty array also leaves the
            // position unchanged because the loop never runs.
            if (columnsAlignment == XML.ColumnsAlignment.None)
                return position;
            if (columnsAlignment == XML.ColumnsAlignment.Auto && columnPositions.Length < 2)
                return position;

            var articleX = position;
            double? nearestSquaredDistance = null;
            double squaredDistance = 0;

            // The loop stops at the first column that is not strictly closer than the best so far,
            // so it finds the nearest value only when positions are in ascending order, and a tie
            // keeps the earlier one. For example, position 150 against {36, 148, 260} gives
            // squared distances 12996, 4 and 12100, stops at 260 and returns 148.
            foreach (double columnX in columnPositions)
            {
                squaredDistance = (position - columnX) * (position - columnX);
                if (nearestSquaredDistance == null)
                {
                    nearestSquaredDistance = squaredDistance;
                    articleX = columnX;
                }
                else if (nearestSquaredDistance > squaredDistance)
                {
                    nearestSquaredDistance = squaredDistance;
                    articleX = columnX;
                }
                else
                {
                    // After the most nearest column, there is no nearer column
                    break;
                }
            }
            return articleX;
        }

        public static double MagnetArticleToRow(double position, double[] rowPositions,
            XML.VerticalAlignment verticalAlignment)
        {
            if (verticalAlignment == XML.VerticalAlignment.None)
                return position;
            // Unlike the column case, fewer than two rows returns the position unchanged for every
            // alignment other than None.
            if (rowPositions.Length < 2)
                return position;

            var articleY = position;
            double? nearestSquaredDistance = null;
            double squaredDistance = 0;

            // As with columns, the search stops at the first row that is not closer, which relies
            // on the rows being in ascending order.
            foreach (double rowY in rowPositions)
            {
                squaredDistance = (position - rowY) * (position - rowY);
                if (nearestSquaredDistance == null)
                {
                    nearestSquaredDistance = squaredDistance;
                    articleY = rowY;
                }
                else if (nearestSquaredDistance > squaredDistance)
                {
                    nearestSquaredDistance = squaredDistance;
                    articleY = rowY;
                }
                else
                {
                    // After the most nearest row, there is no nearer row
                    break;
                }
            }
            return articleY;
        }

        public static Story StoryFromId(Document document, int storyId)
        {
            Story story = null;
            // An id of 0 skips the lookup and returns null; a failed lookup is logged and also
            // returns null, so callers must check for null.
            if (!storyId.Equals(0))
            {
                try
                {
                    story = (Story)document.Stories.ItemByID(storyId);
                }
                catch (Exception e)
                {
                    _log.ErrorException(string.Format("The Story '{0}' does not exist", storyId), e);
                }
            }
            return story;
        }

        public static object ItemFromId(Document document, int id)
        {
            object item = null;
            if (!id.Equals(0))
            {
                try
                {
                    // The item comes back as a plain object from all page items, and the caller
                    // has to cast it to the expected type.
                    item = document.AllPageItems.ItemByID(id);
                }
                catch (Exception e)
                {
                    _log.ErrorException(string.Format("The Item '{0}' does not exist", id), e);
                }
            }
            return item;
        }
    }
}
