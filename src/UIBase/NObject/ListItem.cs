using UnityEngine;

using UIBase.NComponent;
using UIBase.NObject.NList;

namespace UIBase.NObject
{
  /// <summary>
  /// Entry of a CUIList, on the same object as the UIListItem that the draggable panel recycles.
  /// </summary>
  public class ListItem : IObject
  {
    public CUIButton SlotButton;

    public UIListItem Item
    {
      get { return GetComponent<UIListItem>(); }
    }

    /// <summary>
    /// The slot button returns this entry as its key, so a handler finds the pressed entry
    /// through Static.Instance.Temp.Key.
    /// </summary>
    protected virtual void Awake()
    {
      if (null != SlotButton) SlotButton.SetReturnKey(this);
    }

    /// <summary>
    /// The base entry shows nothing of its own; each entry clears what it shows.
    /// </summary>
    public virtual void Clear()
    {
    }
  }
}
