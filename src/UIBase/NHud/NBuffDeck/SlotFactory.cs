/*
 * Makes and tracks buff slots. Create clones Original, places it under this object and adds it to
 * the list, which ListSlot returns directly rather than as a copy. Destroy and DestroyAll remove
 * entries and destroy their objects.
 */
using System;
using System.Collections.Generic;
using UIBase.NHud.NBuffDeck.NCommon;

namespace UIBase.NHud.NBuffDeck
{
  public class SlotFactory : UnityEngine.MonoBehaviour
  {
    private List<BuffSlot> listSlot = new List<BuffSlot>();

    public BuffSlot Original;

    public List<BuffSlot> ListSlot
    {
      get { return this.listSlot; }
    }

    /// <summary>Slotを一つ生成</summary>
    public BuffSlot Create()
    {
      BuffSlot slot = (BuffSlot)UnityEngine.GameObject.Instantiate(this.Original);
      slot.transform.parent = base.transform;
      // Re-parenting keeps the world scale, so the local scale is reset to one.
      slot.transform.localScale = UnityEngine.Vector3.one;
      this.listSlot.Add(slot);
      return slot;
    }

    /// <summary>Slotを指定indexで一つ削除</summary>
    public void Destroy(int index)
    {
      // Indices at or past the end are ignored.
      if (listSlot.Count <= index) {
        return;
      }
      BuffSlot slot = this.listSlot[index];
      this.listSlot.Remove(slot);
      UnityEngine.GameObject.Destroy(slot.gameObject);
    }

    /// <summary>生成済みのSlotを全削除</summary>
    public void DestroyAll()
    {
      // Count is read once because each Destroy(0) shrinks the list: three slots give three
      // Destroy(0) calls.
      for (int i = 0, iMax = this.listSlot.Count; i < iMax; ++i)
        this.Destroy(0);
    }
  }

}
