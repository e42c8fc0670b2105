/*
 * Gives indexed access to an array of slots and can put every slot's button into the state that
 * SetState(false, true) gives.
 */
using NGameObject.NControl.NBagSubEquipPopup.NSlotContainer;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl.NBagSubEquipPopup
{
  public class SlotContainer : MonoBehaviour
  {
    public Slot[] ArraySlot;

    /// <summary>
    /// An index at or past the array length returns null instead of reading the array.
    /// </summary>
    public Slot GetSlot(int index)
    {
      if(index >= this.ArraySlot.Length)
      {
        return null;
      }

      return this.ArraySlot[index];
    }

    public void InitializeAllSlot()
    {
      foreach(Slot cursor in ArraySlot)
      {
        cursor.Button.SetState(false, true);
      }
    }
  }
}
