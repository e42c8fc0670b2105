/*
 * Holds one slot's button, icon and grade sprite references, assigned in the inspector; it has no
 * logic.
 */
using UnityEngine;
using UIBase.NObject;
using UIBase.NComponent;

namespace NGameObject.NControl.NBagSubEquipPopup.NSlotContainer
{
  /// <summary>
  /// 하나의 슬롯 정보 
  /// </summary>
  public class Slot : MonoBehaviour
  {
    public CUIButton Button;
    public CUISprite Icon;
    public CUISprite Grade;
  }
}
