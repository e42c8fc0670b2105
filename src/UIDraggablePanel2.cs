using System;
using System.Collections.Generic;
using UIBase.NObject.NList;

/// <summary>
/// The recycling list of UIDraggablePanel3 as CUIList drives it: the list is created first and
/// the index callback is handed over afterwards, and the scroll bar is told the share scrolled.
/// </summary>
public class UIDraggablePanel2 : UIDraggablePanel3
{
    private ChangeIndexDelegate indexCallback;

    private Action<float, bool> scrollBarCallback;

    public int ItemCount
    {
        get { return _itemCount; }
    }

    /// <summary>
    /// The cells on screen, from the lowest index to the highest.
    /// </summary>
    public IEnumerable<UIListItem> ShownList
    {
        get
        {
            for (var node = _shownList.GetHead(); null != node; node = _shownList.GetNext(node))
            {
                yield return node.Entity;
            }
        }
    }

    public void SetCallback(ChangeIndexDelegate callback)
    {
        indexCallback = callback;
    }

    /// <summary>
    /// Builds the cells for count items; until SetCallback is called they keep what the template
    /// had.
    /// </summary>
    public void Initialize(int count)
    {
        Initialize(count, ChangeIndex);
    }

    private void ChangeIndex(UIListItem item, int index)
    {
        if (null != indexCallback)
        {
            indexCallback(item, index);
        }
    }

    public new void SetScrollBarCallback(Action<float, bool> callback)
    {
        scrollBarCallback = callback;
    }

    /// <summary>
    /// The bar stands at the first shown index as a share of the item count, as UpdateScrollbars2
    /// places it, and is shown only while the content is larger than the view.
    /// </summary>
    public override void UpdateScrollbars(bool recalculateBounds)
    {
        base.UpdateScrollbars(recalculateBounds);

        UIListItem first = GetItem();
        if (null == scrollBarCallback || null == first || 0 >= _itemCount)
        {
            return;
        }
        scrollBarCallback((float)first.Index / (float)_itemCount, shouldMove);
    }
}
