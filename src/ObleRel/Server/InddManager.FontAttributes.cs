/*
 * Builds a client font description from a dynamic InDesign style object: font name and style, fill
 * colour and tint, size, capitalization, position, underline and justification. The applied font
 * can be a plain string or an InDesign.Font, and each is read differently. Failures reading the
 * style name or the justification are not rethrown, so a partly filled result is still returned.
 */
using System;
using InDesign;

namespace ObleRel.Server
{
    #region class InddManager
    public static partial class InddManager
    {
        #region protected
        public static Client.Structure.CFont GetFontAttributes(dynamic style)
        {
			Client.Structure.CFont font = new Client.Structure.CFont();
            // A string AppliedFont is used as the name directly, and FontStyle is converted with
            // ToString.
            if (style.AppliedFont.GetType().Name.Equals("String"))
            {
                font.Name = (string)style.AppliedFont;
                font.Style = (string)style.FontStyle.ToString();
            }
            else
            {
                InDesign.Font fontInfo = style.AppliedFont;
                if (fontInfo != null)
                {
                    font.Name = fontInfo.FontFamily;

                    //ERROR: An error can occur when trying to access the FontStyleName for Asian fonts. But no error
                    //       is triggered when trying to access the FontStyle property.
                    try
                    {
                        // A string FontStyle is used first; otherwise the Font's own style name is
                        // read.
                        if (style.FontStyle is string)
                        {
                            font.Style = (string)style.FontStyle;
                        }
                        else
                        {
                            font.Style = fontInfo.FontStyleName ;

                        }
                    }
                    catch (Exception ex)
                    {
                        _log.WarnException("Unable to get the fontStyleName", ex);
                    }
                }
            }

			if (style.FillColor != null)
			{
				dynamic fillColor = style.FillColor;
				font.Color = (string)fillColor.Name;
				font.ColorValue = (string)GetHexaColorFromSwatch(fillColor);
				double tint = style.FillTint;
				// A negative tint is stored as 100, so -1 becomes 100 while 40 stays 40.
				font.ColorTint = tint < 0 ? 100 : tint;
			}
					
			font.Capitalization = ((idCapitalization)style.Capitalization).ToString();
			font.Size = style.PointSize;
			font.Strike = style.Skew;
			// Underline is copied only when IsDefaultProperty says it is not a default value.
			if (!IsDefaultProperty(style.Underline))
				font.Underline = style.Underline;

			font.Position = ((idPosition)style.Position).ToString();
//After upgrade to CS6 save value, justification is not accessible directly
			 try
			{
                // Any exception here is discarded, leaving Justification unset.
                font.Justification = GetJustification(((idJustification)style.Justification));
			}
			catch{}
			return font;
		}
		#endregion
    }
    #endregion
}
