/*
 * Purpose: Allow to manage the export on InDesign
 * **/
using System;
using InDesign;

namespace ObleRel.Client
{
    /// <summary>
    /// Holds the settings for one export. The Png-prefixed fields are the PNG counterparts of the
    /// general ones, and each enum member carries an explicit numeric code.
    /// </summary>
    public class Export
    {
        #region Properties
        public Boolean ExportSpread { get; set; }
        /// <summary>
        /// Nothing here limits the value, so zero or negative resolutions are stored unchanged.
        /// </summary>
        public double  ExportResolution { get; set; }
        public ExportRanges ExportRange { get; set; }
        public ExportQualities ExportQuality { get; set; }
        public ExportColors ExportColor { get; set; }
        public ExportFormats ExportFormat { get; set; }
        public Boolean TransparentBackground { get; set; }

        public PngExportRanges PngExportRange { get; set; }
        public PngExportQualities PngExportQuality { get; set; }
        public PngExportColors PngExportColor { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// A new instance is usable without further setup: ranges default to Range and colours to
        /// RGB, while the general quality starts at High and the PNG quality one step lower, at
        /// Medium.
        /// </summary>
        public Export()
        {
            
            this.ExportSpread           = false;
            // 96 is only the starting value; callers that need another resolution set
            // ExportResolution after construction.
            this.ExportResolution       = 96;
            this.ExportRange            = ExportRanges.Range;
            this.ExportQuality          = ExportQualities.High;
            this.ExportColor            = ExportColors.RGB;
            this.ExportFormat           = ExportFormats.Progressive;
            this.TransparentBackground  = true;

            this.PngExportRange         = PngExportRanges.Range;
            this.PngExportQuality       = PngExportQualities.Medium;
            this.PngExportColor         = PngExportColors.RGB;

        }
        #endregion

        #region Options enumerator
        /// <summary>
        /// For the Export format
        /// </summary>
        public enum ExportFormats
        {
            /// <summary>
            /// Member values are explicit, non-consecutive codes, so converting a member to int
            /// yields these numbers, not 0 and 1.
            /// </summary>
            Baseline = 1785751394,
            Progressive = 1785751408
        }
        /// <summary>
        /// Quality of the export
        /// </summary>
        public enum ExportQualities
        {
            Low = 1701727351,
            Medium = 1701727588,
            High = 1701726313,
            Maximum = 1701727608,
        }
        /// <summary>
        /// What is the Export Range
        /// </summary>
        public enum ExportRanges : int
        {
            All = 1785742657,
            Range = 1785742674,
        }
        /// <summary>
        /// What is the Export Color
        /// </summary>
        public enum ExportColors
        {
            CMYK = 1129142603,
            Gray = 1766290041,
            RGB = 1666336578,
        }

        /// <summary>
        /// Quality for PNG
        /// </summary>
        public enum PngExportQualities
        {
            /// <summary>
            /// Uses the same values as the matching ExportQualities members, so casting from one
            /// enum to the other keeps each level.
            /// </summary>
            Low = 1701727351,
            Medium = 1701727588,
            High = 1701726313,
            Maximum = 1701727608,
        }
        /// <summary>
        /// Mirrors ExportRanges value for value, including the explicit int base type.
        /// </summary>
        public enum PngExportRanges : int
        {
            All = 1785742657,
            Range = 1785742674,
        }
        /// <summary>
        /// What is the export color for PNG
        /// Only GRAY OR RGB
        /// </summary>
        public enum PngExportColors
        {
            /// <summary>
            /// Only Gray and RGB exist here. Casting ExportColors.CMYK to this type gives a value
            /// that matches no named member.
            /// </summary>
            Gray = 1766290041,
            RGB = 1666336578,
        }
        #endregion
    }
}
