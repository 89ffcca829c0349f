using System;
using System.Collections.Generic;
using System.Linq;
using InDesign;
using NLog;
using System.Runtime.InteropServices;
using ObleRel.Client;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// Replace an old swatch name by a new swatch name
        /// </summary>
        /// <param name="document"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public static void ReplaceSwatch(Document document, string oldName, string newName)
        {
            try
            {
                var oldSwatches = GetSwatches(document, oldName, false);
                if (oldSwatches.Count == 0)
                {
                    _log.Warn("Unable to change the color as the old swatch {0} is not found", oldName);
                    return;
                }

                foreach (dynamic oldSwatch in oldSwatches)
                {
                    string oldColorName = oldSwatch.Name;
                    // Partial match means the old name can be a fragment; the same fragment is
                    // swapped inside each found name, so with oldName "Red" and newName "Blue" a
                    // swatch "Red 50%" maps to "Blue 50%".
                    var newColorName = oldColorName.Replace(oldName, newName, true, false);

                    var newSwatches = GetSwatches(document, newColorName, true);
                    if (newSwatches.Count == 0)
                    {
                        _log.Warn("Unable to change the color as the new swatch {0} is not found", newColorName);
                        // A missing replacement skips only this swatch; the others found by the
                        // partial search are still processed.
                        continue;
                    }

                    // Deleting a swatch with a replacement re-points every object using it to that
                    // swatch, so the document keeps no dangling color references.
                    oldSwatch.Delete(newSwatches[0]);

                    _log.Trace("Swatch '{0}' has been replaced by '{1}'", oldColorName, newColorName);
                    // Each COM wrapper is released as soon as it is no longer needed, so the
                    // server does not keep references to the document's swatches.
                    newSwatches.ForEach(s => Marshal.FinalReleaseComObject(s));
                    newSwatches.Clear();
                    newSwatches = null;
                }

                oldSwatches.ForEach(s => Marshal.FinalReleaseComObject(s));
                oldSwatches.Clear();
                oldSwatches = null;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not replace the swatch {0} by {1}", oldName, newName), ex);
            }
        }

        /// <summary>
        /// Retrieve a list of swatches from the InDesign document
        /// </summary>
        /// <param name="document">current document</param>
        /// <param name="swatchName">swatch to retrieve</param>
        /// <param name="matchExact">indicate if we should match excacly the swatch from the doc</param>
        /// <returns>list of swatches</returns>
        public static List<object> GetSwatches(Document document, string swatchName, bool matchExact = true)
        {
            List<object> swatches = new List<object>();

            // An empty or blank name returns an empty list, so no color is ever created from it.
            if (string.IsNullOrWhiteSpace(swatchName))
                return swatches;

            var docSwatches = document.Swatches;

            var nbSwatches = docSwatches.Count;
            // InDesign collections are indexed from 1, so the loop runs from 1 to Count inclusive.
            for (var i = 1; i <= nbSwatches; i++)
            {
                dynamic swatch = docSwatches[i];
                bool match = false;

                if (matchExact)
                    match = (swatch.Name.Equals(swatchName));
                else
                    match = ((string)swatch.Name).Contains(swatchName, true, false);

                if (match)
                {
                    _log.Trace(string.Format("Swatch '{0}' found.", (string)swatch.Name));
                    swatches.Add(swatch);
                }
                else
                {
                    // Swatches that do not match are released at once; only the returned ones stay
                    // alive, and the caller must release them.
                    Marshal.FinalReleaseComObject(swatch);
                }
            }
            Marshal.FinalReleaseComObject(docSwatches);

            //Unable to retrieve from the doc, so we are searching in the CMYK or RGB annonymous palette.
            if (swatches.Count == 0)
            {
                // When no swatch has the name, a name of three or four comma-separated parts is
                // read as RGB or CMYK values, and a color with those values is created in the
                // document.
                var parts = swatchName.Split(',');
                if (parts.Length == 3 || parts.Length == 4)
                {
                    var colorValue = GetColorFromString(parts);
                    var newSwatch = SetColor(document, swatchName, colorValue);

                    swatches.Add(newSwatch);
                }

            }

            return swatches;
        }

        /// <summary>
        /// Retrieve the first swatch matching the name
        /// </summary>
        /// <param name="document">current document</param>
        /// <param name="swatchName">swatch we are searching</param>
        /// <param name="matchExact">indicate if we exact match of the name</param>
        /// <returns>the swatch if found or null</returns>
        public static object GetSwatch(Document document, string swatchName, bool matchExact = true)
        {
            var swatches = GetSwatches(document, swatchName, matchExact);
            // Only the first match is handed back; the others are released here.
            for (var i = 1; i < swatches.Count; i++)
                Marshal.FinalReleaseComObject(swatches[i]);
            return swatches.FirstOrDefault();
        }


        /// <summary>
        /// build a readable color description from RGB or CMYK values
        /// </summary>
        /// <param name="color">color value</param>
        /// <returns>color description</returns>
        public static string GetHexaColorFromCMYKorRGB(object[] parts)
        {
            string result;

            // Three values are read as RGB and four as CMYK; any other count gives a fixed
            // placeholder text.
            if (parts.Length == 3)
            {
                result = "R=" + parts[0] + " G=" + parts[1] + " B=" + parts[2];
            }
            else if (parts.Length == 4)
            {
                result = "C=" + parts[0] + " M=" + parts[1] + " Y=" + parts[2] + " K=" + parts[3];
            }
            else
                result = "Unknow color";

            return result;
        }
    }
}
