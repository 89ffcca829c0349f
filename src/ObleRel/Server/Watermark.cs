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
        /// <summary>
        /// Copies settings from the watermark argument, not from this instance. A null watermark
        /// changes nothing.
        /// </summary>
        public void SetWatermark(Document document, Watermark watermark)
        {
            // Errors are logged and swallowed, so the caller keeps going with the document's
            // previous watermark settings.
            try
            {
                if (watermark != null)
                {
                    WatermarkPreference wm = document.WatermarkPreferences;
                    wm.WatermarkVisibility = watermark.WatermarkVisibility;
                    wm.WatermarkHorizontalOffset = watermark.WatermarkHorizontalOffset;
                    wm.WatermarkVerticalOffset = watermark.WatermarkVerticalOffset;
                    wm.WatermarkVerticalPosition = watermark.WatermarkVerticalPosition;
                    wm.WatermarkHorizontalPosition = watermark.WatermarkHorizontalPosition;
                    wm.WatermarkOpacity = watermark.WatermarkOpacity;
                    wm.WatermarkRotation = watermark.WatermarkRotation;
                    wm.WatermarkText = watermark.WatermarkText;
                    // Printing and drawing behind the page content are always switched on,
                    // whatever the caller passes.
                    wm.WatermarkDoPrint = true;
                    wm.WatermarkDrawInBack = true;

                    _log.Info(String.Format("Watermark {0} printed", wm.WatermarkText));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorException("Could not set the watermark", ex);
            }
        }

        /// <summary>
        /// Only hides the watermark; its text stays on the document. Unlike SetWatermark,
        /// exceptions reach the caller.
        /// </summary>
        public void UnsetWatermark(Document document)
        {
            WatermarkPreference wm = document.WatermarkPreferences;
            wm.WatermarkVisibility = false;
            wm.WatermarkDoPrint = false;
            wm.WatermarkDrawInBack = false;
            
            _log.Info(String.Format("Watermark {0} unsetted", wm.WatermarkText));
        }



        #endregion functions
    }
}
