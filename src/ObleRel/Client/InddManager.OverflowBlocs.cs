using System;
using System.Runtime.InteropServices;
using InDesign;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        #region Create BLOC
        /// <summary>
        /// Check for story overflow. If found, a red stroke rectangle will be created AFTER its last text frame
        /// </summary>
        public static void CreateOverflowBloc(Document document)
        {
            try
            {
                Stories stories = document.Stories;
                int totalStory = stories.Count;
                // Default alert colour used when the configuration value is absent or malformed.
                double[] colorValues = new double[] {15, 100, 100, 0};
                //From App.Config
                string colorString = System.Configuration.ConfigurationManager.AppSettings["Melody.AlertColor"];
                if (!String.IsNullOrEmpty(colorString))
                {
                    string[] colors = colorString.Split(',');
                    // Three or four components are accepted; any other count keeps the default
                    // colour.
                    if ((colors.Length == 3) || (colors.Length == 4))
                    {
                        colorValues = GetColorFromString(colors);
                    }
                }
                Color color = SetColor(document, "melodyAlert", colorValues);

                // InDesign collections are 1-based, hence the loop from 1 to Count inclusive.
                for (int numStory = 1; numStory <= totalStory; numStory++)
                {
                    Story story = stories[numStory];
                    if (story.Overflows)
                    {
                        TextFrame lastFrame = story.TextContainers.LastItem();
                        // A last frame on the pasteboard has no parent page, so no rectangle is
                        // drawn for it.
                        if (lastFrame.ParentPage != null)
                        {
                            //Create and add rectangle to the page
                            object rectBounds = lastFrame.GeometricBounds;
                            // Bounds are copied before the move, and applied again afterwards so
                            // the rectangle covers the frame exactly on its page.
                            Rectangle rectangle = document.Rectangles.Add();
                            rectangle.ContentType = idContentType.idUnassigned;
                            rectangle.FillColor = GetSwatch(document, "None", true);
                            rectangle.Move(lastFrame.ParentPage);
                            rectangle.GeometricBounds = rectBounds;
                            // Without this, a wrap setting on the new rectangle could push the
                            // text further and change the layout.
                            rectangle.TextWrapPreferences.TextWrapMode = idTextWrapModes.idNone;
                            //Create stroke parameters
                            rectangle.StrokeColor = color;
                            var strokeStyle = GetStrokeStyle(document, "Continu");
                            // Falls back to the document's first stroke style when "Continu" is
                            // not found.
                            rectangle.StrokeType = strokeStyle ?? document.StrokeStyles[1];
                            rectangle.StrokeWeight = 5;
                            // Each COM reference is released inside the loop so proxies do not
                            // pile up across many stories.
                            Marshal.FinalReleaseComObject(rectangle);
                        }
                        Marshal.FinalReleaseComObject(lastFrame);
                    }
                    Marshal.FinalReleaseComObject(story);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a document may be left with some rectangles already
                // added.
                _log.WarnException("Unable to create the bloc for the current document", ex);
            }
        }

        /// <summary>
        /// Set/Unset item's info. It will also perform the operation on grouped items
        /// </summary>
        /// <param name="item">The item to change</param>
        /// <param name="isLocked">Is this item locked ?</param>
        public static void SetItemInfo(dynamic item, bool isLocked)
        {
            if (item is Group)
            {
                // Only groups are handled; the label is cleared on each group, nested ones
                // included. The lock flag is passed down but not applied to any item.
                item.Label = "";
                //If group, set info on all sub-items              
                PageItems pageItems = item.PageItems;
                int totalGrouped = pageItems.Count;
                for (int numGrouped = 1; numGrouped <= totalGrouped; numGrouped++)
                {
                    dynamic grouped = pageItems[numGrouped];
                    SetItemInfo(grouped, isLocked || (grouped.Locked));
                    Marshal.FinalReleaseComObject(grouped);
                }
                Marshal.FinalReleaseComObject(pageItems);
            }
        }

        /// <summary>
        /// Get the maximum number of characters that can fit in a writing area (such as TextFrame or Cells in table)
        /// Parameter nbTimes describe the number of try to be done to find maximum. If the number of tries is too small, result may be too low
        /// </summary>
        /// <param name="story">The story to fill</param>
        /// <param name="nbTimes">Number of tries to calculate maximum (set to 1 or 2 to avoid checking too much)</param>
        public static int GetMaximumCharacters(Story story, int nbTimes = 3)
        {
            int maximumCharacters = 0;
            // Tries are repeated and the highest count is kept because a single try may come out
            // low; nbTimes of 0 or less returns 0.
            for (int time = nbTimes; time > 0; time--)
            {
                int nbChar = 0;
                do
                {
                    story.Contents += "0";
                    nbChar++;
                } while ((!story.Overflows) && (story.Lines.Count < 2));
                //Clear the contents
                story.Contents = String.Empty;

                // The last added character caused overflow or a second line, so it is not counted.
                nbChar--;
                _log.Trace("Number of characters found for story '{0}' is '{1}'", story.Id, nbChar);
                if (nbChar > maximumCharacters)
                {
                    maximumCharacters = nbChar;
                }
            }
            return maximumCharacters;
        }

        private static readonly Random _random = new Random();

        /// <summary>
        /// Return a random letter
        /// </summary>
        public static char GetRandomCharacter()
        {
            // Next's upper bound is exclusive, so 123 lets 'z' be drawn; codes 91 to 96 lie
            // between 'Z' and 'a' and are redrawn.
            int characterCode = _random.Next(65, 123);
            while ((characterCode > 90) && (characterCode < 97))
            {
                // One generator serves every call, so calls made close together draw anew.
                characterCode = _random.Next(65, 123);
            }
            return (char)characterCode;
        }

        /// <summary>
        /// Compute the distance between 2 rectangles passed as parameter
        /// </summary>
        public static double ComputeRectDistance(
            double cx,
             double cy,
            double cw,
             double ch,
            double ox,
             double oy,
            double ow,
             double oh)
        {
            int relativePosition;
            double distance;

            if (cx + cw <= ox)
            {
                // Cases number the position of the first rectangle relative to the second: 0/7/6
                // left (above, beside, below), 1/8/5 same columns, 2/3/4 right; 8 means the
                // rectangles overlap.
                relativePosition = (cy + ch <= oy ? 0 : cy >= oy + oh ? 6 : 7);
            }
            else
            {
                if (cx < ox + ow)
                {
                    relativePosition = (cy + ch <= oy ? 1 : (cy >= oy + oh ? 5 : 8));
                }
                else
                {
                    relativePosition = (cy + ch <= oy ? 2 : (cy >= oy + oh ? 4 : 3));
                }
            }
            switch (relativePosition)
            {
                case 0:
                    // Corner cases return the sum of horizontal and vertical gaps, not the
                    // straight-line distance, e.g. gaps 3 and 4 give 7.
                    cx = ox - (cx + cw);
                    cy = oy - (cy + ch);
                    distance = cx + cy;
                    break;
                case 1:
                    distance = oy - (cy + ch);
                    break;
                case 2:
                    cx -= ox + ow;
                    cy = oy - (cy + ch);
                    distance = cx + cy;
                    break;
                case 3:
                    distance = cx - (ox + ow);
                    break;
                case 4:
                    cx -= ox + ow;
                    cy -= oy + oh;
                    distance = cx + cy;
                    break;
                case 5:
                    distance = cy - (oy + oh);
                    break;
                case 6:
                    cx = ox - (cx + cw);
                    cy -= oy + oh;
                    distance = cx + cy;
                    break;
                case 7:
                    distance = ox - (cx + cw);
                    break;
                default:
                    double overlapLeft = (cx > ox ? cx : ox);
                    double overlapTop = (cy > oy ? cy : oy);
                    double overlapRight = ((cx + cw < ox + ow) ? cx + cw : ox + ow);
                    double overlapBottom = ((cy + ch < oy + oh) ? cy + ch : oy + oh);
                    // Negative overlap area: when the rectangles intersect the result is below
                    // zero, e.g. overlap 2 by 3 gives -6; touching edges fall into the gap cases
                    // and give 0.
                    distance = -(overlapRight - overlapLeft) * (overlapBottom - overlapTop);
                    break;
            }
            return distance;
        }
        #endregion
    }
}
