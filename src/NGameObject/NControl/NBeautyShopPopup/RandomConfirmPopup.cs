/*
 * A random-purchase confirmation popup that, in LateUpdate, rereads the spend type of the beauty
 * shop popup's focused entry on every frame and updates its cost display and buy button to match.
 * It does nothing while the beauty shop popup is absent or its own object is inactive.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;
using NGameObject;

namespace NGameObject.NControl.NBeautyShopPopup
{
  public class RandomConfirmPopup : MonoBehaviour
  {
    public CUIText Description;
    public CUIText CostDescription;
    public CUIButton CancelButton;
    public CUIButton BuyButton;
    public CUISprite Crystal;
    public CUIItemIcon Coupon;

    void LateUpdate()
    {
      NObject.Field field = NObject.Static.Instance.Field;
      if(null == field.BeautyShopPopup)
        return;

      if(false == gameObject.activeSelf)
        return;

      NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Common.ESpendType type = NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Common.GetSpendType(field.BeautyShopPopup.FocusFlyweight);

      // A coupon cost shows the coupon item's icon with a cost of 1 and hides the crystal. A
      // common crystal cost shows the crystal with the focused entry's common cost. Both give the
      // buy button SetState(false, true).
      if(NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Common.ESpendType.Coupon == type)
      {
      	var coupon = field.BeautyShopBuyPopup.FocusBeautyShop.Coupon;
        var couponItem = coupon.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

        this.BuyButton.SetState(false, true);
        this.Crystal.Disable();
        this.Coupon.Enable();
        this.Coupon.SetSprite(couponItem.IconName, true);
        this.CostDescription.SetText("1");
      }
      else if(type == NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Common.ESpendType.CommonCrystal)
      {
        this.BuyButton.SetState(false, true);
        this.Crystal.Enable();
        this.Coupon.Disable();
        this.CostDescription.SetText(field.BeautyShop.FocusBeautyShop.CommonCost.Value.ToString());
      }
      else if(type == NGameProcess.NField.NFunction.NStrategy.NBeautyShop.Common.ESpendType.IndividualCrystal)
      {

        // An individual crystal cost only changes the button state, so icons and cost text stay as
        // the last frame left them.
        this.BuyButton.SetState(true, true);
      }
    }
  }
}
