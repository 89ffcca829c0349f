/*
 * Two independent helpers with no shared state. The first grows an InDesign text frame's bottom
 * edge until its content stops overflowing, then binary-searches that edge back toward the
 * tightest fit. The second loads image files and draws them onto one gray canvas, either in a
 * single row, in a single column, or in two-image rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObleRel.Client;
using System.Drawing;
using NLog;
using InDesign;

namespace ObleRel.Client
{
	public static partial class InddManager
	{
		private static void FitTextFrameVerticallyForTable(TextFrame textFrame)
		{
			// Get the position of the text frame.
			dynamic bounds = textFrame.GeometricBounds;
			// Only position is changed, so bounds keeps the original top (index 0) and bottom
			// (index 2), and their difference is the original height.
			dynamic position = bounds.Clone();

			// Grow the frame by its original height each time it overflows
			while (textFrame.Overflows)
			{
				// Each pass adds the original height; a 100-unit frame whose text needs 250 ends
				// at 300.
				position[2] += bounds[2] - bounds[0];
				textFrame.GeometricBounds = position;
			}

			// Now we need to narrow it down
			double step = Math.Abs(position[2] - bounds[2]);
			// The first step is the total growth, and it halves each pass: the edge moves up while
			// the text fits and down while it overflows. If the frame never overflowed, the step
			// is 0 and this search is skipped.
			while (step > 1)
			{
				step /= 2;
				if (textFrame.Overflows)
				{
					position[2] = position[2] + step;
				}
				else
				{
					position[2] = position[2] - step;
				}
				textFrame.GeometricBounds = position;
			}


			// Finish off by growing once more if it still overflows.
			if (textFrame.Overflows)
			{
				// The step is now at most 1, so this last growth is one unit or less.
				position[2] = position[2] + step;
				textFrame.GeometricBounds = position;
			}
		}

		/// <summary>
		/// The caller owns and must dispose the returned bitmap, while each input bitmap is
		/// disposed here.
		/// </summary>
		public static System.Drawing.Bitmap CombineBitmap(string[] files, bool horizontally = false, bool doublePage = false)
		{
			var images = new List<System.Drawing.Bitmap>();
			System.Drawing.Bitmap finalImage = null;
			try
			{
				var width = 0;
				var height = 0;

				if (doublePage)
				{
					// Rows are rounded up, so 5 files give 3 rows, and the canvas size comes only
					// from the first image.
					var numOfRows = files.Count();
					if (numOfRows % 2 != 0) numOfRows++;
					numOfRows = numOfRows / 2;
					for (int i = 0; i < files.Length; i++)
					{
						var file = files[i];
						var image = new System.Drawing.Bitmap(file);
						if (i == 0)
						{
							width = image.Width * 2;
							height = image.Height * numOfRows;
						}
						images.Add(image);
					}
				}
				else
				{
					foreach (var file in files)
					{
						var image = new System.Drawing.Bitmap(file);
						if (horizontally)
						{
							width += image.Width;
							height = image.Height > height ? image.Height : height;
						}
						else
						{
							height += image.Height;
							width = image.Width > width ? image.Width : width;
						}
						images.Add(image);
					}
				}

				finalImage = new System.Drawing.Bitmap(width, height);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(finalImage))
				{
					g.Clear(System.Drawing.Color.Gray);

					if (doublePage)
					{
						var i = 0;
						var offsetX = 0;
						var offsetY = 0;
						foreach (var image in images)
						{
							// Even indexes start a row at the left, and odd ones move down after
							// drawing, pairing the images.
							if (i % 2 == 0) offsetX = 0;
							g.DrawImage(image, new System.Drawing.Rectangle(offsetX, offsetY, image.Width, image.Height));
							offsetX += image.Width;
							if (i % 2 != 0) offsetY += image.Height;
							i++;
						}
					}
					else
					{
						int offset = 0;
						foreach (var image in images)
						{
							if (horizontally)
							{
								g.DrawImage(image, new System.Drawing.Rectangle(offset, 0, image.Width, image.Height));
								offset += image.Width;
							}
							else
							{
								g.DrawImage(image, new System.Drawing.Rectangle(0, offset, image.Width, image.Height));
								offset += image.Height;
							}
						}
					}
				}

				return finalImage;
			}
			catch (Exception ex)
			{
				if (finalImage != null) finalImage.Dispose();
				throw ex;
			}
			finally
			{
				// This runs on success too, since the images are already drawn onto finalImage.
				foreach (var image in images) image.Dispose();
			}
		}
	}
}
