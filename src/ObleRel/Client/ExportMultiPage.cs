/*
 * Purpose: Manage the export when we want a download multi-page - ONLY - 
 * **/
using System.Linq;

namespace ObleRel.Client
{
    /// <summary>
    /// Page number with its margins and shifts, used only when several pages are downloaded
    /// together.
    /// </summary>
    class ExportMultiPage
    {
        #region Properties
        public int      PageNumber { get; set; }
        public double   MarginTop { get; set; }
        public double   MarginLeft { get; set; }
        public double   MarginBottom { get; set; }
        public double   MarginRight { get; set; }
        public double   MoveFromLeft { get; set; }//The quantity that we need to shift from the left
        public double MoveFromTop { get; set; } //The quantity that we need to shift from the top
        public bool     Grouped { get; set; } //The page's items were grouped for the export
        #endregion
    }
}
