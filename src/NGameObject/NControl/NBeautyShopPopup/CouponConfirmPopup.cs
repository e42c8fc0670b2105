/*
 * Holds the coupon confirmation popup's description text and its cancel and buy buttons; it has no
 * logic.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;
using NGameObject;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class CouponConfirmPopup : MonoBehaviour
  {
    public CUIText Description;
    public CUIButton CancelButton;
    public CUIButton BuyButton;
  }
}
