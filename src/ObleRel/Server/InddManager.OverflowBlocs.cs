/*
 * Works on an InDesign document through dynamic COM calls: it outlines overflowing stories with a
 * stroked rectangle, measures how many characters fit on one line of a story, clears labels
 * through nested groups, draws random letters and scores how far apart two rectangles are. COM
 * objects taken inside loops are released with FinalReleaseComObject once used. Errors while
 * outlining overflows are logged as warnings instead of being thrown.
 */
using System;
using System.Diagnostics;

namespace ObleRel.Server
{
    using System.Configuration;
    using System.Runtime.InteropServices;
    using InDesign;
    using NLog;

    public static partial class InddManager
    {

        public static void CreateOverflowBloc(Document document)
        {
            try
            {
                dynamic stories = document.Stories;
                int nbStories = stories.Count;
                // Default alert colour; a configured value replaces it only when it splits into 3
                // or 4 comma-separated parts, any other count keeps this default.
                double[] color = {15, 100, 100, 0};
                string strColor = ConfigurationManager.AppSettings["Melody.AlertColor"];
                if (!string.IsNullOrEmpty(strColor))
                {
                    string[] colorValues = strColor.Split(',');
                    if (colorValues.Length == 3 || colorValues.Length == 4)
                    {
                        color = GetColorFromString(colorValues);
                    }
                }

                dynamic colorSwatch = SetColor(document, "melodyAlert", color);
                // InDesign collections are 1-based, so the loop runs from 1 to Count inclusive.
                for (int idx = 1; idx <= nbStories; ++idx)
                {
                    dynamic aStory = stories[idx];
                    if (aStory.Overflows)
                    {
                        // Overflow text is cut at the last frame of the story, so that frame gets
                        // the outline; a frame with no parent page gets no rectangle.
                        var aTextFrame = aStory.TextContainers.LastItem();
                        if (aTextFrame.ParentPage != null)
                        {
                            dynamic geoBound = aTextFrame.GeometricBounds;
                            dynamic rectangle = document.Rectangles.Add();
                            rectangle.ContentType = idContentType.idUnassigned;
                            rectangle.FillColor = GetSwatch(document, "None", true);
                            // Bounds are assigned after the move, so the rectangle ends up at the
                            // frame's own bounds.
                            rectangle.Move(aTextFrame.ParentPage);
                            rectangle.GeometricBounds = geoBound;
                            rectangle.TextWrapPreferences.TextWrapMode = idTextWrapModes.idNone;
                            rectangle.StrokeColor = colorSwatch;

                            dynamic strokeStyle = GetStrokeStyle(document, "Continu");
                            // When the named stroke style comes back null, the document's first
                            // stroke style is used.
                            rectangle.StrokeType = strokeStyle ?? document.StrokeStyles[1];
                            rectangle.StrokeWeight = 5;
                            Marshal.FinalReleaseComObject(rectangle);
                        }
                        Marshal.FinalReleaseComObject(aTextFrame);
                    }
                    Marshal.FinalReleaseComObject(aStory);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop, so later stories get no outline while rectangles
                // already added stay in the document.
                _log.WarnException("Unable to create the bloc for the current document", ex);
            }
        }

        /// <summary>
        /// Only groups are changed: the label is cleared and children are visited recursively, with
        /// each child's flag being the parent's flag OR the child's own Locked value; non-group
        /// items are left as they are.
        /// </summary>
        public static void SetItemInfo(dynamic item, bool isLocked)
        {
            if (item is Group)
            {
                item.Label = "";
                dynamic pageItems = item.PageItems;
                int pageItemCount = pageItems.Count;
                for (int pi = 1; pi <= pageItemCount; pi++)
                {
                    var pageItem = pageItems[pi];
                    SetItemInfo(pageItem, isLocked || pageItem.Locked);
                    Marshal.FinalReleaseComObject(pageItem);
                }

                Marshal.FinalReleaseComObject(pageItems);
            }
        }

        /// <summary>
        /// Appends "0" until the story overflows or wraps to a second line, then sets the contents
        /// to empty, so the story ends empty; this runs nbTimes times and the largest count is
        /// returned, or 0 when nbTimes is 0 or less.
        /// </summary>
        public static int GetMaximumCharacters(Story story, int nbTimes = 3)
        {
            var max = 0;
            for (int i = nbTimes; i > 0; i--)
            {
                var count = 0;
                do
                {
                    story.Contents += "0";
                    count++;
                } while (!story.Overflows && story.Lines.Count < 2);
                story.Contents = string.Empty;

                // The last "0" added is the one that overflowed or wrapped, so it is not counted:
                // if 12 fit and the 13th wraps, count goes from 13 to 12.
                count--;
                _log.Trace("Number of characters found for story '{0}' is '{1}'", story.Id, count);
                if (count > max)
                {
                    max = count;
                }
            }

            return max;
        }

        private static readonly Random _random = new Random();

        /// <summary>
        /// Gets a random character (A-Z a-z)
        /// </summary>
        public static char GetRandomCharacter()
        {
            int asciiValue = _random.Next(65, 123);

            // Next(65, 123) yields 65 to 122; values 91 to 96 fall between the two letter ranges
            // and are redrawn from the same generator, so each draw is new.
            while (asciiValue > 90 && asciiValue < 97)
            {
                asciiValue = _random.Next(65, 123);
            }

            return (char) asciiValue;
        }

        /// <summary>
        /// Takes two rectangles as x, y, width, height (c and o) and sorts their placement into
        /// codes 0-7 around o, or 8 when they overlap; separated rectangles return the gap on each
        /// separated axis, summed when both axes are apart, and overlapping ones return the
        /// negative overlap area. Example: c=(0,0,10,10), o=(15,20,5,5) is code 0, giving 5+10=15.
        /// </summary>
        public static double ComputeRectDistance(double cx, double cy, double cw, double ch, double ox, double oy, double ow, double oh)
        {
            double overlapLeft;
            double overlapTop;
            int relativePosition;

            if ((cx + cw) <= ox)
            {
                relativePosition = (cy + ch <= oy) ? (0) : ((cy >= oy + oh) ? (6) : (7));
            }
            else if (cx >= ox + ow)
            {
                relativePosition = (cy + ch <= oy) ? (2) : ((cy >= oy + oh) ? (4) : (3));
            }
            else
            {
                relativePosition = (cy + ch <= oy) ? (1) : ((cy >= oy + oh) ? (5) : (8));
            }

            switch (relativePosition)
            {
                case 0:
                    cx = ox - (cx + cw);
                    cy = oy - (cy + ch);
                    return cx + cy;
                case 1:
                    return oy - (cy + ch);
                case 2:
                    cx -= (ox + ow);
                    cy = oy - (cy + ch);
                    return cx + cy;
                case 3:
                    return cx - (ox + ow);
                case 4:
                    cx -= (ox + ow);
                    cy -= (oy + oh);
                    return cx + cy;
                case 5:
                    return cy - (oy + oh);
                case 6:
                    cx = ox - (cx + cw);
                    cy -= (oy + oh);
                    return cx + cy;
                case 7:
                    return ox - (cx + cw);
                default:
                    // Overlapping case: c=(0,0,10,10), o=(5,5,10,10) gives a 5 by 5 intersection,
                    // so the result is -25. Rectangles that only touch are sorted into the
                    // separated codes and score 0.
                    overlapLeft = cx > ox ? cx : ox;
                    overlapTop = cy > oy ? cy : oy;
                    double overlapRight = cx + cw < ox + ow ? cx + cw : ox + ow;
                    double overlapBottom = cy + ch < oy + oh ? cy + ch : oy + oh;
                    return -(overlapRight - overlapLeft)*(overlapBottom - overlapTop);
            }
        }
    }
}
