/*
 * Turns an InDesign swatch into display text: a hex color for a color or tint, the stop colors
 * joined with "; " for a gradient, the swatch's own name for "None" or "Sans", and fallback text
 * otherwise. Each color value is converted by GetHexaColorFromCMYKorRGB.
 */
namespace ObleRel.Server
{
    using System.Drawing;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.InteropServices;
    using InDesign;
    
    public static partial class InddManager
    {
        /// <summary>
        /// The method converts CMYK or RGB ColorValues to string Hexadecimal Color (Like #FFFFFF)
        /// </summary>
        /// <param name="swatch">The InDesign Swatch to convert</param>
        /// <returns>The string containing the Hexadecimal Color convert From RGB or CMYK</returns>
        public static string GetHexaColorFromSwatch(dynamic swatch)
        {
            // A null swatch yields "No color" instead of an exception.
            if ((swatch == null))
            {
                return "No color";
            }
            string hex = string.Empty;
            // These two names are returned unchanged, without any color conversion.
            if ((swatch.Name == "None" || swatch.Name == "Sans"))
            {
                hex = swatch.Name;
            }
            else if ((swatch is InDesign.Color || swatch is InDesign.Tint))
            {
                hex = GetHexaColorFromCMYKorRGB(swatch.ColorValue);
            }
            else if ((swatch is Gradient))
            {
                GradientStops gradientStops = swatch.GradientStops;
                int count = gradientStops.Count;
                // Stops are read from index 1 to Count, so three stops give "hexA; hexB; hexC".
                for (int i = 1; (i <= count); i++)
                {
                    if ((i == 1))
                    {
                        hex = GetHexaColorFromCMYKorRGB(gradientStops[i].StopColor.ColorValue);
                    }
                    else
                    {
                        hex = string.Concat(hex, "; ", GetHexaColorFromCMYKorRGB(gradientStops[i].StopColor.ColorValue));
                    }
                }
                // Releases the COM wrapper of the stops collection once the loop has read it.
                Marshal.FinalReleaseComObject(gradientStops);
            }
            else
            {
                // Reading Name may throw on an unexpected object, so the catch falls back to text
                // without the name.
                try
                {
                    hex = "Unknow color : " + swatch.Name;
                }
                catch
                {
                    hex = "Unknow color";
                }
            }
            return hex;
        }
    }
}
