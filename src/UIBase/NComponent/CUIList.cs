/*
 * Drives a UIDraggablePanel2 that builds a scrolling list from the Item template, and keeps an
 * optional ScrollBar in step with it. CreateList must run before the other calls: it sets the
 * template, the drag hooks and the item count, then registers CallbackScrollBar. The remaining
 * members forward to the panel.
 */
using UnityEngine;

using NBase.NObject;

using UIBase.NObject;
using UIBase.NComponent.NList;

using ListItem = UIBase.NObject.ListItem;

namespace UIBase.NComponent
{
  public class CUIList : IComponent
  {
    public ListItem Item;

    public ScrollBar ScrollBar;

    public UIDraggablePanel2 DraggablePanel;

    //  Accessor
    public int Count
    {
      get
      {
        if (null == DraggablePanel) { return 0; }

        return DraggablePanel.ItemCount;
      }
    }

    //  Functions
    private void Awake()
    {
      UIDebuger.NullBreak(DraggablePanel, gameObject + " | scrollView" + ReferenceCollection.Debug.NULL_OBJECT);
      UIDebuger.NullBreak(Item, gameObject + " | Item" + ReferenceCollection.Debug.NULL_OBJECT);
    }

    private void OnEnable()
    {
      if (null != ScrollBar)
      {
        // The bar starts hidden on every enable; CallbackScrollBar shows it when the panel asks
        // for it.
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }
    }

    //  callback
    private void CallbackScrollBar(float ratio, bool enable)
    {
      if (null == ScrollBar) { return; }
      if (ScrollBar.ProgressBar.gameObject.activeSelf != enable)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(enable);
      }

      // Out-of-range ratios are clamped: 1.2 becomes 1 and -0.3 becomes 0.
      if (ratio < 0f)
        ratio = 0f;
      else if (ratio > 1f)
        ratio = 1f;

      ScrollBar.SetPosition(ratio , (UIDraggablePanel2.EArrangement.Vertical == DraggablePanel.Arrangement));
    }

    //  Actions
    public void SetCallback(UIDraggablePanel2.ChangeIndexDelegate callback)
    {
      DraggablePanel.SetCallback(callback);
	}

    public void CreateList(int count)
    {
      if (null != ScrollBar)
      {
        ScrollBar.ProgressBar.gameObject.SetActive(false);
      }
      DraggablePanel.TemplatePrefab = Item.gameObject;
      DraggablePanel.onDragFinished = DragNotification;
      DraggablePanel.onDragStarted = DragStarted;
      DraggablePanel.onMomentumMove = MomentumMove;
      DraggablePanel.onStoppedMoving = StoppedMoving;
      DraggablePanel.Initialize(count);
      DraggablePanel.SetScrollBarCallback(CallbackScrollBar);
    }

    public void Link(IHandler handler)
    {
      // Only the items the panel currently shows get the handler, and each one is assumed to carry
      // a ListItem.
      foreach(var item in this.DraggablePanel.ShownList)
      {
        var listitem = item.GetComponent<ListItem>();
        listitem.SlotButton.Handler = handler;
      }
    }

    public void RemoveAll()
    {
      // Skips the panel call when the panel holds no items.
      if (0 < DraggablePanel.ItemCount)
      {
        DraggablePanel.RemoveAll();
      }
    }

    public void RemoveItem()
    {
      DraggablePanel.RemoveOnce();
    }

    public ListItem GetItem(int index)
    {
      var result = DraggablePanel.GetItem(index);
      // Returns null when the panel has no object at that index.
      if (null == result) { return null; }

      return result.GetComponent<ListItem>();
    }
    //  callback
    private void DragNotification() { }
    private void DragStarted() { }
    private void MomentumMove() { }
    private void StoppedMoving() { }
  }
}
