/*
 * Reads page numbering from InDesign COM objects and converts length strings written in various
 * units into millimetres. Text destinations, paragraphs or frames are resolved to their parent
 * page, and the page's folio is worked out from its section. Looking up a page by folio walks the
 * document's pages and compares each computed folio. The unit converters all go through the
 * five-parameter ConvertUnit, which yields millimetres, and the other two overloads then rescale
 * that result to points or pixels. Most methods log failures and return a fallback such as null,
 * 1, 0 or "0 pt" rather than throwing.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Linq;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using NLog;

namespace ObleRel.Server {
    public static partial class InddManager {
        #region Properties



        public const String MelodyDocumentTag = "mld#";

        public const String MelodyLabelName = "Melody";

        #endregion Properties

        #region Methods

        public static Tuple<Int32, String> GetFolio(InDesign.Page page) {
            Tuple<int, string> folio = null;
            try {
                String prefix = String.IsNullOrWhiteSpace(page.AppliedSection.SectionPrefix) ? null : page.AppliedSection.SectionPrefix;
                // The folio counts from the start of the page's section: the page's offset within
                // the section plus the section's first page number. With a section starting at
                // document offset 4 and numbering from 1, the page at offset 6 gets 6 - 4 + 1 = 3.
                // A blank prefix is stored as null, so the folio compares equal to one built with
                // a null prefix.
                Int32 folioNumber = page.DocumentOffset - page.AppliedSection.PageStart.DocumentOffset + page.AppliedSection.PageNumberStart;
                folio = new Tuple<int, string>(folioNumber, prefix);
            } catch (Exception e) {
                folio = null;
                Log.ErrorException("Could not get folio from page", e);
            }
            return folio;
        }

        /// <summary>
        /// A hyperlink text destination reaches its page through the first parent text frame of its
        /// first paragraph, and a paragraph through its own first parent text frame. Any other
        /// object is assumed to expose ParentPage itself. Only a holder fetched here is released;
        /// an object passed straight through belongs to the caller and is left alone.
        /// </summary>
        public static Tuple<Int32, String> GetFolio(dynamic item) {
            _log.Trace("Get folio of an item");
            dynamic pageHolder = null;
            Boolean releaseItem;
            if (item is InDesign.HyperlinkTextDestination) {
                _log.Trace("GetFolio - item is HyperlinkTextDestination");
                dynamic textSource = item.DestinationText;
                pageHolder = textSource.Paragraphs[1].ParentTextFrames[1];
                Marshal.FinalReleaseComObject(textSource);
                releaseItem = true;
            } else if (item is InDesign.Paragraph) {
                _log.Trace("GetFolio - item is Paragraph");
                pageHolder = item.ParentTextFrames[1];
                releaseItem = true;
            } else {
                _log.Trace("GetFolio - item is unknown type");
                pageHolder = item;
                releaseItem = false;
            }
            InDesign.Page parentPage = pageHolder.ParentPage;
            if (releaseItem) {
                Marshal.FinalReleaseComObject(pageHolder);
            }
            // A frame on the pasteboard has no page, and then no folio.
            Tuple<Int32, String> folio = GetFolio(parentPage);
            if (parentPage != null)
                Marshal.FinalReleaseComObject(parentPage);
            return folio;
        }

        public static Int32 GetPageIndex(InDesign.Page page) {
            Int32 index = 1;
            try {
                // Returns the page's DocumentOffset unchanged; if the COM call throws, the error
                // is logged and 1 is returned.
                index = page.DocumentOffset;
            } catch (Exception e) {
                index = 1;
                Log.ErrorException("Could not get index from page", e);
            }
            return index;
        }

        public static InDesign.Page GetPageFromFolio(InDesign.Document document, Int32 folio) {
            // A null prefix matches only pages whose section prefix is empty or whitespace,
            // because GetFolio stores those prefixes as null.
            return GetPageFromFolio(document, new Tuple<Int32, String>(folio, null));
        }

        public static InDesign.Page GetPageFromFolio(InDesign.Document document, Tuple<Int32, String> folio) {
            InDesign.Page page = null;
            try {
                Int32 pagesCount = document.Pages.Count;
                // Pages are indexed from 1, as in the InDesign collection. Tuple equality compares
                // both the number and the prefix, so folio 3 with prefix "A" differs from 3 with
                // no prefix. The first match is returned unreleased and the caller then holds it;
                // each non-matching page is released before the loop moves on.
                for (Int32 pageIndex = 1; pageIndex <= pagesCount; pageIndex++) {
                    InDesign.Page currentPage = document.Pages[pageIndex];
                    Tuple<Int32, String> pageFolio = GetFolio(currentPage);
                    if (pageFolio.Equals(folio)) {
                        page = currentPage;
                        break;
                    }
                    Marshal.FinalReleaseComObject(currentPage);
                }
            } catch (Exception e) {
                Log.ErrorException("Could not get page from folio", e);
                folio = null;
            }
            return page;
        }

        /// <summary>
        /// Converts a length such as "2cm", "50%" or "1p6" to millimetres, then adds
        /// marginTopOrLeft, so the result is a position from the page edge rather than a bare
        /// length. Text with no unit, or with a unit containing "mm", is taken as millimetres; an
        /// unrecognised unit leaves the number unchanged.
        /// </summary>
        public static Double ConvertUnit(String position, Double pageWidthOrHeight = 0, Double marginTopOrLeft = 0, Double marginBottomOrRight = 0, Double ppi = 96) {
            Double convertedValue = 0;
            try {
                if (String.IsNullOrEmpty(position)) {
                    return 0.0;
                }
                var value = 0.0;
                var unit = "";
                try {
                    // Commas become dots, so "12,5mm" reads as 12.5 whatever the culture. If parsing
                    // throws, unit stays empty and the value is taken as 0 mm.
                    value = Convert.ToDouble(Regex.Replace(position, @"[^0-9.,E+-]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                    // The unit is whatever remains once digits, separators and sign characters are
                    // removed, so "2 cm" gives "cm" after trimming.
                    unit = Regex.Replace(position, @"[0-9.,E+-]", "").Trim();
                } catch { }

                // The order of the tests matters because each uses Contains: "pt" and "px" must
                // come before the bare "p", and "cm" before "c".
                if (!String.IsNullOrEmpty(unit) && !unit.Contains("mm")) {
                    if (unit.Contains("cm")) {
                        value *= 10;
                    } else if (unit.Contains("%")) {
                        // A percentage is taken of the space between the margins. With a page size
                        // of 210 and margins of 10 and 10, "50%" gives 50 × 190 / 100 = 95, and
                        // adding the margin at the end makes 105.
                        value = value * (pageWidthOrHeight - marginTopOrLeft - marginBottomOrRight) / 100.0;
                    } else if (unit.Contains("pt")) {
                        value /= 2.83464566929;
                    } else if (unit.Contains("px")) {
                        value = value * 72.0 / ppi / 2.83464566929;
                    } else if (unit.Contains("in")) {
                        value = value * 72.0 / 2.83464566929;
                    } else if (unit.Contains("ag")) {
                        value = value * 5.142857154612245 / 2.83464566929;
                    } else if (unit.Contains("p")) {
                        // The first parse dropped the "p", so "1p6" was read as 16. This branch
                        // re-parses the parts on either side of the "p" as 1 × 12 + 6 = 18, then
                        // divides by the same factor as "pt".
                        String[] parts = position.Split('p');
                        value = Convert.ToDouble(Regex.Replace(parts[0], @"[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture) * 12;
                        if (parts.Length > 1 && Regex.IsMatch(parts[1], @"[0-9]")) {
                            value += Convert.ToDouble(Regex.Replace(parts[1], @"[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                        }
                        value /= 2.83464566929;
                    } else if (unit.Contains("c")) {
                        // Uses the same split-and-combine approach for "c", with its own
                        // multiplier for the part before the letter.
                        String[] parts = position.Split('c');
                        value = Convert.ToDouble(Regex.Replace(parts[0], @"[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture) * 12.789921259842519;
                        if (parts.Length > 1 && Regex.IsMatch(parts[1], @"[0-9]")) {
                            value += Convert.ToDouble(Regex.Replace(parts[1], @"[^0-9.,]", "").Replace(',', '.'), CultureInfo.InvariantCulture);
                        }
                        value /= 2.83464566929;
                    }
                }

                convertedValue = value + marginTopOrLeft;
            } catch (Exception e) {
                Log.ErrorException("Could not convert the unit", e);
                convertedValue = 0.0;
            }
            return convertedValue;
        }

        /// <summary>
        /// Converts to millimetres with no page size or margins, then rescales for "pt" or "px";
        /// "mm" and any other unit name return millimetres. For example, "72pt" to "px" becomes
        /// millimetres, then 72 points again, then 72 × 96 / 72 = 96 at the default ppi.
        /// </summary>
        public static Double ConvertUnit(String value, String unit, Double ppi = 96) {
            Double result;
            try {
                var convertValue = ConvertUnit(value, 0, 0, 0, ppi);
                switch (unit) {
                    case ("mm"):
                        break;
                    case ("pt"): {
                            convertValue *= 2.83464566929;
                            break;
                        }
                    case ("px"): {
                            convertValue = convertValue * 2.83464566929 * ppi / 72.0;
                            break;
                        }
                    default:
                        break;
                }

                result = convertValue;
            } catch (Exception e) {
                Log.ErrorException("Could not convert the unit", e);
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// Pixel input is read at the default ppi of 96. Only "mm" and "pt" produce text; any other
        /// unit yields an empty string, and a failure yields "0 pt". The number is formatted with
        /// the current culture, so its decimal separator can differ from the input's.
        /// </summary>
        public static String ConvertUnitWithUnit(String value, String unit) {
            String result;
            try {
                var convertValue = ConvertUnit(value);
                result = String.Empty;
                switch (unit) {
                    case ("mm"): {
                            result = String.Format("{0} {1}", convertValue, unit);
                            break;
                        }
                    case ("pt"): {
                            convertValue *= 2.83464566929;
                            result = String.Format("{0} {1}", convertValue, unit);
                            break;
                        }
                    default:
                        break;
                }

            } catch (Exception e) {
                Log.ErrorException("Could not convert the unit", e);
                result = "0 pt";
            }
            return result;
        }

        #endregion Methods
    }
}
