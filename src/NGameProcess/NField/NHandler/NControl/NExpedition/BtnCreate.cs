/*
 * Sends a create-expedition request for the dungeon and mode currently selected in the expedition
 * info popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using Logic.NFeature.NProperty;
    using Logic.NPerform.NGame.NExpedition;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl.NExpedition;
    using System;

    public class BtnCreate : IHandler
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
            // enterSend works as a send guard shared with the quick-enter and ticket buttons. It
            // is set before the request goes out, so presses do nothing while it stays true.
            if (!expedition.enterSend)
            {
                expedition.enterSend = true;
                NGameObject.NControl.Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
                global::NGameObject.NControl.NExpedition.DungeonInfo info = control.InfoPopup.GetListItem(control.InfoPopup.SelectIndex);
                // The request carries the table index from the selected entry's flyweight, not its
                // position in the list, together with the selected mode index.
                int index = info.ExpeditionFlyweight.Index;
                int selectModeIndex = control.InfoPopup.SelectModeIndex;
                QA_Create.Send(index, selectModeIndex);
            }
        }
    }
}
