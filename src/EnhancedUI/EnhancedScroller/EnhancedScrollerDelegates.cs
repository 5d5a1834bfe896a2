/*
 * Declares callback signatures for scroller events: a cell view's visibility changing, a scroll
 * with its vector and position, scrolling or tweening starting or stopping, and snapping to a
 * cell.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);

    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);

    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);

    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);

    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
