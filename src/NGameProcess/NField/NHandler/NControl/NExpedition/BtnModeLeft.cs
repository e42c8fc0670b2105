/*
 * On release moves the info popup's selected mode down by one and refreshes the dungeon info. If
 * it is already at mode 0, it instead switches the left-mode button off.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField.NFunction.NExpedition;

    public class BtnModeLeft : IHandler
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
            global::NGameObject.NControl.Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
            // Presses are ignored unless the button's active visual is shown in the hierarchy.
            if (control.InfoPopup.BtnModeLeft.Active.activeInHierarchy)
            {
                global::NGameObject.NControl.NExpedition.DungeonInfo info = control.InfoPopup.GetListItem(control.InfoPopup.SelectIndex);
                int num = control.InfoPopup.SelectModeIndex - 1;
                // From index 0 the candidate is -1, so the selection stays at 0 and only the
                // button state changes.
                if (0 > num)
                {
                    control.InfoPopup.BtnModeLeft.SetState(false, true);
                }
                else
                {
                    control.InfoPopup.SelectModeIndex = num;
                    global::NGameProcess.NField.NFunction.NExpedition.Expedition.OnRefreshDungeonInfo(true);
                }
            }
        }
    }
}
