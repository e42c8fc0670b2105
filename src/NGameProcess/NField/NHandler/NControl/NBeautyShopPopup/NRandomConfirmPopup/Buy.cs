/*
 * Sends the same customize-shape request as the normal confirm popup's buy. It uses the beauty
 * shop popup's focused entry, expiration index, selected order, gender and focus time. It returns
 * early when the buy popup object is absent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NRandomConfirmPopup
{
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
      
      Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShopPopup.FocusFlyweight;
      System.DateTime focusDateTime = field.BeautyShopPopup.FocusDateTime;
      int order = field.BeautyShopPopup.SelectOrder;
      bool isMale = field.BeautyShopPopup.IsMale;
      Logic.NPerform.NGame.NUser.QA_CustomizeShape.Send((ushort)itemFlyweight.Expiration.Index.Value, (ushort)order, isMale, false, 0, focusDateTime);
    }
  }
}
