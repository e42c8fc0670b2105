/*
 * Holds the close and OK buttons and two description texts of a burning event popup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBurningEventPopup
{
  public class BurningDescPopup : MonoBehaviour
  {
    public CUIButton CloseButton;
    public CUIButton OkButton;
    public CUIText   Desc_0;
    public CUIText   Desc_1;
  }
}
