using System;
using System.Globalization;
using System.Runtime.InteropServices;
using InDesign;
using NLog;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public const string MelodyDocumentTag = @"mld#";
        public const string MelodyLabelName = "Melody";

        #region Public methods

        #region Get index of page

        /// <summary>
        /// Get folio of page. Returns a tuple with int = folio and string = indesign style
        /// Example: i,p,v,etc..
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static Tuple<int, string> GetFolio(Page page)
        {
            Tuple<int, string> folio = null;
            try
            {
                // A blank prefix becomes null, so it equals the null prefix that the int overload
                // of GetPageFromFolio builds.
                var foliostyle = string.IsNullOrWhiteSpace(page.AppliedSection.SectionPrefix) ? null : page.AppliedSection.SectionPrefix;
                // The folio counts pages from the section's first page, starting at the section's
                // own start number. For example, a page at offset 7 in a section that begins at
                // offset 4 and is numbered from 1 gets folio 4.
                var folionumber = page.DocumentOffset - page.AppliedSection.PageStart.DocumentOffset + page.AppliedSection.PageNumberStart;
                folio = new Tuple<int, string>(folionumber, foliostyle);
            }
            catch (Exception e)
            {
                folio = null;
                Log.ErrorException("Could not get folio from page", e);
            }
            return folio;
        }

        /// <summary>
        /// Get folio of different indesign objects (Page, Text or Paragraph). Returns a tuple with int = folio and string = indesign style
        /// Example: i,p,v,etc..
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static Tuple<int, string> GetFolio(dynamic item)
        {
            _log.Trace("Get folio of an item");
            // get page from item
            dynamic pageHolder;
            bool releasePageHolderComObject;

            // item is a hyperlink text destination or a paragraph
            if (item is HyperlinkTextDestination)
            {
                _log.Trace("GetFolio - item is HyperlinkTextDestination");
                var DestinationTxt = ((dynamic)item).DestinationText;
                // The page is found through the frame that holds the destination's first
                // paragraph.
                pageHolder = DestinationTxt.Paragraphs[1].ParentTextFrames[1];
                // release com object
                Marshal.FinalReleaseComObject(DestinationTxt);
                releasePageHolderComObject = true;
            }
            else if (item is Paragraph)
            {
                _log.Trace("GetFolio - item is Paragraph");
                pageHolder = (item).ParentTextFrames[1];
                releasePageHolderComObject = true;
            }

                // item is a page
            else
            {
                _log.Trace("GetFolio - item is unknown type");
                // An item passed in directly stays the caller's, so it is not released below.
                pageHolder = item;
                releasePageHolderComObject = false;
            }

            // ParentPage must be read before pageHolder is released, because the page is reached
            // through it.
            Page page = pageHolder.ParentPage;
            // release com object if needed
            if (releasePageHolderComObject)
            {
                Marshal.FinalReleaseComObject(pageHolder);
            }
            // A frame on the pasteboard has no page, and then no folio.
            var toReturn = GetFolio(page);
            if (page != null)
                Marshal.FinalReleaseComObject(page);

            return toReturn;
        }

        /// <summary>
        /// Get the internal page index of page. This is useful to inksert page on document for example
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static int GetPageIndex(Page page)
        {
            // When DocumentOffset cannot be read, 1 is returned.
            int index = 1;
            try
            {
                index = page.DocumentOffset;
            }
            catch (Exception e)
            {
                index = 1;
                Log.ErrorException("Could not get index from page", e);
            }
            return index;
        }

        #endregion

        #region Manage pagination of page

        public static Page GetPageFromFolio(Document document, int folio)
        {
            return GetPageFromFolio(document, new Tuple<int, string>(folio, null));
        }

        /// <summary>
        /// Get page from folio of document.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="folio"></param>
        /// <returns></returns>
        public static Page GetPageFromFolio(Document document, Tuple<int, string> folio)
        {
            Page page = null;
            try
            {
                int pagecount = document.Pages.Count;
                // InDesign collections are indexed from 1.
                for (int i = 1; i <= pagecount; i++)
                {
                    Page currentPage = document.Pages[i];
                    var currentpagefolio = GetFolio(currentPage);
                    // Tuple equality needs both the number and the prefix to match. A null folio
                    // from GetFolio throws here, the catch handles it, and the result is null. The
                    // matched page is not released, so the caller owns it.
                    if (currentpagefolio.Equals(folio))
                    {
                        page = currentPage;
                        break;
                    }
                    Marshal.FinalReleaseComObject(currentPage);
                }
            }
            catch (Exception e)
            {
                Log.ErrorException("Could not get page from folio", e);
                folio = null;
            }
            return page;
        }

        #endregion

        #region Unit conversion

        /// <summary>
        ///     Convert different unit into unit of indesign
        /// </summary>
        /// <param name="position">
        ///     Position of the link.
        /// </param>
        /// <param name="pageWidthOrHeight"></param>
        /// <param name="marginTopOrLeft"></param>
        /// <param name="marginBottomOrRight"></param>
        /// <param name="ppi">
        ///     Dots Per Inch
        /// </param>
        /// <returns></returns>
        public static double ConvertUnit(string position, double pageWidthOrHeight = 0, double marginTopOrLeft = 0, double marginBottomOrRight = 0,
            double ppi = 96)
        {
            try
            {
                if (string.IsNullOrEmpty(position))
                {
                    return 0;
                }
                double value = 0;
                string unit = "";
                try
                {
                    // Every character that cannot belong to a number is stripped, and a comma is
                    // read as the decimal point. If parsing fails, value stays 0 and unit stays
                    // empty, so the method quietly returns marginTopOrLeft.
                    value = Convert.ToDouble(System.Text.RegularExpressions.Regex.Replace(position, "[^0-9.,E+-]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                    unit = System.Text.RegularExpressions.Regex.Replace(position, "[0-9.,E+-]", "").Trim();
                }
                catch
                {
                }

                // A bare number, or one marked mm, is already taken as millimetres and skips every
                // branch below.
                if (!string.IsNullOrEmpty(unit) && !unit.Contains("mm"))
                {
                    if (unit.Contains("cm"))
                    {
                        value *= 10;
                    }
                    else if (unit.Contains("%"))
                    {
                        // The percentage applies to the length left after both margins. For
                        // example, 50% of 210 with margins 10 and 10 gives 95, and the final step
                        // adds the margin to make 105.
                        value = (value * (pageWidthOrHeight - marginTopOrLeft - marginBottomOrRight)) / 100;
                    }
                    else if (unit.Contains("pt"))
                    {
                        // 2.83464566929 is points per millimetre (72 / 25.4), so 12 pt gives about
                        // 4.233 mm.
                        value = value / 2.83464566929;
                    }
                    else if (unit.Contains("px"))
                    {
                        // Pixels become points through ppi, then millimetres. For example, 96 px
                        // at 96 ppi gives 72 pt, which is 25.4 mm.
                        value = ((value * 72) / ppi) / 2.83464566929;
                    }
                    else if (unit.Contains("in"))
                    {
                        // One inch is 72 points, so 1 in gives 25.4 mm.
                        value = ((value * 72) / 2.83464566929);
                    }
                    else if (unit.Contains("ag"))
                    {
                        value = (value * 5.142857154612245) / 2.83464566929;
                    }
                    else if (unit.Contains("p"))
                    {
                        //Pica
                        var splitted = position.Split('p');
                        // Picas are written as picas, then "p", then points. For example, "1p6"
                        // gives 12 + 6 = 18 pt, which is about 6.35 mm.
                        value = Convert.ToDouble(System.Text.RegularExpressions.Regex.Replace(splitted[0], "[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture) * 12;
                        if (splitted.Length > 1 && System.Text.RegularExpressions.Regex.IsMatch(splitted[1], "[0-9]"))
                            value += Convert.ToDouble(System.Text.RegularExpressions.Regex.Replace(splitted[1], "[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                        value = value / 2.83464566929;
                    }
                    else if (unit.Contains("c"))
                    {
                        //Ciceron
                        var splitted = position.Split('c');
                        // The part before "c" counts in ciceros of 12.789921259842519 points each,
                        // and any part after it is added as points.
                        value = Convert.ToDouble(System.Text.RegularExpressions.Regex.Replace(splitted[0], "[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture) * 12.789921259842519;
                        if (splitted.Length > 1 && System.Text.RegularExpressions.Regex.IsMatch(splitted[1], "[0-9]"))
                            value += Convert.ToDouble(System.Text.RegularExpressions.Regex.Replace(splitted[1], "[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                        value = value / 2.83464566929;
                    }
                }

                // Every result, whatever its unit, is offset by marginTopOrLeft, so it measures
                // from the page edge rather than from the margin.
                return (value + marginTopOrLeft);
            }
            catch (Exception e)
            {
                Log.ErrorException("Could not convert the unit", e);
                return 0;
            }
        }

        /// <summary>
        ///     Convert the unit from one type into another type
        /// </summary>
        /// <param name="value">
        ///     Value to convert
        /// </param>
        /// <param name="unit">
        ///     Unit to apply to value
        /// </param>
        /// <param name="ppi">
        ///     Dots Per Inch
        /// </param>
        /// <returns>
        /// Double with a value in mm.
        /// </returns>
        public static double ConvertUnit(string value, string unit, double ppi = 96)
        {
            try
            {
                // Zero margins are passed so the result is plain millimetres with no offset.
                double convertValue = ConvertUnit(value, 0, 0, 0, ppi);
                switch (unit)
                {
                    // Only pt and px are converted. Any other unit returns millimetres unchanged.
                    case "pt":
                        {
                            convertValue *= 2.83464566929;
                            break;
                        }
                    case "px":
                        {
                            // Millimetres become points, then pixels at ppi. For example, 25.4 mm
                            // gives 72 pt, which is 96 px at 96 ppi.
                            convertValue = convertValue * 2.83464566929 * ppi / 72;
                            break;
                        }
                }

                return convertValue;
            }
            catch (Exception e)
            {
                Log.ErrorException("Could not convert the unit", e);
                return 0;
            }
        }

        /// <summary>
        ///     Convert the unit from one unit by using another one
        /// </summary>
        /// <param name="value">
        ///     Value to transform with the unit
        /// </param>
        /// <param name="unit">
        ///     Unit to use for convertion
        /// </param>
        /// <returns>Return a string with value + unit</returns>
        public static string ConvertUnitWithUnit(string value, string unit)
        {
            try
            {
                double convertValue = ConvertUnit(value, 0, 0, 0);

                var returnValue = string.Empty;
                // Any unit other than mm or pt yields an empty string.
                switch (unit)
                {
                    case "mm":
                        {
                            returnValue = $"{convertValue} {unit}";
                            break;
                        }
                    case "pt":
                        {
                            convertValue *= 2.83464566929;
                            returnValue = $"{convertValue} {unit}";
                            break;
                        }
                }

                return returnValue;
            }
            catch (Exception e)
            {
                Log.ErrorException("Could not convert the unit", e);
                return "0 pt";
            }
        }
        #endregion

        #endregion
    }
}
