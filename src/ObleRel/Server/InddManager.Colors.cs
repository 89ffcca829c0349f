/*
 * Looks up, creates and updates named text variables, colors and gradients in an InDesign
 * document, and turns color strings into the numeric arrays the color methods take.
 * GetColorFromString yields a 3- or 4-element array, and SetColor and UpdateColor read its length
 * to pick the space: 3 means RGB and any other length means CMYK. GetColor and GetGradient scan
 * the 1-based COM collections for an exact name match. Failures are logged and not rethrown.
 * SetColor only creates colors that are missing, while UpdateColor only changes colors that
 * already exist.
 */
using InDesign;
using NLog;
using System;

namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// A null or empty name does nothing. When GetTextVariable returns null, a new variable
        /// with that name is added. Either way, its contents are then overwritten with value.
        /// </summary>
        public static void SetTextVariable(Document document, string name, string value)
        {
            if (!string.IsNullOrEmpty(name))
            {
                _log.Trace("Update textvariable '{0}' with value '{1}'", name, value);
                var textVariables = document.TextVariables;
                var textVariable = GetTextVariable(textVariables, name);
                if (textVariable == null)
                {
                    textVariable = textVariables.Add();
                    textVariable.Name = name;
                }
                textVariable.VariableOptions.Contents = value;
                // FinalReleaseComObject drops the wrapper's reference count to zero, so neither
                // wrapper may be used after these calls.
                Marshal.FinalReleaseComObject(textVariable);
                Marshal.FinalReleaseComObject(textVariables);
            }
        }

        /// <summary>
        /// The result always has as many slots as values has entries. Only 3 or 4 entries are
        /// parsed; any other count returns all zeros. TryParse uses the current culture and writes
        /// 0 on failure, so a later duplicate key that fails to parse clears an earlier value.
        /// </summary>
        public static double[] GetColorFromString(string[] values)
        {
            var result = new double[values.Length];
            // The number of entries, not their keys, picks the model. Three entries are read as R,
            // G or V, and B.
            if (result.Length == 3)
            {
                foreach (var value in values)
                {
                    // Each entry is "key=number", e.g. "R=255" sets result[0] to 255. Entries without
                    // '=' or with an unknown key are skipped, and a value that fails to parse
                    // leaves 0 in its slot.
                    var colorValue = value.Split('=');
                    if (colorValue.Length > 1)
                    {
                        switch (colorValue[0].Trim())
                        {
                            case "R":
                                double.TryParse(colorValue[1], out result[0]);
                                break;
                            case "G":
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
                // Four entries are read as CMYK. For example, {"C=10","M=20","J=30","N=40"} gives
                // [10,20,30,40]; Y and K are accepted for the same slots as J and N.
                foreach (var value in values)
                {
                    var colorValue = value.Split('=');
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
        /// The match is case-sensitive and the first match wins. Returns null when no color matches
        /// or when reading the collection throws.
        /// </summary>
        public static Color GetColor(Colors colors, string name)
        {
            try
            {
                Color color = null;
                var count = colors.Count;
                // COM collections are 1-based, so the loop runs from 1 through Count inclusive.
                for (var i = 1; i <= count; ++i)
                {
                    if (colors[i].Name.Equals(name))
                    {
                        color = colors[i];
                        break;
                    }
                }
                return color;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not get the color {0}", name), ex);
                return null;
            }
        }

        /// <summary>
        /// A null or empty name returns null. An existing color is returned unchanged and value is
        /// ignored. Only a newly added color gets its space and value.
        /// </summary>
        public static Color SetColor(Document document, string name, double[] value)
        {
            try
            {
                Color color = null;
                if (!string.IsNullOrEmpty(name))
                {
                    var colors = document.Colors;
                    color = GetColor(colors, name);
                    if (color == null)
                    {
                        color = colors.Add();
                        color.Name = name;
                        // Any length other than 3, not only 4, selects CMYK.
                        if (value.Length == 3)
                        {
                            color.Space = idColorSpace.idRGB;
                        }
                        else
                        {
                            color.Space = idColorSpace.idCMYK;
                        }
                        color.ColorValue = value;
                    }
                }
                return color;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Cound not set color {0}", name), ex);
                // After a failure this returns the document's first color, not null.
                return document.Colors[1];
            }
        }

        /// <summary>
        /// A name with no existing color is ignored silently. Nothing is created here, unlike in
        /// SetColor.
        /// </summary>
        public static void UpdateColor(Document document, string name, double[] value)
        {
            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    var colors = document.Colors;
                    var color = GetColor(colors, name);
                    if (color != null)
                    {
                        if (value.Length == 3)
                        {
                            color.Space = idColorSpace.idRGB;
                        }
                        else
                        {
                            color.Space = idColorSpace.idCMYK;
                        }
                        color.ColorValue = value;
                        // The color is released only when it was found. The collection is released
                        // in both cases.
                        Marshal.FinalReleaseComObject(color);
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
        /// Works the same way as GetColor, over gradients: first exact match, or null if none
        /// matches or an exception is logged.
        /// </summary>
        public static Gradient GetGradient(Gradients gradients, string name)
        {
            try
            {
                Gradient gradient = null;
                var count = gradients.Count;
                for (var i = 1; i <= count; ++i)
                {
                    if (gradients[i].Name.Equals(name))
                    {
                        gradient = gradients[i];
                        break;
                    }
                }
                return gradient;
            }
            catch (Exception ex)
            {
                _log.ErrorException(string.Format("Could not get the gradient {0}", name), ex);
                return null;
            }
        }
    }
}
