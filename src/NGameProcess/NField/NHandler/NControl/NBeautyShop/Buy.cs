/*
 * Chooses which popup the beauty shop buy button opens on release. For a random-type entry, it
 * opens the random info popup if any list item is owned, and otherwise opens the buy popup with
 * order 0. For other entries, it opens the buy popup for the selected item's order. If nothing is
 * selected, it opens a fail popup with localized text.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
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
      if (field.BeautyShop == null)
      {
        return;
      }

      if (field.BeautyShop.FocusBeautyShop.UseRandom.Value)
      {
        NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShop.FocusBeautyShop;
        bool isMale = Logic.Static.Entity.User.Property.Player.Gender.Code.Value == "Male" ? true : false;

        // The loop stops at the first owned item, so one owned item is enough to show the random
        // info popup instead of the buy popup.
        foreach (var item in field.BeautyShop.DicItem)
        {
          if (item.Value.IsOwn == false)
          {
            continue;
          }
          
          NGameProcess.NField.NFunction.BeautyShop.OpenRandomInfoPopup(itemFlyweight, isMale);
          return;
        }

        NGameProcess.NField.NFunction.BeautyShop.OpenBuyPopup(itemFlyweight, 0, isMale);
        return;
      }

      if (field.BeautyShop.SelectItem != null)
      {
        NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight itemFlyweight = field.BeautyShop.FocusBeautyShop;
        bool isMale = Logic.Static.Entity.User.Property.Player.Gender.Code.Value == "Male" ? true : false;
        NGameProcess.NField.NFunction.BeautyShop.OpenBuyPopup(itemFlyweight, field.BeautyShop.SelectItem.DataOrder, isMale);
        return;
      }

      // Reached only when the focused entry is not random and no list item is selected.
      string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_FailPopup_Title_Fail");
      string description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_FailPopup_Description_NoneSelect");
      NGameProcess.NField.NFunction.BeautyShop.OpenFailPopup(title, description);
    }
  }
}
