/*
 * Holds a set of page items wrapped as InddItem and moves them vertically, either as a block or
 * one by one, snapping their tops to the document's baseline grid. The constructor reads the grid
 * start and spacing once, and every alignment uses those cached values. FirstItem and LastItem
 * sort the shared list in place, so any method that calls them reorders ListItems. Removal and
 * Clear release the underlying COM objects, after which those items' ItemPtr must not be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Client
{
    public class InddItems
    {
        public List<InddItem> ListItems { get; private set; }
        /// <summary>
        /// Grid origin and spacing are captured at construction, so later changes to the document's
        /// grid preferences are not seen.
        /// </summary>
        private double _baseLinePos, _baseLineDivision;
        // A list handed in stays the caller's, so only a list made here is emptied at the end.
        private readonly bool _ownsList;

        public InddItems(InDesign.Document document)
        {
            ListItems = new List<InddItem>();
            _ownsList = true;
            Init(document);
        }

        public InddItems(InDesign.Document document, List<InddItem> list)
        {
            ListItems = list ?? new List<InddItem>();
            _ownsList = list == null;
            Init(document);
        }

        private void Init(InDesign.Document document)
        {
            _baseLinePos = document.GridPreferences.BaselineStart;
            // When the grid counts from the top margin, the first value returned by
            // InddManager.GetMargin for page 1 is added to the grid start.
            if (document.GridPreferences.BaselineGridRelativeOption == InDesign.idBaselineGridRelativeOption.idTopOfMarginOfBaselineGridRelativeOption)
                _baseLinePos += InddManager.GetMargin(document, 1, false)[0];
            _baseLineDivision = document.GridPreferences.BaselineDivision;
        }

        /* Destructor */
        ~InddItems()
        {
            if (ListItems != null)
            {
                if (_ownsList)
                    ListItems.Clear();
                ListItems = null;
            }
        }

        public void AddItem(object item, System.Xml.XmlNode xmlNode)
        {
            ListItems.AddOrUpdate(new InddItem(item, xmlNode));
        }

        public void RemoveItem(InddItem inddItem)
        {
            // The COM object is released before the item is removed, so this InddItem must not be
            // used to reach the page item afterwards.
            Marshal.FinalReleaseComObject(inddItem.ItemPtr);
            ListItems.Remove(inddItem);
        }

        public void RemoveItems(List<InddItem> inddItems)
        {
            inddItems.ForEach(item =>
            {
                Marshal.FinalReleaseComObject(item.ItemPtr);
                ListItems.Remove(item);
            });
        }

        public void Update()
        {
            ListItems.ForEach(item =>
            {
                item.Update();
            });
        }

        public InddItem FirstItem()
        {
            // Sorts ListItems in place by Top, which changes the list's order; FirstOrDefault
            // returns null when the list is empty.
            ListItems.Sort((x, y) => x.Top.CompareTo(y.Top));
            return ListItems.FirstOrDefault();
        }

        public InddItem LastItem()
        {
            // After sorting by Bottom in ascending order, the last element is the item that
            // reaches lowest on the page.
            ListItems.Sort((x, y) => x.Bottom.CompareTo(y.Bottom));
            return ListItems.LastOrDefault();
        }

        public List<InddItem> AboveItems(InddItem inddItem)
        {
            // Keeps items lying wholly above the given one that overlap it horizontally, where
            // edges that only touch do not count. The result is ordered by Bottom, so AboveItem's
            // last element is the nearest.
            return ListItems.FindAll(i => i.Bottom <= inddItem.Top && i.Right > inddItem.Left && i.Left < inddItem.Right).OrderBy(i => i.Bottom).ToList();
        }

        public InddItem AboveItem(InddItem inddItem)
        {
            return AboveItems(inddItem).LastOrDefault();
        }

        public List<InddItem> BelowItems(InddItem inddItem)
        {
            // Ordered by Top, so BelowItem's first element is the nearest item below.
            return ListItems.FindAll(i => i.Top >= inddItem.Bottom && i.Right > inddItem.Left && i.Left < inddItem.Right).OrderBy(i => i.Top).ToList();
        }

        public InddItem BelowItem(InddItem inddItem)
        {
            return BelowItems(inddItem).FirstOrDefault();
        }

        public void MoveVerticallyTo(double newPosition)
        {
            if (ListItems.Count > 0)
            {
                // Every item moves by the same delta, computed from the topmost item, so the
                // spacing between items is kept. For example, a top of 30 and a target of 42 move
                // everything down by 12.
                double move = newPosition - FirstItem().Top;

                ListItems.ForEach(item =>
                {
                    item.ItemPtr.Move(By: new Double[] { 0, move });
                });
            }
        }

        public void MoveVerticallyTo(InddItem inddItem, double newPosition)
        {
            double move = newPosition - inddItem.Top;

            inddItem.ItemPtr.Move(By: new Double[] { 0, move });
        }

        public void MoveHorizontallyTo(InddItem inddItem, double newPosition)
        {
            double move = newPosition - inddItem.Left;

            inddItem.ItemPtr.Move(By: new Double[] { move, 0 });
        }

        public double AlignToGrid(bool down = true)
        {
            double extraSpace = 0;

            if (ListItems.Count > 0)
            {
                double newPosition = GetAlignmentToGrid(FirstItem(), down);

                // The shift actually applied is returned; it is 0 when the list is empty or the
                // first item already sits at its grid position.
                if (!newPosition.Equals(FirstItem().Top))
                {
                    extraSpace = newPosition - FirstItem().Top;
                    MoveVerticallyTo(newPosition);
                }
            }

            return extraSpace;
        }

        public void AlignToGrid(InddItem inddItem, bool down = true)
        {
            double newPosition = GetAlignmentToGrid(inddItem, down);

            if (!newPosition.Equals(inddItem.Top))
            {
                MoveVerticallyTo(inddItem, newPosition);
            }
        }

        private double GetAlignmentToGrid(InddItem inddItem, bool down = true)
        {
            // Items without a baseline offset, or inside a container (ContainerId not 0), keep
            // their current top.
            if (inddItem.BaseLineTop == null) return inddItem.Top;
            if (!inddItem.ContainerId.Equals(0)) return inddItem.Top;

            #region resolve alignment to grid

            // Worked example: grid start 36, spacing 12, top 50, BaseLineTop 10. The first branch
            // steps 36 to 48 to 60, then back to 48, so the offset below that line is 2. Down
            // shifts by 10-2=8 to a top of 58 (48+10); up shifts by -(12-(10-2))=-4 to a top of 46
            // (36+10).
            double baseLinePosition = _baseLinePos;
            // The spacing must be positive for the stepping loops below to end.
            double baseLineDivision = _baseLineDivision;

            double itemBaseLine = inddItem.BaseLineTop.Value;

            double extraSpace = 0;

            double inddItemTop = inddItem.Top;

            // Position the baseLinePosition on the superior side of the inddItemTop (assuming the positions are always on increasing order).
            if (baseLinePosition.ToDouble() <= inddItemTop.ToDouble())
            {
                while (baseLinePosition.ToDouble() < inddItemTop.ToDouble())
                {
                    baseLinePosition += baseLineDivision;
                }
                // The loop stops on the first grid line at or past the top, so one division is
                // taken back.
                baseLinePosition -= baseLineDivision;
            }
            else
            {
                // When the grid starts below the item, the line steps upward until it is at or
                // above the top.
                while (baseLinePosition.ToDouble() > inddItemTop.ToDouble())
                {
                    baseLinePosition -= baseLineDivision;
                }
            }

            // The variable is reused to hold the item top's offset below the chosen grid line.
            baseLinePosition = (inddItemTop - baseLinePosition).ToDouble();

            // Down moves the top forward to the next spot whose offset equals itemBaseLine, and up
            // moves it back to the previous one. The shift is therefore zero or positive going
            // down and zero or negative going up.
            if (down)
            {
                if (baseLinePosition.ToDouble() <= itemBaseLine.ToDouble())
                    extraSpace += (itemBaseLine - baseLinePosition);
                else
                    extraSpace += baseLineDivision - (baseLinePosition - itemBaseLine);
            }
            else
            {
                if (baseLinePosition.ToDouble() >= itemBaseLine.ToDouble())
                    extraSpace -= (baseLinePosition - itemBaseLine);
                else
                    extraSpace -= baseLineDivision - (itemBaseLine - baseLinePosition);
            }

            double newPosition = inddItem.Top + extraSpace;

            return newPosition;

            #endregion
        }

        private void AlignToParent(InddItem inddItem)
        {
        }

        private void AlignChilds(InddItem inddItem)
        {
        }

        public Boolean AlignBottomChilds(Object[] geometricBounds)
        {
            Boolean extraHeightWasAdded = false;

            // Positions are refreshed first, because the moves below read item.Bottom and
            // item.Top.
            Update();

            foreach (InddItem item in ListItems.FindAll(c => c.VerticalAlignment.Equals(XML.VerticalAlignment.Bottom)))
            {
                // Index 2 of InDesign geometric bounds is the bottom edge, so height is the gap
                // from the item's bottom down to that edge.
                double height = (double)geometricBounds[2] - item.Bottom;

                MoveVerticallyTo(item, item.Top + height);
                item.Update();

                // Snapping upward keeps the item's bottom from going past the bounds after the
                // grid shift.
                AlignToGrid(item, false);
                item.Update();

                extraHeightWasAdded = true;
            }

            // The result is true whenever at least one bottom-aligned item exists, even if its
            // shift was zero.
            return extraHeightWasAdded;
        }

        public void Clear()
        {
            // Every COM object is released before the list is emptied, including those in a list
            // passed in by a caller.
            ListItems.ForEach(i => Marshal.FinalReleaseComObject(i.ItemPtr));
            ListItems.Clear();
        }

        /// <summary>
        /// Gets the ListItems object instance total length.
        /// </summary>
        public Int32 Count { get { return ListItems.Count; } }
    }
}
