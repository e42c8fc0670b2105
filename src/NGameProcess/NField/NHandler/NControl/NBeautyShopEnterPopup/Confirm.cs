/*
 * On release, enters the beauty shop at the gate place of the enter popup's dummy NPC, then closes
 * the enter popup. It does nothing if the enter popup object is absent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBeautyShopEnterPopup
{
  using NGameProcess.NField.NFunction;
  using NTable = Logic.NTable;

  public class Confirm : NBase.NObject.IHandler
  {
    public Confirm()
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
      if (field.BeautyShopEnterPopup == null)
      {
        return;
      }

      // The gate place is taken from the popup's dummy flyweight while the popup still exists,
      // before CloseEnterPopup runs.
      NTable.NFlyweight.NWorld.Place.Flyweight beautyShopPlace = field.BeautyShopEnterPopup.DummyFlyweight.Npc.BeautyShopGate.Gate;
      NGameProcess.NField.NFunction.BeautyShop.EnterBeautyShop(beautyShopPlace);
      NGameProcess.NField.NFunction.BeautyShop.CloseEnterPopup();
    }
  }
}
