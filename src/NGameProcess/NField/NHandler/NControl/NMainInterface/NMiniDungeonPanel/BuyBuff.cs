/*
 * Opens the mini dungeon buy-buff popup from the main interface. OnUp stops with a message when
 * every buff is already bought, or silently when the popup field is already set. Otherwise it
 * starts a UI load and stores the returned object in that field. LoadComplete then enables the
 * popup, gives each of its buttons and the nested confirm popup's buttons a fresh handler, shows
 * the account cash and fills the buff list.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NMiniDungeonPanel
{
    public class BuyBuff : NBase.NObject.IHandler
    {
        public BuyBuff() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            var rMainInterfaceControl = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;

            // 전체 버프를 다 구매했으면 패스
            if(rMainInterfaceControl.MiniDungeonPanel.IsBuyAllBuff)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("MiniDungeonInGameBuyBuffPopupIsAllBuyBuff");
                return;
            }

            var field = NGameObject.NObject.Static.Instance.Field;

            // A non-null popup means a load has already started or the popup is showing, so a
            // second tap does not load a duplicate.
            if (null != field.MiniDungeonInGameBuyBuffPopup)
                return;

            field.MiniDungeonInGameBuyBuffPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup>.Load(this.LoadComplete);
        }

        private void LoadComplete(NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // This assertion holds only if Load returns and the field is assigned before this
            // callback runs.
            Swift.Infra.Trace.Assert(objectControl == field.MiniDungeonInGameBuyBuffPopup);

            var rControl = field.MiniDungeonInGameBuyBuffPopup.Control;
            rControl.Enable(true);

            rControl.BtnBuyCash.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.BuyCash();
            rControl.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.Cancel();
            rControl.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.Confirm();

            rControl.BuyBuffConfirmPopup.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup.Cancel();
            rControl.BuyBuffConfirmPopup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.NMiniDungeonInGameBuyBuffConfirmPopup.Confirm();

            // 다이아
            rControl.TextCash2.SetText(Logic.Static.Entity.Account.Cash);

            NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon.SetMiniDungeonInGameBuyBuffPopupBuffList();
        }
    }
}
