/*
 * Sends a quick-enter request for the dungeon and mode selected in the expedition info popup,
 * guarded by the same enterSend flag that the create paths use.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using Logic.NFeature.NProperty;
    using Logic.NPerform.NGame.NExpedition;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl.NExpedition;
    using System;

    public class BtnQuickEnter : IHandler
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
            Expedition expedition = Entity.User.Expedition;
            if (!expedition.enterSend)
            {
                // Setting the flag before sending turns repeated presses into no-ops while it
                // stays true, and the same flag also blocks the create buttons.
                expedition.enterSend = true;
                NGameObject.NControl.Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
                global::NGameObject.NControl.NExpedition.DungeonInfo info = control.InfoPopup.GetListItem(control.InfoPopup.SelectIndex);
                int index = info.ExpeditionFlyweight.Index;
                int selectModeIndex = control.InfoPopup.SelectModeIndex;
                // The arguments are the flyweight table index, the selected mode index and a fixed
                // true.
                QA_QuickEnter.Send(index, selectModeIndex, true);
            }
        }
    }
}
