/*
 * Moves watermark values between a plain settings object and a document's WatermarkPreferences.
 * SetWatermark reads every value from its watermark argument, not from the instance it is called
 * on, then writes them one at a time and logs the text as read back from the preferences.
 * UnsetWatermark switches off visibility, printing and drawing behind the content, and leaves the
 * text, offsets, positions, opacity and rotation in the document. The two methods share only the
 * static logger, so they can be called in any order.
 */
using System;
using System.Linq;
using InDesign;
using NLog;

namespace ObleRel.Client
{
    /// <summary>
    /// Carries watermark settings and copies them onto an InDesign document's watermark
    /// preferences.
    /// </summary>
    public class Watermark
    {
        #region Properties
        private static Logger _log = LogManager.GetCurrentClassLogger();

        public Int64 WatermarkHorizontalOffset { get; set; }
        public idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition { get; set; }
        public int WatermarkOpacity { get; set; }
        public int WatermarkRotation { get; set; }
        public String WatermarkText { get; set; }
        public Int64 WatermarkVerticalOffset { get; set; }
        public idWatermarkVerticalPositionEnum WatermarkVerticalPosition { get; set; }
        public Boolean WatermarkVisibility { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Set the watermark on the preferences
        /// </summary>
        /// <param name="document">Document on which we set the watermark</param>
        /// <param name="watermark">Watermark</param>
        public void SetWatermark(Document document, Watermark watermark)
        {
            // Any failure, including a null document, is caught and only logged, so the caller
            // gets no error. Values assigned before the failure stay in the document, because
            // nothing here rolls them back.
            try
            {
                // A null watermark leaves the preferences untouched and logs nothing.
                if (watermark != null)
                {
                    WatermarkPreference watermarkPreferences = document.WatermarkPreferences;

                    watermarkPreferences.WatermarkVisibility = watermark.WatermarkVisibility;
                    watermarkPreferences.WatermarkHorizontalOffset = watermark.WatermarkHorizontalOffset;
                    watermarkPreferences.WatermarkVerticalOffset = watermark.WatermarkVerticalOffset;
                    watermarkPreferences.WatermarkVerticalPosition = watermark.WatermarkVerticalPosition;
                    watermarkPreferences.WatermarkHorizontalPosition = watermark.WatermarkHorizontalPosition;
                    watermarkPreferences.WatermarkOpacity = watermark.WatermarkOpacity;
                    watermarkPreferences.WatermarkRotation = watermark.WatermarkRotation;
                    watermarkPreferences.WatermarkText = watermark.WatermarkText;
                    // Printing and drawing behind the content are always switched on, whatever the
                    // caller set.
                    watermarkPreferences.WatermarkDoPrint = true;
                    watermarkPreferences.WatermarkDrawInBack = true;

                    _log.Info(String.Format("Watermark {0} printed", watermarkPreferences.WatermarkText));
                }

            }
            catch (Exception e)
            {
                _log.ErrorException("Could not set the watermark", e);
            }

        }
        /// <summary>
        /// Remove the watermark from preferences
        /// </summary>
        /// <param name="document">The Document</param>
        public void UnsetWatermark(Document document)
        {
            // Nothing here is caught, unlike in SetWatermark, so a null document or a failing
            // preference call reaches the caller.
            WatermarkPreference watermarkPreferences = document.WatermarkPreferences;

            watermarkPreferences.WatermarkVisibility = false;
            watermarkPreferences.WatermarkDoPrint = false;
            watermarkPreferences.WatermarkDrawInBack = false;

            // The logged text is still the document's own, because unsetting does not clear it.
            _log.Info(String.Format("Watermark {0} unsetted", watermarkPreferences.WatermarkText));
        }
        #endregion
    }
}
