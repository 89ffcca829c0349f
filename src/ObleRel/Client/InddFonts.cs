/*
 * Builds and caches a flat list of the family, style name and full name of every font the InDesign
 * application reports. GetFonts takes a lock and fills the shared static list from the
 * application's Fonts collection only while that list is empty. Every caller gets back that same
 * list instance. If reading the collection fails, the partial list is cleared, so the next call
 * tries the whole load again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Client
{
    public static class InddFonts
    {
        #region private members

        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Guards the check-and-fill of _inddFonts so that two threads cannot load the fonts at the
        /// same time.
        /// </summary>
        private static object _syncRoot = new Object();

        private static List<InddFont> _inddFonts = new List<InddFont>();

        #endregion

        #region public members

        public static List<InddFont> GetFonts(InDesign.Application application)
        {
            lock (_syncRoot)
            {
                if (_inddFonts == null || _inddFonts.Count == 0)
                {
                    Log.Info("Get fonts from Application");

                    _inddFonts = new List<InddFont>();

                    InddFont inddFont = null;

                    try
                    {
                        var fonts = application.Fonts;
                        InDesign.Font font = null;
                        int count = fonts.Count;
                        _inddFonts.Capacity = count;
                        // The COM collection is indexed from 1, so the loop runs from 1 to count
                        // inclusive.
                        for (int index = 1; index <= count; index++)
                        {
                            font = fonts[index];

                            inddFont = new InddFont();
                            inddFont.FontFamily = font.FontFamily;

                            // A font whose style cannot be read is still added, with FontStyle
                            // left null.
                            try { inddFont.FontStyle = font.FontStyleName; }
                            catch (Exception e) { Log.WarnException(String.Format("Unable to get the font style from the Family '{0}'", inddFont.FontFamily), e); }
                            inddFont.FontName = font.Name;
                            // Each font wrapper is released as soon as its values are copied into
                            // plain strings, so no font reference outlives its iteration.
                            Marshal.FinalReleaseComObject(font);
                            font = null;

                            _inddFonts.Add(inddFont);

                            inddFont = null;
                        }

                        // Each font is released in the loop, so none is left here.
                        if (font != null)
                        {
                            Marshal.FinalReleaseComObject(font);
                            font = null;
                        }
                        Marshal.FinalReleaseComObject(fonts);
                        fonts = null;
                    }
                    catch (Exception e)
                    {
                        Log.ErrorException("Could not load all the styles", e);
                        // Clearing brings Count back to zero, which makes the next call retry the
                        // whole load instead of keeping a partial set.
                        _inddFonts.Clear();
                    }

                    Log.Info("Fonts loaded from Application");
                }
            }
            // Callers get the cached list itself, not a copy, so changing it changes what later
            // calls return.
            return _inddFonts;
        }

        #endregion
    }

    public class InddFont
    {
        public string FontFamily { get; set; }
        public string FontStyle { get; set; }
        public string FontName { get; set; }
    }
}
