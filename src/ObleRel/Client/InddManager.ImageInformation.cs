/*
 * Reads the first graphic inside a late-bound COM container and turns its resolution, scale and
 * bounds into pixel values for the full image and for the part the container shows. Bounds are
 * read as four numbers: indices 0 and 2 are the vertical edges and 1 and 3 the horizontal edges.
 * Each length is first divided out of its scale percentage and then passed to ConvertUnit with the
 * matching ppi.
 */
using System;
using NLog;
using System.Runtime.InteropServices;

namespace ObleRel.Client
{
    public static partial class InddManager
    {
        public static ImageInformation ExtractImageInformation(dynamic container)
        {
            ImageInformation imageInformation = new ImageInformation();


            // A container with no graphics returns an ImageInformation left at its default values.
            if (container.Graphics.Count > 0)
            {
                // The collection is indexed from 1, so index 1 is its first graphic.
                dynamic graphic = container.Graphics[1];

                // The fallback of 72 ppi on both axes is kept if ActualPpi throws, and the failure
                // is only logged.
                object[] actualPpi = new object[] { 72d, 72d };
                try
                {
                    actualPpi = (object[])graphic.ActualPpi;
                }
                catch (Exception ex)
                {
                    _log.WarnException("Unable to get the ppi to crop the Image", ex);
                }

                imageInformation.HorizontalPpi = (double)actualPpi[0];
                imageInformation.VerticalPpi = (double)actualPpi[1];

                imageInformation.HorizontalScale = (double)graphic.HorizontalScale;
                imageInformation.VerticalScale = (double)graphic.VerticalScale;

                dynamic graphicBounds = graphic.GeometricBounds;
                dynamic containerBounds = container.GeometricBounds;
                imageInformation.WidthImageMm = (double)(graphicBounds[3] - graphicBounds[1]);
                imageInformation.HeightImageMm = (double)(graphicBounds[2] - graphicBounds[0]);
                // Dividing by the scale percentage gives the unscaled size. For example, 50 units
                // shown at a scale of 50 becomes 50 * 100 / 50 = 100 units.
                imageInformation.WidthImageMm = imageInformation.WidthImageMm * 100d / imageInformation.HorizontalScale;
                imageInformation.HeightImageMm = imageInformation.HeightImageMm * 100d / imageInformation.VerticalScale;
                imageInformation.WidthImage = ConvertUnit(imageInformation.WidthImageMm.ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.HeightImage = ConvertUnit(imageInformation.HeightImageMm.ToString(), "px", imageInformation.VerticalPpi);

                // The offset is the container's top-left edge minus the graphic's top-left edge,
                // so a graphic placed left of or above the frame gives a positive crop.
                imageInformation.XCrop = (double)(containerBounds[1] - graphicBounds[1]);
                imageInformation.YCrop = (double)(containerBounds[0] - graphicBounds[0]);
                imageInformation.XCrop = imageInformation.XCrop * 100d / imageInformation.HorizontalScale;
                imageInformation.YCrop = imageInformation.YCrop * 100d / imageInformation.VerticalScale;
                imageInformation.XCrop = ConvertUnit(imageInformation.XCrop.ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.YCrop = ConvertUnit(imageInformation.YCrop.ToString(), "px", imageInformation.VerticalPpi);

                imageInformation.WidthCrop = (double)(containerBounds[3] - containerBounds[1]);
                imageInformation.HeightCrop = (double)(containerBounds[2] - containerBounds[0]);
                imageInformation.WidthCrop = imageInformation.WidthCrop * 100d / imageInformation.HorizontalScale;
                imageInformation.HeightCrop = imageInformation.HeightCrop * 100d / imageInformation.VerticalScale;
                imageInformation.WidthCrop = ConvertUnit(imageInformation.WidthCrop.ToDouble(6).ToString(), "px", imageInformation.HorizontalPpi);
                imageInformation.HeightCrop = ConvertUnit(imageInformation.HeightCrop.ToDouble(6).ToString(), "px", imageInformation.VerticalPpi);

                // Only the graphic's COM reference is released here. The container stays owned by
                // the caller.
                Marshal.FinalReleaseComObject(graphic);
            }

            return imageInformation;
        }


    }
}
