/*
 * Holds the close, OK and cancel buttons and two description texts of a character selection popup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBurningEventPopup
{
  public class SelectCharacterPopup : MonoBehaviour
  {
    public CUIButton CloseButton;
    public CUIButton OkButton;
    public CUIButton CancelButton;
    public CUIText   Desc_0;
    public CUIText   Desc_1;
  }
}
