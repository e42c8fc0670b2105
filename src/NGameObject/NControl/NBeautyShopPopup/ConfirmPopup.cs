/*
 * Holds the purchase confirmation popup's description and cost texts, cancel and buy buttons, and
 * crystal and coupon cost icons; it has no logic.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;
using NGameObject;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class ConfirmPopup : MonoBehaviour
  {
    public CUIText Description;
    public CUIText CostDescription;
    public CUIButton CancelButton;
    public CUIButton BuyButton;
    public CUISprite Crystal;
    public CUIItemIcon Coupon;
  }
}
