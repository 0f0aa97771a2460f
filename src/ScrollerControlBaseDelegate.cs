using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// Feeds a scroller its cells: one cell view per data entry, made from cellViewPrefab and filled
/// by the subclass.
/// </summary>
public abstract class ScrollerControlBaseDelegate : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public float cellSize = 100;

    protected virtual void Awake()
    {
        scroller.Delegate = this;
    }

    public abstract int GetNumberOfCells(EnhancedScroller scroller);

    protected abstract void SetCellData(EnhancedScrollerCellView cellView, int dataIndex);

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellSize;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        EnhancedScrollerCellView cellView = scroller.GetCellView(cellViewPrefab);
        SetCellData(cellView, dataIndex);
        return cellView;
    }

    /// <summary>
    /// Redraws the shown cells from their data, e.g. after an item was unlocked.
    /// </summary>
    public void FreshView()
    {
        scroller.RefreshActive();
    }
}
