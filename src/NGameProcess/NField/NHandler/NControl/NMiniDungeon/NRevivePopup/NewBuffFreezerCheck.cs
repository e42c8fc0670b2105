/*
 * Toggles the revive popup's buff freezer check icon. Turning it off needs no check. Turning it on
 * needs a non-zero stack count in the bag's SortTree entry for the buff freezer flyweight. If the
 * flyweight is null, the entry is missing or the count is zero, a localized not-enough message is
 * shown and the icon stays off.
 */
using NBase.NObject;
using NGameObject.NObject;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NMessage;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeon.NRevivePopup
{
  public class NewBuffFreezerCheck : IHandler
  {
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
      Field field = NGameObject.NObject.Static.Instance.Field;
      // The icon's active state is the selection that the revive NewConfirm handler reads and
      // sends.
      bool activeInHierarchy = field.NewMiniDungeon.Control.RevivePopup.CheckIconObject.activeInHierarchy;
      if (!activeInHierarchy)
      {
        int num = 0;
        Item.BinaryFlyweight buffFreezerBinaryFlyweight = Item.Static.Instance.BuffFreezerBinaryFlyweight;
        if (buffFreezerBinaryFlyweight != null)
        {
          Bag.Sort sort;
          if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(buffFreezerBinaryFlyweight, out sort))
            num = (int) sort.StackCount;
        }
        if (num == 0)
        {
          SystemMessage.Flyweight flyweight = SystemMessage.Static.Instance.Container.SearchCode("Revive_Not_Enough_BuffFreezer");
          string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Revive_Not_Enough_BuffFreezer");
          NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
          return;
        }
      }
      // Reached when unchecking, or when checking with a non-zero count; the icon is flipped to
      // the opposite state.
      field.NewMiniDungeon.Control.RevivePopup.CheckIconObject.SetActive(!activeInHierarchy);
    }
  }
}
