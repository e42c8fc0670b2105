/*
 * Handles the buy button of the beauty shop buy popup. When the focused entry's spend type is not
 * NONE, it works out the price. If the price exceeds the account's cash, it opens the
 * not-enough-crystal popup and stops. Otherwise it opens the normal confirm popup with the
 * selected order, or the random confirm popup for random entries. It does nothing when the buy
 * popup object is absent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopBuyPopup
{
  using NGameProcess.NField.NFunction;
  using NTable = Logic.NTable;

  public class Buy : NBase.NObject.IHandler
  {
    public Buy()
    {
    }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      if (field.BeautyShopBuyPopup == null)
      {
        return;
      }

      NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShopBuyPopup.FocusBeautyShop;
      NGameProcess.NField.NFunction.BeautyShop.ESpendType spendType = NGameProcess.NField.NFunction.BeautyShop.GetSpendType(itemFlyweight);
      if (spendType != NGameProcess.NField.NFunction.BeautyShop.ESpendType.NONE)
      {
        int spendPrice = 0;
        // The price comes from CommonCost when UseCommonCost is set. Otherwise the entry's Type
        // strategy prices the selected order. Example: a CommonCost of 300 against 250 cash opens
        // the shortage popup and returns.
        if (itemFlyweight.UseCommonCost.Value)
        {
          spendPrice = itemFlyweight.CommonCost.Value;
        }
        else
        {
          NGameProcess.NField.NFunction.NStrategy.NBeautyShop.IType type = itemFlyweight.Type.Value as NGameProcess.NField.NFunction.NStrategy.NBeautyShop.IType;
          spendPrice = type.GetIndividualCost(itemFlyweight, field.BeautyShopBuyPopup.SelectOrder);
        }

        long accountCash = Logic.Static.Entity.Account.Cash;
        if (spendPrice > accountCash)
        {
          NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.BeautyShop, true);
          return;
        }
      }

      int order = field.BeautyShopBuyPopup.SelectOrder;
      bool isMale = field.BeautyShopBuyPopup.IsMale;
      if (!itemFlyweight.UseRandom.Value)
      {
        // 일반형 구매
        NGameProcess.NField.NFunction.BeautyShop.OpenConfirmPopup(itemFlyweight, order, isMale);
      }
      else
      {
        // 랜덤형 구매
        NGameProcess.NField.NFunction.BeautyShop.OpenRandomConfirmPopup(itemFlyweight, isMale);
      }
    }
  }
}
