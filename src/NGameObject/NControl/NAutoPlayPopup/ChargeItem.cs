/*
 * A list row for a usable charge item. SetItem shows the item's icon and count and gives the use
 * button a handler built with the time length. When the count is below one, the button gets
 * SetState(false, true) and the disabled overlay is shown.
 */
using NGameProcess.NField.NHandler.NControl.NAutoPlayPopup;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NAutoPlayPopup
{
  public class ChargeItem : UIListItem
  {
    public CUISprite ItemIcon;
    public CUIButton ItemUseButton;
    public CUIText ItemCount;
    public GameObject DisableItem;


    public void SetItem(string iconName, int count, int timeLength)
    {
      this.ItemIcon.SetSprite(iconName);
      this.ItemUseButton.Handler = new ItemUse(timeLength);
      this.ItemCount.SetText(count);

      if(1 > count)
      {
        this.ItemUseButton.SetState(false, true);
        this.DisableItem.SetActive(true);
      }
      else
      {
        this.ItemUseButton.SetState(true, true);
        this.DisableItem.SetActive(false);
      }
    }
  }
}
