// Stand-in for EnhancedScroller's cell view base: one visible cell, recycled by the scroller.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;

        // Called by EnhancedScroller.RefreshActive; a cell view overrides it to redraw its data.
        public virtual void RefreshCellView()
        {
        }
    }
}
