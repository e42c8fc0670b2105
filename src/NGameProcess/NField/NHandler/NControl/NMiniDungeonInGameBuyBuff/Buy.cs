/*
 * Opens the in-game buff purchase popup from the main interface's mini dungeon buy buff panel. If
 * IsBuyAllBuff is set, only a notice is shown. If the field already holds a popup, the click is
 * ignored; otherwise the popup is loaded asynchronously and the result is stored on the field.
 * LoadComplete, the loader's success callback, enables the popup, attaches fresh handlers to five
 * buttons, shows the account cash and fills the buff list.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NMiniDungeon;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using MiniDungeon = NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuff
{
  public class Buy : IHandler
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
      NGameObject.NControl.MainInterface mainInterface = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
      if (mainInterface.MiniDungeonInGameBuyBuff.IsBuyAllBuff)
      {
        SystemMessage.Notify("MiniDungeonInGameBuyBuffPopupIsAllBuyBuff");
      }
      else
      {
        Field field = NGameObject.NObject.Static.Instance.Field;
        // Once Load's result is stored here, later clicks return early until the field is cleared,
        // so a second popup is not loaded.
        if (field.MiniDungeonInGameBuyBuffPopup != null)
          return;
        field.MiniDungeonInGameBuyBuffPopup = Loader<NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup>.Load(new Loader<NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup>.LoadSuccess(this.LoadComplete));
      }
    }

    private void LoadComplete(NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup objectControl)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      // The callback must run after Load's result has been assigned to the field, or this
      // assertion fails.
      Trace.Assert((object) objectControl == (object) field.MiniDungeonInGameBuyBuffPopup);
      NGameObject.NControl.MiniDungeonInGameBuyBuffPopup control = field.MiniDungeonInGameBuyBuffPopup.Control;
      control.Enable(true);
      // The buy-cash, cancel and confirm buttons, plus the cancel and confirm buttons of the
      // nested BuyBuffConfirmPopup, each get a new handler instance. The two Cancel and two
      // Confirm classes are distinct types from different namespaces.
      control.BtnBuyCash.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.BuyCash();
      control.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.Cancel();
      control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.Confirm();
      control.BuyBuffConfirmPopup.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup.Cancel();
      control.BuyBuffConfirmPopup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup.Confirm();
      // The cash text is set before the buff list is built; the BuffBoosterItem handler later
      // measures affordability against this same Account.Cash.
      control.TextCash2.SetText(Logic.Static.Entity.Account.Cash, false);
      MiniDungeon.SetMiniDungeonInGameBuyBuffPopupBuffList();
    }
  }
}
