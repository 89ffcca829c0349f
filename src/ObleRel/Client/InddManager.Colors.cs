/*
 * Helpers on a shared static class that read and write named text variables, color swatches and
 * gradients in an InDesign document. The lookups scan the document's 1-based collections by exact
 * name and return null when nothing matches. The setters reuse an existing item or add a new one,
 * choosing RGB or CMYK by the length of a component array, which GetColorFromString can build from
 * "key=number" strings. SetTextVariable and UpdateColor release their COM wrappers with
 * FinalReleaseComObject when done. Failures are logged through the shared _log and become a null,
 * the document's first color, or no change.
 */
using System;
using NLog;
using InDesign;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public static void SetTextVariable(InDesign.Document document, string name, string value)
        {
            // A null or empty name leaves the document untouched, so no unnamed variable is ever
            // created.
            if (!string.IsNullOrEmpty(name))
            {
                _log.Trace("Update textvariable '{0}' with value '{1}'", name, value);
                var textVariables = document.TextVariables;
                var variable = GetTextVariable(textVariables, name);
                // When no variable with this name is found, one is added and named, so the
                // contents below always land on a named variable.
                if (variable == null)
                {
                    variable = textVariables.Add();
                    variable.Name = name;
                }
                variable.VariableOptions.Contents = value;
                // Both wrappers are released once the contents are written, so neither may be used
                // after this point.
                Marshal.FinalReleaseComObject(variable);
                Marshal.FinalReleaseComObject(textVariables);
            }
        }

        /// <summary>
        /// Parses color components such as "R=255" or "C=100" into an RGB (3 values) or CMYK (4 values) array
        /// </summary>
        public static double[] GetColorFromString(string[] values)
        {
            // The result has one slot per input entry, but only 3 entries (RGB) or 4 entries
            // (CMYK) are parsed. Any other count returns that many zeros. Slots are chosen by key,
            // not position, so ["N=10","C=100","J=50","M=0"] gives [100, 0, 50, 10].
            var result = new double[values.Length];
            if (result.Length == 3)
            {
                foreach (var colorItem in values)
                {
                    var colorValue = colorItem.Split('=');
                    // Entries without '=' are skipped. A missing or unparsable value leaves its
                    // slot at 0, because TryParse writes 0 on failure. A repeated key keeps the
                    // last value.
                    if (colorValue.Length > 1)
                    {
                        switch (colorValue[0].Trim())
                        {
                            case "R":
                                double.TryParse(colorValue[1], out result[0]);
                                break;
                            case "G":
                            // "G" and "V" both fill the second slot.
                            case "V":
                                double.TryParse(colorValue[1], out result[1]);
                                break;
                            case "B":
                                double.TryParse(colorValue[1], out result[2]);
                                break;
                        }
                    }
                }
            }
            else if (result.Length == 4)
            {
                foreach (var colorItem in values)
                {
                    var colorValue = colorItem.Split('=');
                    if (colorValue.Length > 1)
                    {
                        switch (colorValue[0].Trim())
                        {
                            case "C":
                                double.TryParse(colorValue[1], out result[0]);
                                break;
                            case "M":
                                double.TryParse(colorValue[1], out result[1]);
                                break;
                            // "J" and "Y" both fill the third slot, and "N" and "K" below both
                            // fill the fourth.
                            case "J":
                            case "Y":
                                double.TryParse(colorValue[1], out result[2]);
                                break;
                            case "N":
                            case "K":
                                double.TryParse(colorValue[1], out result[3]);
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return the color with the specified name if found, otherwise returns null
        /// </summary>
        public static InDesign.Color GetColor(InDesign.Colors colors, string name)
        {
            try
            {
                InDesign.Color result = null;
                // InDesign collections are 1-based, so the index runs from 1 to Count inclusive.
                // The first exact, case-sensitive name match wins.
                for (var i = 1; i <= colors.Count; i++)
                {
                    if (colors[i].Name.Equals(name))
                    {
                        result = colors[i];
                        break;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // Any exception during the scan is logged and treated the same as not found.
                _log.ErrorException(string.Format("Could not get the color {0}", name), e);
                return null;
            }
        }

        /// <summary>
        /// Sets a color within the document
        /// </summary>
        public static InDesign.Color SetColor(InDesign.Document document, string name, double[] value)
        {
            try
            {
                InDesign.Color result = null;
                // An empty name returns null without reading the document.
                if (!string.IsNullOrEmpty(name))
                {
                    var colors = document.Colors;
                    // An existing color is returned as it is; value is then ignored and the color
                    // is not updated.
                    result = GetColor(colors, name);
                    if (result == null)
                    {
                        result = colors.Add();
                        result.Name = name;
                        // Any length other than 3 is treated as CMYK, so a 4-element array from
                        // GetColorFromString maps directly.
                        if (value.Length == 3)
                        {
                            result.Space = InDesign.idColorSpace.idRGB;
                            result.ColorValue = value;
                        }
                        else
                        {
                            result.Space = InDesign.idColorSpace.idCMYK;
                            result.ColorValue = value;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Cound not set color {0}", name), ex);
                // On failure the caller gets the document's first color instead of null.
                return document.Colors[1];
            }
        }

        public static void UpdateColor(InDesign.Document document, string name, double[] value)
        {
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    var colors = document.Colors;
                    var swatch = GetColor(colors, name);
                    // Only an existing swatch is changed; an unknown name does nothing, unlike
                    // SetColor, which adds one.
                    if (swatch != null)
                    {
                        if (value.Length == 3)
                        {
                            swatch.Space = InDesign.idColorSpace.idRGB;
                            swatch.ColorValue = value;
                        }
                        else
                        {
                            swatch.Space = InDesign.idColorSpace.idCMYK;
                            swatch.ColorValue = value;
                        }
                        // The swatch is released after its space and value are set, and the
                        // collection is released afterwards.
                        Marshal.FinalReleaseComObject(swatch);
                    }
                    Marshal.FinalReleaseComObject(colors);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Cound not set color {0}", name), ex);
            }
        }

        /// <summary>
        /// Gets a gradient from a document if specified by name
        /// </summary>
        public static InDesign.Gradient GetGradient(InDesign.Gradients gradients, string name)
        {
            try
            {
                InDesign.Gradient result = null;
                // This is the same 1-based, first-exact-match scan as GetColor, applied to
                // gradients.
                for (var i = 1; i <= gradients.Count; i++)
                {
                    if (gradients[i].Name.Equals(name))
                    {
                        result = gradients[i];
                        break;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                _log.ErrorException(string.Format("Could not get the gradient {0}", name), e);
                return null;
            }
        }
    }

}
