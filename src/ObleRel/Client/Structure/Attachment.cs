/*
 * Pairs each attached bloc with one image bloc by comparing their centers. Candidate links are
 * marked in a 0/1 matrix with one row per image and one column per attached item, and the
 * tolerance widens step by step until the matrix passes its checks. Disambiguate then cuts the
 * matrix down to single pairs. The matrices and sums are fields shared by the private methods, so
 * CalculateDistances must run before Binarize, Binarize before CheckBinarization, and a passing
 * CheckBinarization before Disambiguate. MakeAttachment finally appends the chosen pairs to each
 * image's LinkedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace ObleRel.Client.Structure
{
    public class Attachment
    {
        #region Fields
        private Logger _log;

        /// <summary>
        /// Holds the absolute center offsets along X and Y and their squared distance for each
        /// pair, indexed [image, attached] and filled once by CalculateDistances.
        /// </summary>
        private double[,] _distanceX;
        private double[,] _distanceY;
        private double[,] _distance;

        /// <summary>
        /// Candidate link matrix with the same indexing, where 1 marks a link. Binarize rebuilds
        /// it, and Disambiguate edits it in place into the final pairs.
        /// </summary>
        private int[,] _binarized;
        /// <summary>
        /// Row sums (links per image) and column sums (links per attached item) are recomputed by
        /// CheckBinarization. Disambiguate starts from these values and keeps updating them.
        /// </summary>
        private int[] _imageSum;
        private int[] _attachedSum;
        #endregion

        #region Properties
        public List<Bloc> ImageList { get; set; }
        public List<Bloc> AttachedList { get; set; }
        #endregion


        #region Constructors
        public Attachment(Logger logger)
        {
            _log = logger;
            ImageList = new List<Bloc>();
            AttachedList = new List<Bloc>();
        }
        ~Attachment()
        {
            if (ImageList != null)
            {
                ImageList.Clear();
                ImageList = null;
            }
            if (AttachedList != null)
            {
                AttachedList.Clear();
                AttachedList = null;
            }
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Tag each attached video/image with its link.
        /// </summary>
        /// <param name="step">Enlarging step.</param>
        /// <param name="maxThreshold">Max enlarging threshold.</param>
        public bool MakeAttachment(double step, double maxThreshold)
        {
            // Every attached item must end up with its own image, so more attached items than
            // images can never all be paired. The ids of both lists go into the warning.
            if (AttachedList.Count > ImageList.Count)
            {
                string attList = "";
                string imgList = "";

                foreach (Bloc img in AttachedList)
                    attList += img.Id + ", ";
                foreach (Bloc img in ImageList)
                    imgList += img.Id + ", ";

                _log.Warn("There are more attached items ({0} [{2}]) than images ({1} [{3}])", AttachedList.Count, ImageList.Count, attList, imgList);
                return false;
            }

            // This tolerance is added to each image's half width and half height. Starting at 0
            // means the first try only accepts attached centers that lie inside or on the edge of
            // the image's bounds.
            double threshold = 0;

            CalculateDistances();
            Binarize(threshold);

            // Example: with step 5 and maxThreshold 20, the thresholds 0, 5, 10, 15 and 20 are
            // tried. Reaching 25 exceeds the maximum, and the method returns false without adding
            // any links.
            while (!CheckBinarization())
            {
                threshold += step;

                if (threshold > maxThreshold)
                {
                    _log.Warn("Max threshold '{0}' is reaches", maxThreshold);
                    return false;
                }

                Binarize(threshold);
            }

            if (!Disambiguate())
                return false;

            // After Disambiguate succeeds, each attached column holds a single 1, so every
            // attached item is added to one image's LinkedItem. An image may receive none.
            for (int imageId = 0; imageId < ImageList.Count; imageId++)
                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                    if (_binarized[imageId, attachedId].Equals(1))
                        ImageList[imageId].LinkedItem.Add(AttachedList[attachedId]);

            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Calculate distance between each image and attached item.
        /// </summary>
        private void CalculateDistances()
        {
            _distanceX = new double[ImageList.Count, AttachedList.Count];
            _distanceY = new double[ImageList.Count, AttachedList.Count];
            _distance = new double[ImageList.Count, AttachedList.Count];

            for (int imageId = 0; imageId < ImageList.Count; imageId++)
            {
                Bloc image = ImageList[imageId];

                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                {
                    Bloc attached = AttachedList[attachedId];

                    Tuple<double, double, double> result = Distance(image.CenterX, image.CenterY, attached.CenterX, attached.CenterY);

                    _distanceX[imageId, attachedId] = result.Item1;
                    _distanceY[imageId, attachedId] = result.Item2;
                    _distance[imageId, attachedId] = result.Item3;
                }
            }
        }
        /// <summary>
        /// Calculate squared euclidian distance between two points.
        /// </summary>
        /// <param name="x1">Image.X</param>
        /// <param name="y1">Image.Y</param>
        /// <param name="x2">Attached.X</param>
        /// <param name="y2">Attached.Y</param>
        private Tuple<double, double, double> Distance(double x1, double y1, double x2, double y2)
        {
            double deltaX = Math.Abs(x1 - x2);
            double deltaY = Math.Abs(y1 - y2);
            // The square root is skipped because distances are only compared with each other, and
            // squaring keeps their order; for example, offsets 3 and 4 give 25.
            double eucliDistance = Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2);

            return new Tuple<double, double, double>(deltaX, deltaY, eucliDistance);
        }

        private void Binarize(double threshold)
        {
            _binarized = new int[ImageList.Count, AttachedList.Count];

            for (int imageId = 0; imageId < ImageList.Count; imageId++)
            {
                // Example: an image 40 wide and 20 high, with threshold 5, accepts attached
                // centers up to 25 away in X and up to 15 away in Y. Both limits must hold.
                double imageThresholdX = (ImageList[imageId].Width / 2.0) + threshold;
                double imageThresholdY = (ImageList[imageId].Height / 2.0) + threshold;

                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                    _binarized[imageId, attachedId] = Binarize(_distanceX[imageId, attachedId], _distanceY[imageId, attachedId], imageThresholdX, imageThresholdY);
            }
        }
        private int Binarize(double distanceX, double distanceY, double thresholdX, double thresholdY)
        {
            if (distanceX <= thresholdX && distanceY <= thresholdY)
                return 1;
            else
                return 0;
        }

        private bool CheckBinarization()
        {
            #region Count links (vertical)
            _attachedSum = new int[AttachedList.Count];

            for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
            {
                int linkCount = 0;

                for (int imageId = 0; imageId < ImageList.Count; imageId++)
                    linkCount += _binarized[imageId, attachedId];

                _attachedSum[attachedId] = linkCount;
            }
            #endregion
            #region Count links (horizontal)
            _imageSum = new int[ImageList.Count];

            for (int imageId = 0; imageId < ImageList.Count; imageId++)
            {
                int linkCount = 0;

                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                    linkCount += _binarized[imageId, attachedId];

                _imageSum[imageId] = linkCount;
            }
            #endregion

            if (_attachedSum.Any(a => a.Equals(0))) //No link
                return false;

            // Example: with 3 images and 2 attached items, at most one image may have no
            // candidate. Two unlinked images fail, because the single remaining image cannot take
            // both attached items.
            if (_imageSum.Count(i => i.Equals(0)) > ImageList.Count - AttachedList.Count) //Less image than attached items
                return false;

            return true;
        }

        /// <summary>
        /// Works in two passes on a copy of the matrix, and the sum arrays are kept in step with
        /// the copy rather than with _binarized. The first pass fixes forced pairs, starting from
        /// images that have a single candidate; the second pairs the remaining candidates greedily
        /// by shortest squared distance. Fixed pairs stay as 1 in _binarized, and every other link
        /// there ends up either chosen or cleared.
        /// </summary>
        private bool Disambiguate()
        {
            int[,] binarize = (int[,])_binarized.Clone();
            bool continueToDisambiguate = false;

            // The pass repeats while it fixed a pair, because each fix lowers sums and can leave
            // other images with a single candidate.
            do
            {
                continueToDisambiguate = false;

                for (int imageId = 0; imageId < ImageList.Count; imageId++)
                    if (_imageSum[imageId] == 1) //This image has only one link to an attached item
                        for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                            if (binarize[imageId, attachedId] == 1) //Link found
                            {
                                // The link is the only one on both sides, so the pair is fixed by
                                // clearing it only from the copy, and _binarized keeps its 1.
                                if (_attachedSum[attachedId] == 1) //This attached item has only one link to an image
                                {
                                    binarize[imageId, attachedId] = 0;
                                    _imageSum[imageId]--;
                                    _attachedSum[attachedId]--;
                                    continueToDisambiguate = true;

                                    break;
                                }
                                else
                                {
                                    // The attached item has several candidate images. It goes to
                                    // this image unless another image also depends on it as its
                                    // only candidate, in which case the choice is left open.
                                    bool found = true;

                                    for (int otherImageId = 0; otherImageId < ImageList.Count; otherImageId++)
                                        if (!otherImageId.Equals(imageId) && binarize[otherImageId, attachedId] == 1 && _imageSum[otherImageId] == 1)
                                        {
                                            found = false;
                                            break;
                                        }

                                    if (found)
                                    {
                                        for (int otherImageId = 0; otherImageId < ImageList.Count; otherImageId++)
                                        {
                                            if (binarize[otherImageId, attachedId] == 1) //Remove this link
                                            {
                                                binarize[otherImageId, attachedId] = 0;
                                                _binarized[otherImageId, attachedId] = 0;
                                                _imageSum[otherImageId]--;
                                                _attachedSum[attachedId]--;
                                            }

                                            // The removal loop above also cleared this image's own
                                            // link, so the link is restored in _binarized only.
                                            // The copy's row and column stay empty, so the greedy
                                            // pass never picks this pair or clears it.
                                            if (otherImageId.Equals(imageId)) //Keep only this link
                                                _binarized[otherImageId, attachedId] = 1;
                                        }

                                        continueToDisambiguate = true;
                                        break;
                                    }
                                }
                            }
            } while (continueToDisambiguate);

            double?[,] values = null;
            values = new double?[ImageList.Count, AttachedList.Count];

            for (int imageId = 0; imageId < ImageList.Count; imageId++)
                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                    if (binarize[imageId, attachedId].Equals(0))
                        values[imageId, attachedId] = null;
                    else
                        values[imageId, attachedId] = _distance[imageId, attachedId];

            // Greedy pairing example: with squared distances image0–attached0 = 4,
            // image0–attached1 = 9 and image1–attached1 = 16, the pair (0,0) is taken first, which
            // removes image0 and attached0. Then (1,1) remains and is taken.
            while (true)
            {
                //Find minimum value
                double minValue = double.MaxValue;
                int minImageId = -1;
                int minAttachedId = -1;

                for (int imageId = 0; imageId < ImageList.Count; imageId++)
                    for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                        if (values[imageId, attachedId].HasValue)
                        {
                            double value = values[imageId, attachedId].Value;

                            if (value < minValue)
                            {
                                minValue = value;
                                minImageId = imageId;
                                minAttachedId = attachedId;
                            }
                        }

                if (minImageId.Equals(-1)) //End of algorithm: not links found.
                    break;

                // Clearing the chosen image's row and the attached item's column in both arrays
                // drops all competing links before the pair itself is set back to 1.
                for (int imageId = 0; imageId < ImageList.Count; imageId++)
                {
                    _binarized[imageId, minAttachedId] = 0;
                    values[imageId, minAttachedId] = null;
                }
                for (int attachedId = 0; attachedId < AttachedList.Count; attachedId++)
                {
                    _binarized[minImageId, attachedId] = 0;
                    values[minImageId, attachedId] = null;
                }

                _binarized[minImageId, minAttachedId] = 1;
            }

            // Recomputes the sums on the final matrix and returns false if some attached item was
            // left without an image.
            return CheckBinarization();
        }
        #endregion
    }
}
