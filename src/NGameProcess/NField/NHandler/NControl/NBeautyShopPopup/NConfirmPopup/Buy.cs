/*
 * On release, sends the customize-shape request for the beauty shop popup's focused entry. It
 * passes the entry's expiration index, the selected order, the gender and the focus time. It
 * returns early when the buy popup object is absent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopPopup.NConfirmPopup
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
      // The index and order are cast to ushort for the request; false and 0 are fixed arguments on
      // this path.
      Logic.NPerform.NGame.NUser.QA_CustomizeShape.Send((ushort)itemFlyweight.Expiration.Index.Value, (ushort)order, isMale, false, 0, focusDateTime);
    }
  }
}
