/*
 * Buff detail panel, with a one-label row type for its description list. Clear empties the slot,
 * name and level and removes every description row. It then turns off spring motion before
 * resetting the list position.
 */
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NBuffInfoPopup
{
  namespace NInformation
  {
    public class ListItem : UIListItem
    {
      public CUIText Label;
    }
  }

  public class Information : MonoBehaviour
  {
    public BuffSlot                 Slot;
    public CUIText                  TextName;
    public CUIText                  TextLevel;
    public CUIListNew               ListDescription;

    public void Clear()
    {
      Slot.Clear();
      TextName.SetText(string.Empty);
      TextLevel.SetText(string.Empty);
      ListDescription.RemoveAll();
      ListDescription.ScrollView.DisableSpring();
      ListDescription.ResetPosition();
    }
  }
}
