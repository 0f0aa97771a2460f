// Stand-in for EnhancedScroller: a horizontal list showing a window of cells around its scroll position, dragged and snapped to a cell.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        // Cells shown at once; the cell at the scroll position is in the middle of activeCellViews.
        public int visibleCellCount = 7;
        // With Loop the list wraps round, so the window is always full.
        public bool Loop;
        // The scroll position in cells (data index of the middle cell).
        public float ScrollPosition;

        public IEnhancedScrollerDelegate Delegate;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        // Raised when a drag ends, with the data index the list snapped to.
        public event Action<int> DragEndEvent;

        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        int NumberOfCells { get { return Delegate == null ? 0 : Delegate.GetNumberOfCells(this); } }

        public int SnappedIndex
        {
            get
            {
                int n = NumberOfCells, i = Mathf.RoundToInt(ScrollPosition);
                return n == 0 ? 0 : Loop ? ((i % n) + n) % n : Mathf.Clamp(i, 0, n - 1);
            }
        }

        // A recycled cell view made from the same prefab, or a new one.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var cell = recycled.Find(c => c.cellIdentifier == cellPrefab.cellIdentifier && c.GetType() == cellPrefab.GetType());
            if (cell != null)
            {
                recycled.Remove(cell);
                return cell;
            }
            return Instantiate(cellPrefab.gameObject, transform).GetComponent<EnhancedScrollerCellView>();
        }

        public void ReloadData()
        {
            if (!Loop) ScrollPosition = Mathf.Clamp(ScrollPosition, 0, Mathf.Max(0, NumberOfCells - 1));
            Fill();
        }

        public void JumpToDataIndex(int dataIndex)
        {
            ScrollPosition = dataIndex;
            ReloadData();
        }

        public void RefreshActive()
        {
            foreach (var cell in activeCellViews) cell.RefreshCellView();
        }

        public void Snap()
        {
            JumpToDataIndex(SnappedIndex);
        }

        // Dragging left moves the list on to later cells.
        public void OnDrag(PointerEventData eventData)
        {
            float size = NumberOfCells == 0 ? 1 : Delegate.GetCellViewSize(this, SnappedIndex);
            ScrollPosition -= eventData.delta.x / (size > 0 ? size : 1);
            ReloadData();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Snap();
            if (DragEndEvent != null) DragEndEvent(SnappedIndex);
        }

        // Recycles the shown cells and asks the delegate for the cells of the current window.
        void Fill()
        {
            foreach (var cell in activeCellViews)
            {
                cell.gameObject.SetActive(false);
                recycled.Add(cell);
            }
            activeCellViews.Clear();
            int n = NumberOfCells, first = Mathf.RoundToInt(ScrollPosition) - visibleCellCount / 2;
            for (int i = first; i < first + visibleCellCount && n > 0; i++)
            {
                int dataIndex = Loop ? ((i % n) + n) % n : i;
                if (dataIndex < 0 || dataIndex >= n) continue;
                var cell = Delegate.GetCellView(this, dataIndex, i - first);
                cell.transform.SetParent(transform, false);
                cell.transform.SetAsLastSibling();
                cell.gameObject.SetActive(true);
                activeCellViews.Add(cell);
            }
        }
    }
}
