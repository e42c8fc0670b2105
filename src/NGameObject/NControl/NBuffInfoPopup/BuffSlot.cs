/*
 * Buff icon slot. Clear returns it to an empty look, with blank sprites on both icons, empty texts
 * and a hidden selection mark. SlotContainer.Initialize assigns Index.
 */
using System;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBuffInfoPopup
{
  public class BuffSlot : MonoBehaviour
  {
    public CUIButton                Button;
    public CUISprite                Icon;
    public CUIItemIcon              ItemIcon;
    public CUIText                  RemainTime;
    public GameObject               SelectMark;
    public CUIText                  Counter;

    public int Index { get; set; }

    public void Clear()
    {
      Button.SetState(false, true);
      SelectMark.SetActive(false);
      Icon.SetSprite("blank64");
      ItemIcon.SetSprite("blank64");
      RemainTime.SetText(string.Empty);
      Counter.SetText(string.Empty);
    }
  }
}
