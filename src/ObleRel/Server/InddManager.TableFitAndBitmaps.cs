using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using InDesign;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;
using NLog;
namespace ObleRel.Server
{
    public static partial class InddManager
    {
        /// <summary>
        /// This method is used to fit a text frame to the text
        /// </summary>
        /// <param name="textFrame"></param>
        private static void FitTextFrameVerticallyForTable(TextFrame textFrame)  //This method is used to fit a text frame to the text
        {
            // Bounds are [top, left, bottom, right], and only the bottom edge (index 2) is moved.
            dynamic originalBounds = textFrame.GeometricBounds;
            dynamic bounds = originalBounds.Clone();

            while (textFrame.Overflows) // grow continuously until the text no longer overflows
            {
                bounds[2] += originalBounds[2] - originalBounds[0]; // grow by the original height of the frame
                textFrame.GeometricBounds = bounds;
            }
            // step is how far the frame grew, and halving it narrows the bottom edge to within 1
            // unit of the fit. A growth of 20 is searched with steps of 10, 5, 2.5, 1.25 and
            // 0.625. If the frame never grew, step is 0 and no shrinking happens.
            double step = Math.Abs(bounds[2] - originalBounds[2]);
            while (step > 1.0) // if there is enough room for shrinking - start binary shrinking
            {
                step /= 2.0;
                if (textFrame.Overflows)
                    bounds[2] += step;
                else
                    bounds[2] -= step;
                textFrame.GeometricBounds = bounds;
            }
            if (textFrame.Overflows)
            {
                // The search can stop on a bottom edge just short of the fit, so the last step is
                // added back.
                bounds[2] += step; // to make sure there will be no overflow detected
                textFrame.GeometricBounds = bounds;
            }
        }

        public static Bitmap CombineBitmap(string[] files, bool horizontally = false, bool doublePage = false)
        {
            List<Bitmap> images = new List<Bitmap>();
            Bitmap finalImage = null;
            try
            {
                int width = 0;
                int height = 0;
                if (doublePage)
                {
                    // Two pages go in each row, so there are ceil(count/2) rows. For example, 5
                    // files give 3 rows, and the last row has a gray right half.
                    int rowCount = files.Count();
                    if (rowCount % 2 != 0)
                        rowCount += 1;
                    rowCount /= 2;
                    for (int index = 0; index < files.Length; index++)
                    {
                        var file = files[index];
                        Bitmap bitmap = new Bitmap(file);
                        if (index == 0)
                        {
                            // The canvas size comes from the first page only, so every page is
                            // expected to have that size.
                            width = bitmap.Width * 2;
                            height = bitmap.Height * rowCount;
                        }
                        images.Add(bitmap);
                    }
                }
                else
                {
                    foreach (string file in files)
                    {
                        Bitmap bitmap = new Bitmap(file);
                        if (horizontally)
                        {
                            width += bitmap.Width;
                            height = bitmap.Height > height ? bitmap.Height : height;
                        }
                        else
                        {
                            height += bitmap.Height;
                            width = bitmap.Width > width ? bitmap.Width : width;
                        }
                        images.Add(bitmap);
                    }
                }
                // An empty file list leaves width and height at 0, which the Bitmap constructor
                // rejects.
                finalImage = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(finalImage))
                {
                    // The gray fill shows wherever smaller pages leave gaps.
                    g.Clear(Color.Gray);
                    if (doublePage)
                    {
                        int i = 0;
                        int offsetX = 0;
                        int offsetY = 0;
                        foreach (Bitmap image in images)
                        {
                            // Even indexes start a spread at the left edge, and odd indexes finish
                            // it and move down a row.
                            if (i % 2 == 0)
                                offsetX = 0;
                            g.DrawImage(image, new Rectangle(offsetX, offsetY, image.Width, image.Height));
                            offsetX += image.Width;
                            if (i % 2 != 0)
                                offsetY += image.Height;
                            i++;
                        }
                    }
                    else
                    {
                        int offset = 0;
                        foreach (Bitmap image in images)
                        {
                            if (horizontally)
                            {
                                g.DrawImage(image, new Rectangle(offset, 0, image.Width, image.Height));
                                offset += image.Width;
                            }
                            else
                            {
                                g.DrawImage(image, new Rectangle(0, offset, image.Width, image.Height));
                                offset += image.Height;
                            }
                        }
                    }
                }
                return finalImage;
            }
            catch (Exception ex)
            {
                if (finalImage != null) //clean that image
                    finalImage.Dispose();
                throw ex;
            }
            finally
            {
                // The source images are disposed on every path, and on success the caller owns
                // finalImage.
                foreach (Bitmap image in images) //dispose every image
                {
                    image.Dispose();
                }
            }
        }
    }
}
