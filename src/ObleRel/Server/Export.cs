/*
 * Holds the settings for image and page export, each given a default in the constructor, with
 * int-backed enums listing the values each choice can take. The PNG enums reuse the numbers of
 * their general counterparts, so a value means the same in either set, but PNG color has no CMYK
 * choice. Nothing here checks or converts the values; callers read the properties as they were
 * set.
 */
using System;

namespace ObleRel.Server
{
    public class Export
    {
        public bool ExportSpread { get; set; }
        public Double ExportResolution { get; set; }
        public ExportRanges ExportRange { get; set; }
        /// <summary>
        /// Default High
        /// </summary>
        public ExportQualities ExportQuality { get; set; }
        public ExportColors ExportColor { get; set; }
        public ExportFormats ExportFormat { get; set; }
        public bool TransparentBackground { get; set; }
        public PngExportRanges PngExportRange { get; set; }
        public PngExportQualities PngExportQuality { get; set; }
        public PngExportColors PngExportColor { get; set; }

        /// <summary>
        /// Range and All share their numbers with PngExportRanges, so an int cast between the two
        /// enums keeps the choice.
        /// </summary>
        public enum ExportRanges : int
        {
            All = 1785742657,
            Range = 1785742674
        }

        public enum ExportQualities : int
        {
            Low = 1701727351,
            Medium = 1701727588,
            High = 1701726313,
            Maximum = 1701727608
        }

        public enum ExportColors : int
        {
            CMYK = 1129142603,
            Gray = 1766290041,
            RGB = 1666336578
        }

        public enum ExportFormats : int
        {
            Baseline = 1785751394,
            Progressive = 1785751408
        }

        public enum PngExportRanges : int
        {
            All = 1785742657,
            Range = 1785742674
        }
        public enum PngExportQualities : int
        {
            Low = 1701727351,
            Medium = 1701727588,
            High = 1701726313,
            Maximum = 1701727608
        }
        public enum PngExportColors : int
        {
            Gray = 1766290041,
            RGB = 1666336578
        }

        /// <summary>
        /// PNG quality defaults to Medium while the general quality defaults to High, so the two
        /// outputs differ unless both are set.
        /// </summary>
        public Export()
        {
            ExportSpread = false;
            ExportResolution = 96d;
            ExportRange = Export.ExportRanges.Range;
            ExportQuality = Export.ExportQualities.High;
            ExportColor = Export.ExportColors.RGB;
            ExportFormat = Export.ExportFormats.Progressive;
            TransparentBackground = true;
            PngExportRange = Export.PngExportRanges.Range;
            PngExportQuality = Export.PngExportQualities.Medium;
            PngExportColor = Export.PngExportColors.RGB;
        }
    }
}
