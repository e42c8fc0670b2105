/*
 * Holds the fail popup's title, description and confirm button.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class FailPopup : MonoBehaviour
  {
    public CUIText Title;
    public CUIText Description;
    public CUIButton ConfirmButton;
  }
}
