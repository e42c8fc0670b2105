/*
 * Requests a revive from the revive-limit popup. After the same table lookup and Item revive-type
 * assertion as Leave, it marks the control's SendPacket flag and sends QA_Revive with the
 * buff-freezer checkbox state, then unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionReviveLimitPopup
{
    using Logic.NPerform.NGame.NExpedition;
    using Logic.NTable.NDynamic;
    using Logic.NTable.NFlyweight.NShop;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using Swift.Infra;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Revive : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.ExpeditionReviveLimitPopup control = field.ExpeditionReviveLimitPopup.Control;
            // The checkbox state is read at the start, before the popup is unloaded below.
            bool flag = control.CheckIconObject.activeInHierarchy;
            int playingExpeditionFlyIndex = Entity.User.Expedition.PlayingExpeditionFlyIndex;
            global::Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(playingExpeditionFlyIndex, out global::Logic.NTable.NDynamic.Expedition expedition);
            int modeIndex = Entity.User.Expedition.ModeIndex;
            expedition.ModeTree.TryGetValue(modeIndex, out global::Logic.NTable.NDynamic.Expedition.ModeData data);
            Trace.Assert(data.CashReviveFlyweight.eType == global::Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item);
            // SendPacket is set on the control immediately before the request is sent.
            control.SendPacket = true;
            QA_Revive.Send(flag);
            Loader<global::NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup>.Unload(field.ExpeditionReviveLimitPopup);
            field.ExpeditionReviveLimitPopup = null;
        }
    }
}
