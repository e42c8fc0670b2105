/*
 * Holds a list of buff slots with paging controls. Initialize numbers the slots 0, 1, 2 in list
 * order. SetHandler gives every slot button the same handler, with the slot as return key.
 * SetFocus marks one slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;

namespace NGameObject.NControl.NBuffInfoPopup
{
  public class SlotContainer : MonoBehaviour
  {
    public List<BuffSlot>     SlotList;
    public CUIButton					BtnLeft;
    public CUIButton          BtnRight;
    public CUIText            TextPage;

    public int CurrentPage { get; set; }

    public void Initialize()
    {
      int index = 0;
      foreach (var slot in SlotList)
      {
        slot.Index = index;
        ++index;
      }
    }

    public void SetHandler(IHandler handler)
    {
      foreach (var slot in SlotList)
      {
        slot.Button.Handler = handler;
        slot.Button.SetReturnKey(slot);
      }
    }

    /// <summary>
    /// An index below 0, or at or past the slot count, returns with marks unchanged. With 8 slots,
    /// 8 is ignored and 3 lights only the fourth slot.
    /// </summary>
    public void SetFocus(int index)
    {
      if (0 > index)
      {
        return;
      }
      if (SlotList.Count <= index)
      {
        return;
      }


      int listIndex = 0;
      foreach (var slot in SlotList)
      {
		  if (index != listIndex)
        {
			slot.SelectMark.SetActive(false);
          ++listIndex;
        }
        else
        {
			slot.SelectMark.SetActive(true);
           
          ++listIndex;
        }
      }
    }
  }
}
