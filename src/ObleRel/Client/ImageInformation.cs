/*
 * Purpose: Allow to see information in the image
 * **/
using System;
using InDesign;

namespace ObleRel.Client
{
    public class ImageInformation
    {

        public double HorizontalPpi { get; internal set; }
        public double VerticalPpi { get; internal set; }
        public double XCrop { get; internal set; }
        public double YCrop { get; internal set; }
        public double WidthCrop { get; internal set; }
        public double HeightCrop { get; internal set; }
        public double WidthImageMm { get; internal set; }
        public double HeightImageMm { get; internal set; }
        public double WidthImage { get; internal set; }
        public double HeightImage { get; internal set; }
        public double HorizontalScale { get; internal set; }
        public double VerticalScale { get; internal set; }

        /// <summary>
        /// The format indices are not in argument order: indices 8 and 9 are the scales, and
        /// indices 6 and 7 receive the pixel sizes.
        /// </summary>
        public override string ToString()
        {
            return String.Format("HorizontalPpi: {0}\n VerticalPpi: {1}\n HorizontalScale: {8}\n VerticalScale: {9}\n XCrop: {2}px\n YCrop: {3}px\n WidthCrop: {4}px\n HeightCrop: {5}px\n WidthImage: {6}px\n HeightImage: {7}px",
                                        this.HorizontalPpi, this.VerticalPpi
                                        , this.XCrop, this.YCrop, this.WidthCrop, this.HeightCrop
                                        , this.WidthImage, this.HeightImage,
                                        this.HorizontalScale, this.VerticalScale);
        }
    }
}
