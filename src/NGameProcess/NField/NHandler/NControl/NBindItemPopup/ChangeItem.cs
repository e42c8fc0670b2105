/*
 * On release, reopens item selection for the bind popup's use item. An item with karma scissors
 * data opens the karma scissors selection; any other item opens the rebirth flame selection.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemPopup
{
  using NGameProcess.NField.NFunction;
  using NGameProcess.NField.NFunction.NResource.NUI;
  using NGameProcess.NField.NFunction.NUI;
  using NTable = Logic.NTable;

  public class ChangeItem : NBase.NObject.IHandler
  {
    public ChangeItem()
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

      NTable.NFlyweight.NItem.Item.BinaryFlyweight itemBinaryFlyweight = field.BindItemPopup.UseItem.Base.Flyweight;
      // The karma scissors path runs only when the flyweight section's Null member is false.
      if (!itemBinaryFlyweight.KarmaScissors.Null)
      {
        NGameProcess.NField.NFunction.BindItem.OpenKarmaScissorsSelectItem(field.BindItemPopup.UseItem);
      }
      else
      {
        NGameProcess.NField.NFunction.BindItem.OpenRebirthFlameSelectItem(field.BindItemPopup.UseItem);
      }
    }
  }
}
