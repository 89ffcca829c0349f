/*
 * Measures the first graphic inside a dynamic COM container and fills an ImageInformation with its
 * resolution, scale, full image size and the crop rectangle that the container frame cuts out of
 * it. Each distance is a difference of GeometricBounds values, is divided by the percentage scale
 * to undo scaling, and is then passed to ConvertUnit with the matching ppi to get a pixel value.
 */
using System;
using System.Runtime.InteropServices;
using NLog;

namespace ObleRel.Server
{
    public static partial class InddManager
    {

        public static ImageInformation ExtractImageInformation(dynamic container)
        {
            var imageInformation = new ImageInformation();
            // With no graphics, the ImageInformation is returned with its default values.
            if (container.Graphics.Count > 0)
            {
                // Only the graphic at index 1 is measured; any other graphics in the container are
                // ignored.
                var graphic = container.Graphics[1];
                // If reading ActualPpi throws, 72 ppi is used for both axes after a warning is
                // logged.
                object[] ppi = new object[] { 72d, 72d };
                try
                {
                    ppi = graphic.ActualPpi;
                }
                catch (Exception ex)
                {
                    _log.WarnException("Unable to get the ppi to crop the Image", ex);
                }
                imageInformation.HorizontalPpi = (double)ppi[0];
                imageInformation.VerticalPpi = (double)ppi[1];

                //Scale info - image scaling percentages in each direction
                imageInformation.HorizontalScale = graphic.HorizontalScale;
                imageInformation.VerticalScale = graphic.VerticalScale;

                // Image Space Bounds
                var graphicBounds = graphic.GeometricBounds;
                var containerBounds = container.GeometricBounds;
                // Bounds are read as [top, left, bottom, right], so width is index 3 minus index 1
                // and height is index 2 minus index 0.
                var width = graphicBounds[3] - graphicBounds[1];
                var height = graphicBounds[2] - graphicBounds[0];

                // width and height of graphic bounds
                imageInformation.WidthImageMm = width;
                imageInformation.HeightImageMm = height;

                // crop calculations
                imageInformation.WidthImageMm = imageInformation.WidthImageMm * 100 / imageInformation.HorizontalScale;
                imageInformation.HeightImageMm = imageInformation.HeightImageMm * 100/ imageInformation.VerticalScale;

                //Convert to pixels
                imageInformation.WidthImage = ConvertUnit(imageInformation.WidthImageMm.ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.HeightImage = ConvertUnit(imageInformation.HeightImageMm.ToString(), "px", imageInformation.VerticalPpi);

                // XCrop
                imageInformation.XCrop = containerBounds[1] - graphicBounds[1];
                imageInformation.YCrop = containerBounds[0] - graphicBounds[0];

                //XCrop calculations
                imageInformation.XCrop = imageInformation.XCrop * 100 / imageInformation.HorizontalScale;
                imageInformation.YCrop = imageInformation.YCrop * 100 / imageInformation.VerticalScale;

                //Convert to pixels
                imageInformation.XCrop = ConvertUnit(imageInformation.XCrop.ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.YCrop = ConvertUnit(imageInformation.YCrop.ToString(), "px", imageInformation.VerticalPpi);

                //Width and Height Crop
                imageInformation.WidthCrop = containerBounds[3] - containerBounds[1];
                imageInformation.HeightCrop = containerBounds[2] - containerBounds[0];

                imageInformation.WidthCrop = imageInformation.WidthCrop * 100 / imageInformation.HorizontalScale;
                imageInformation.HeightCrop = imageInformation.HeightCrop * 100 / imageInformation.VerticalScale;

                imageInformation.WidthCrop = ConvertUnit(StringExtension.ToDouble(imageInformation.WidthCrop, 6).ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.HeightCrop = ConvertUnit(StringExtension.ToDouble(imageInformation.HeightCrop, 6).ToString(), "px", imageInformation.VerticalPpi);

                // Releases the COM reference to the graphic; the container is left for the caller
                // to release.
                Marshal.FinalReleaseComObject(graphic);

            }
            return imageInformation;
        }

        
    }
}
