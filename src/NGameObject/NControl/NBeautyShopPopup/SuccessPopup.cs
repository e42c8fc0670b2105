/*
 * Holds the success popup's description text and confirm button.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class SuccessPopup : MonoBehaviour
  {
    public CUIText Description;
    public CUIButton ConfirmButton;
  }
}
