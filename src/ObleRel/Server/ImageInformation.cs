/*
 * Carries measurements of a placed image: resolution, scale, crop rectangle and image size. Only
 * code in the same assembly can fill it in, and other code can only read it.
 */
using InDesign;
using NLog;
using System;

namespace ObleRel.Server
{
    public class ImageInformation
    {
        #region properties
        public Double HorizontalPpi { get; internal set; }
        public Double VerticalPpi { get; internal set; }
        public Double XCrop { get; internal set; }
        public Double YCrop { get; internal set; }
        public Double WidthCrop { get; internal set; }
        public Double HeightCrop { get; internal set; }
        public Double WidthImageMm { get; internal set; }
        public Double HeightImageMm { get; internal set; }
        public Double WidthImage { get; internal set; }
        public Double HeightImage { get; internal set; }
        public Double HorizontalScale { get; internal set; }
        public Double VerticalScale { get; internal set; }
        #endregion properties

        #region override functions
        /// <summary>
        /// Lists the values one per line, each line after the first starting with a space. Crop and
        /// image sizes carry a px suffix, and the millimetre sizes are left out.
        /// </summary>
        public override string ToString()
        {
            return
                $"HorizontalPpi: {HorizontalPpi}\n " +
                $"VerticalPpi: {VerticalPpi}\n " +
                $"HorizontalScale: {HorizontalScale}\n " +
                $"VerticalScale: {VerticalScale}\n " +
                $"XCrop: {XCrop}px\n " +
                $"YCrop: {YCrop}px\n " +
                $"WidthCrop: {WidthCrop}px\n " +
                $"HeightCrop: {HeightCrop}px\n " +
                $"WidthImage: {WidthImage}px\n " +
                $"HeightImage: {HeightImage}px";
        }
        #endregion override functions
    }
}
