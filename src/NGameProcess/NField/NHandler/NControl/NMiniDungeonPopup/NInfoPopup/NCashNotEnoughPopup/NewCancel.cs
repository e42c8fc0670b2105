/*
 * Hides the not-enough-cash popup inside the new mini dungeon info popup; no selection, totals or
 * user data are changed.
 */
using NBase.NObject;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NCashNotEnoughPopup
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
      control.InfoPopup.CashNotEnoughPopup.gameObject.SetActive(false);
    }
  }
}
