/*
 * On release, copies the six draw-data parts of the chosen list entry into the shop's focus draw
 * data. It then redraws the dummy character from that data and marks the entry as selected.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShop
{
  public class SelectItem : NBase.NObject.IHandler
  {
    public SelectItem()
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
      // The shared UI temp key, cast to int, picks the DicItem entry and is also the index passed
      // to SelectListItem.
      int dataIndex = (int)UIBase.NComponent.Static.Instance.Temp.Key;
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

      field.BeautyShop.FocusDrawData.BodyFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.BodyFlyweight;
      field.BeautyShop.FocusDrawData.EarFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.EarFlyweight;
      field.BeautyShop.FocusDrawData.FaceFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.FaceFlyweight;
      field.BeautyShop.FocusDrawData.HairColorFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.HairColorFlyweight;
      field.BeautyShop.FocusDrawData.HairFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.HairFlyweight;
      field.BeautyShop.FocusDrawData.LensColorFlyweight = field.BeautyShop.DicItem[dataIndex].DrawData.LensColorFlyweight;

      // All six parts are copied before RefreshDummyPC, so the preview draws the newly chosen
      // look.
      NGameProcess.NField.NFunction.BeautyShop.RefreshDummyPC(field.BeautyShop.FocusDrawData);
      NGameProcess.NField.NFunction.BeautyShop.SelectListItem(dataIndex);
    }
  }
}
