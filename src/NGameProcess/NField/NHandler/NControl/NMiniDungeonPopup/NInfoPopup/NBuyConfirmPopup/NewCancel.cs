/*
 * Backs out of the entry purchase confirmation. It clears the user's mini dungeon
 * buffBoosterFlyList and hides the buy confirm popup, without touching the BuffBooster selection
 * totals or the info popup itself.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup
{
  public class NewCancel : IHandler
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
      NGameObject.NControl.NewMiniDungeonPopup control = NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup.Control;
      Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Clear();
      control.InfoPopup.BuyConfirmPopup.gameObject.SetActive(false);
    }
  }
}
