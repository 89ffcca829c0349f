/*
 * Holds one rectangular item: an id, its four edges, the source page item and, for visual items,
 * the blocs linked to it. Center, size and surface are computed from the edges on each read.
 */
using System.Collections.Generic;

namespace ObleRel.Client.Structure
{
    public class Bloc
    {
        #region Properties
        public int Id { get; set; }
        public int Index { get; private set; }

        public double Top { get; set; }
        public double Left { get; set; }
        public double Bottom { get; set; }
        public double Right { get; set; }

        public object PageItem { get; set; }

        /// <summary>
        /// Only for visual items.
        /// </summary>
        public List<Bloc> LinkedItem { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public Bloc(int index = 0)
        {
            LinkedItem = new List<Bloc>();
            Index = index;
        }
        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="pageItem">PageItem</param>
        public Bloc(dynamic pageItem)
        {
            // Reads from a dynamic object, so missing members fail only at run time. Bounds are
            // taken in the order top, left, bottom, right. This constructor leaves LinkedItem
            // unset and Index at 0.
            Id = pageItem.Id; //Id is an attribut.
            Top = pageItem.GeometricBounds[0];
            Left = pageItem.GeometricBounds[1];
            Right = pageItem.GeometricBounds[3];
            Bottom = pageItem.GeometricBounds[2];

            PageItem = pageItem;
        }
        /// <summary>
        /// Destructor.
        /// </summary>
        ~Bloc()
        {
            if (LinkedItem != null)
            {
                LinkedItem.Clear();
                LinkedItem = null;
            }

            PageItem = null;
        }
        #endregion

        #region Properties
        public double CenterX { get { return Left + (Width / 2.0); } }
        public double CenterY { get { return Top + (Height / 2.0); } }
        public double Width { get { return Right - Left; } }
        /// <summary>
        /// Height is Bottom minus Top, so it is positive when Bottom holds the larger value; for
        /// example, a bloc running from 10 to 50 vertically has CenterY 30.
        /// </summary>
        public double Height { get { return Bottom - Top; } }
        public double Surface { get { return Width * Height; } }
        #endregion
    }
}
