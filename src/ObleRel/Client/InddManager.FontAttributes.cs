/*
 * Builds a new CFont by copying font name, style, fill colour, tint, size, capitalization,
 * underline, position and justification from an InDesign style or character range, logging a
 * failed style-name read and skipping a failed justification read.
 */
using System;
using System.Linq;
using ObleRel.Client.Structure;
using System.Drawing.Text;
using NLog;
using InDesign;

namespace ObleRel.Client
{    
	 public static partial class InddManager
    {
			/// <summary>
			/// Get the font attributes from an indesign element (character range)
			/// </summary>
			/// <param name="style"></param>
			/// <returns></returns>
			public static CFont GetFontAttributes(dynamic style)
			{
				CFont fnt = new CFont();

				// AppliedFont may come back as a plain font-name string instead of a Font object.
				if (style.AppliedFont.GetType().Name.Equals("String")) {
					fnt.Name = style.AppliedFont;
					fnt.Style = style.FontStyle.ToString();
				} else {
					Font font = style.AppliedFont;
					if (font != null) {
						fnt.Name = font.FontFamily;
						try {
							// A string FontStyle takes precedence over the Font object's own style
							// name.
							if (style.FontStyle is  string) {
								fnt.Style = style.FontStyle;
							} else {
								fnt.Style = font.FontStyleName;
							}
						} catch (System.Exception ex) {
							_log.WarnException("Unable to get the fontStyleName", ex);
						}
					}
				}                  

				if (style.FillColor != null)
				{
					dynamic fillColor = style.FillColor;
					fnt.Color = fillColor.Name;
					//colorValue
					fnt.ColorValue = GetHexaColorFromSwatch(fillColor);
					double tint = style.FillTint;
					// A negative tint is stored as 100, so -1 becomes 100 while 40 stays 40.
					fnt.ColorTint = tint < 0 ? 100 : tint;
				}

				fnt.Capitalization = ((idCapitalization)style.Capitalization).ToString();
				fnt.Size = style.PointSize;
				fnt.Strike = style.Skew;

				if (!IsDefaultProperty(style.Underline)) {
					fnt.Underline = style.Underline;
				}
				fnt.Position = ((idPosition)style.Position).ToString();

				try {
					// If reading justification fails, the error is ignored and Justification keeps
					// its CFont default.
					fnt.Justification = GetJustification((idJustification)style.Justification);
				} catch { }

				return fnt;
			}
	}
}
