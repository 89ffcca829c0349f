/*
 * Accumulates the bounding box and page span of one placed object, such as an image or table,
 * whose pieces may sit on several pages, shifting each piece's horizontal coordinates onto one
 * strip measured from the start of the magazine. Construct it, call AddInformations for every
 * piece, then read the bounds, Width and Height; UpdateBottom can override the lower edge
 * afterwards.
 */
using System;

namespace ObleRel.Client.Structure
{
    public class Container
    {
        #region Var

        #endregion

        #region Fields

        private readonly double _pageWidth;

        #endregion

        #region Properties

        public double MinLeft { get; private set; }
        public double MinTop { get; private set; }
        public double MaxRight { get; private set; }
        public double MaxBottom { get; private set; }
        public int MinPage { get; private set; }
        public int MaxPage { get; private set; }
        #endregion
        #region Properties

        public int ObjectId { get; private set; }
        public bool IsImage { get; private set; }
        public bool IsTable { get; private set; }
        public int ArticleIndex { get; set; }
        public string ClassName { get; set; }

        #endregion
        #region Properties

        public int MelodyPhotoId { get; set; }
        public string MelodyPhotoReference { get; set; }
        public int MelodyTableId { get; set; }

        #endregion

        #region Constructor

        public Container(double pageWidth, int objectId, bool isImage = false, bool isTable = false)
        {
            // Minimums start at their type's maximum and maximums at 0, so the first
            // AddInformations call replaces all of them; until then Width and Height are large
            // negative numbers.
            MinLeft = double.MaxValue;
            MinTop = double.MaxValue;
            MaxRight = 0;
            MaxBottom = 0;
            MinPage = int.MaxValue;
            MaxPage = 0;
            _pageWidth = pageWidth;
            ObjectId = objectId;
            IsImage = isImage;
            IsTable = isTable;
        }

        #endregion

        #region Methods

        public void AddInformations(int spreadIndex, int pageIndex, int nbPagesBefore, int page, double left, double top,
                                    double right, double bottom, int lastPage = 0)
        {
            if (page > MaxPage)
                MaxPage = page;
            // MinPage starts at int.MaxValue, so the first page always lands here; a recorded page
            // 0 is also treated as unset and replaced by the next page.
            if (page < MinPage || MinPage == 0)
                MinPage = page;
            // A lastPage of 0 means none was given; otherwise it widens the page range the same
            // way page does.
            if (lastPage != 0)
            {
                if (lastPage > MaxPage)
                    MaxPage = lastPage;
                if (lastPage < MinPage || MinPage == 0)
                    MinPage = lastPage;
            }

            // Obtenir coordonnées par rapport au début du magazine
            double shift = (nbPagesBefore - (pageIndex - 1)) * _pageWidth;
            // Each spread after the first adds a quarter page width. With pageWidth 600,
            // nbPagesBefore 4, pageIndex 2 and spreadIndex 3: (4 - 1) * 600 + 2 * 150 = 2100, so
            // left 50 becomes 2150. Top and bottom are not shifted.
            shift += ((spreadIndex - 1) * (_pageWidth/4));
            double shiftedLeft = left + shift;
            double shiftedRight = right + shift;

            if (shiftedLeft < MinLeft)
                MinLeft = shiftedLeft;
            if (top < MinTop)
                MinTop = top;
            if (shiftedRight > MaxRight)
                MaxRight = shiftedRight;
            if (bottom > MaxBottom)
                MaxBottom = bottom;
        }

        #endregion
        #region Properties

        public double Width
        {
            get
            {
                return MaxRight - MinLeft;
            }
        }
        public double Height
        {
            get
            {
                return MaxBottom - MinTop;
            }
        }
        #endregion

        #region Methods

        public void UpdateBottom(double position)
        {
            // Replaces the lower edge outright, even with a value smaller than the one
            // AddInformations recorded, and Height follows it.
            MaxBottom = position;
        }

        #endregion
    }
}
