/*
 * Turns a dynamic InDesign swatch into a text description. Plain colors and tints yield the result
 * of GetHexaColorFromCMYKorRGB on their ColorValue, gradients yield one such result per stop, and
 * other cases yield a name or a fixed label.
 */
using ObleRel.Client;
using System;
using System.Linq;
namespace ObleRel.Client
{
    public static partial class InddManager
    {
        #region Color
        public static string GetHexaColorFromSwatch(dynamic swatch)
        {

            // A null swatch gives a fixed label instead of throwing.
            if ((swatch == null))
            {
                return "No color";
            }
            string resultat = string.Empty;
            // The name test runs before the type tests, so a swatch named "None" or "Sans" returns
            // its name unchanged.
            if (swatch.Name == "None" || swatch.Name == "Sans")
            {
                resultat = swatch.Name;
            }
            else if (swatch is InDesign.Color || swatch is InDesign.Tint)
            {
                resultat = InddManager.GetHexaColorFromCMYKorRGB(swatch.ColorValue);
            }
            else if (swatch is InDesign.Gradient)
            {
                InDesign.GradientStops gradientStops = swatch.GradientStops;
                // Stops are read from index 1 through Count inclusive and joined with "; ", so
                // three stops give "a; b; c", and zero stops leave an empty string.
                for (int i = 1, loopTo = gradientStops.Count; i <= loopTo; i++)
                {
                    if (i == 1)
                    {
                        resultat = InddManager.GetHexaColorFromCMYKorRGB(gradientStops[i].StopColor.ColorValue);
                    }
                    else
                    {
                        resultat = string.Concat(resultat, "; ", InddManager.GetHexaColorFromCMYKorRGB(gradientStops[i].StopColor.ColorValue));
                    }
                }
                // Releases the stops collection once all stops have been read.
                Marshal.FinalReleaseComObject(gradientStops);
            }
            else
            {
                // Reading Name on an unrecognised swatch may throw, so a name-free label is the
                // fallback.
                try
                {
                    resultat = "Unknow color : " + swatch.Name;
                }
                catch (Exception ex)
                {
                    resultat = "Unknow color";
                }
            }
            return resultat;
        }
        #endregion
    }
}
