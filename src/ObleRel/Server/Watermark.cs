/*
 * Applies watermark settings to a document's watermark preferences and turns them off again.
 * SetWatermark copies the values from the Watermark passed in, not from the instance it is called
 * on, and always turns on printing and drawing behind the content. UnsetWatermark hides the
 * watermark and turns those two flags off but keeps the text and positions.
 */
using InDesign;
using NLog;
using System;

namespace ObleRel.Server
{
    public class Watermark
    {
        private static NLog.Logger _log = LogManager.GetCurrentClassLogger();

        #region properties
        public long WatermarkHorizontalOffset { get; set; }
        public idWatermarkHorizontalPositionEnum WatermarkHorizontalPosition { get; set; }        
        public int WatermarkOpacity { get; set; }
        public int WatermarkRotation { get; set; }
        public string WatermarkText { get; set; }
        public long WatermarkVerticalOffset { get; set; }
        public idWatermarkVerticalPositionEnum WatermarkVerticalPosition { get; set; }
        public bool WatermarkVisibility { get; set; }
        #endregion properties

        #region functions
        public void SetWatermark(Document document, Watermark watermark)
        {
            try
            {
                // A null watermark leaves the document unchanged; any error while setting is
                // logged and not rethrown.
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
                    watermarkPreferences.WatermarkDoPrint = true;
                    watermarkPreferences.WatermarkDrawInBack = true;

                    _log.Info(String.Format("Watermark {0} printed", watermarkPreferences.WatermarkText));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException("Could not set the watermark", ex);
            }
        }

        /// <summary>
        /// Has no try block, so unlike SetWatermark, an error reading or writing the preferences
        /// reaches the caller.
        /// </summary>
        public void UnsetWatermark(Document document)
        {
            WatermarkPreference watermarkPreferences = document.WatermarkPreferences;
            watermarkPreferences.WatermarkVisibility = false;
            watermarkPreferences.WatermarkDoPrint = false;
            watermarkPreferences.WatermarkDrawInBack = false;
            
            // The logged text is the one still stored in the preferences.
            _log.Info(String.Format("Watermark {0} unsetted", watermarkPreferences.WatermarkText));
        }



        #endregion functions
    }
}
