/*
 * On release moves the info popup's selected mode up by one and refreshes the dungeon info. Past
 * the last mode of the selected dungeon, it instead switches the right-mode button off.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField.NFunction.NExpedition;

    public class BtnModeRight : IHandler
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
            if (control.InfoPopup.BtnModeRight.Active.activeInHierarchy)
            {
                global::NGameObject.NControl.NExpedition.DungeonInfo info = control.InfoPopup.GetListItem(control.InfoPopup.SelectIndex);
                // The upper bound is the size of the selected dungeon's mode tree; for example,
                // with 3 modes and index 2 the next index is 3, which fails the check and turns
                // the right button off.
                int count = info.ExpeditionFlyweight.ModeTree.Count;
                int nextModeIndex = control.InfoPopup.SelectModeIndex + 1;
                if (nextModeIndex >= count)
                {
                    control.InfoPopup.BtnModeRight.SetState(false, true);
                }
                else
                {
                    control.InfoPopup.SelectModeIndex = nextModeIndex;
                    global::NGameProcess.NField.NFunction.NExpedition.Expedition.OnRefreshDungeonInfo(true);
                }
            }
        }
    }
}
