/*
 * Finds, creates and replaces swatches of an InDesign document through late-bound COM calls.
 * GetSwatches scans the document's swatch collection, keeps the matches and releases the rest. If
 * nothing matches and the name has three or four comma-separated parts, it creates a color swatch
 * instead. GetSwatch returns the first result. ReplaceSwatch finds old swatches by substring,
 * looks up each derived new name exactly, deletes the old swatch in favour of the new one, and
 * releases every COM object it received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        /// <summary>
        /// Replaces a swatch by another in all swatches of the document.
        /// </summary>
        public static void ReplaceSwatch(InDesign.Document document, string oldName, string newName)
        {
            try
            {
                // Passing false asks for substring matching, so every swatch whose name contains
                // oldName is replaced, not just an exact match.
                List<object> oldSwatches = GetSwatches(document, oldName, false);
                if (oldSwatches.Count == 0)
                {
                    _log.Warn("Unable to change the color as the old swatch {0} is not found", oldName);
                    return;
                }

                foreach (dynamic oldSwatch in oldSwatches)
                {
                    string foundOldName = oldSwatch.Name;

                    string newSwatchName = foundOldName.Replace(oldName, newName, true, false);
                    // The derived name must match exactly, so only one specific target swatch is
                    // accepted per old swatch.
                    List<object> newSwatches = GetSwatches(document, newSwatchName, matchExact: true);

                    if (newSwatches.Count == 0)
                    {
                        _log.Warn("Unable to change the color as the new swatch {0} is not found", newSwatchName);
                        // Skipping leaves this old swatch untouched, but it is still released with
                        // the rest after the loop.
                        continue;
                    }

                    //delete the old swatch
                    oldSwatch.Delete(newSwatches[0]);
                    // InDesign's Delete with a replacement swatch reassigns everything that used
                    // the old swatch to the new one before removing it.
                    _log.Trace("Swatch '{0}' has been replaced by '{1}'", foundOldName, newSwatchName);

                    //finalize all swatch comobjects
                    newSwatches.ForEach(s => Marshal.FinalReleaseComObject(s));
                    // New swatches are released on each pass so COM references do not pile up
                    // across iterations.
                    newSwatches.Clear();
                    newSwatches = null;
                }

                //finalize all swatches comobject
                oldSwatches.ForEach(s => Marshal.FinalReleaseComObject(s));
                oldSwatches.Clear();
                oldSwatches = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so any replacements already made stay in
                // place.
                _log.ErrorException(string.Format("Could not replace the swatch {0} by {1}", oldName, newName), ex);
            }
        }

        /// <summary>
        /// Gets swatches of the documents by name
        /// If no swatches are found and the swatch name is made of 3 or 4 comma separated numbers, then an exact color is created.
        /// </summary>
        public static List<object> GetSwatches(InDesign.Document document, string swatchName, bool matchExact = true)
        {
            List<object> foundSwatches = new List<object>();
            // A blank name returns an empty list and never triggers the fallback creation below.
            if (string.IsNullOrWhiteSpace(swatchName))
                return foundSwatches;

            var swatches = document.Swatches;
            int length = swatches.Count;
            // InDesign collections are 1-based, so the index runs from 1 through Count inclusive.
            for (int i = 1; i <= length; i++)
            {
                dynamic swatch = swatches[i];
                bool match;
                if (matchExact)
                {
                    match = swatch.Name.Equals(swatchName);
                }
                else
                {
                    match = ((string)swatch.Name).Contains(swatchName, true, false);
                }

                if (match)
                {
                    _log.Trace(string.Format("Swatch '{0}' found.", (string)swatch.Name));
                    foundSwatches.Add(swatch);
                }
                else
                {
                    // Unmatched swatches are released at once. Matched ones are handed to the
                    // caller, who must release them.
                    Marshal.FinalReleaseComObject(swatch);
                }

            }

            //if not found, create it if the swatch name is of format 123,123,123 or 123,123,123,123
            if (foundSwatches.Count == 0)
            {
                // For example, "0,100,100,0" splits into four parts and creates a swatch with that
                // name, even when matchExact is false.
                var parts = swatchName.Split(',');
                if (parts.Length == 3 || parts.Length == 4)
                {
                    double[] color = GetColorFromString(parts);
                    var newSwatch = SetColor(document, swatchName, color);
                    foundSwatches.Add(newSwatch);
                }
            }

            return foundSwatches;

        }

        public static object GetSwatch(InDesign.Document document, string swatchName, bool matchExact = true)
        {
            // Returns null when nothing matches and no swatch could be created.
            return GetSwatches(document, swatchName, matchExact).FirstOrDefault();
        }

        /// <summary>
        /// Builds a readable label rather than hex digits. For example, {255,0,0} gives "R=255 G=0
        /// B=0", and any length other than 3 or 4 gives the fallback text.
        /// </summary>
        public static string GetHexaColorFromCMYKorRGB(object[] color)
        {
            string hexaColor;
            if (color.Length == 3)
            {
                hexaColor = string.Format("R={0} G={1} B={2}", color[0], color[1], color[2]);
            }
            else if (color.Length == 4)
            {
                hexaColor = string.Format("C={0} M={1} Y={2} K={3}", color[0], color[1], color[2], color[3]);
            }
            else
            {
                hexaColor = "Unknow color";
            }

            return hexaColor;
        }



    }
}
