/*
 * Selects the dungeon whose list entry was pressed, found through the shared UI Temp.Key. It then
 * refreshes the info popup and the boss time list for that entry.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction.NExpedition;
    using System;
    using Swift.Infra;
    using UIBase.NComponent;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class DungeonInfo : IHandler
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
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Temp.Key is expected to hold the pressed list item; the as-cast yields null for any
            // other type.
            global::NGameObject.NControl.NExpedition.DungeonInfo key = UIBase.NComponent.Static.Instance.Temp.Key as global::NGameObject.NControl.NExpedition.DungeonInfo;
            // A dungeon is selectable only when it is open and its first open time is not later
            // than the current server local time, unless the user's DevOpen flag is set. For
            // example, an open dungeon whose first open time is one hour ahead is ignored.
            if ((!key.ExpeditionFlyweight.IsOpen || !(key.ExpeditionFlyweight.FirstOpenTime <= now)) && !Logic.Static.Entity.User.Expedition.DevOpen)
            {
                return;
            }
            NGameObject.NControl.Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
            // ListIndex is the entry's list position, which the other handlers later pass back to
            // GetListItem.
            control.InfoPopup.SelectIndex = key.ListIndex;
            global::NGameProcess.NField.NFunction.NExpedition.Expedition.OnRefreshDungeonInfo(true);
            global::NGameProcess.NField.NFunction.NExpedition.Expedition.selectBossTimeList(control.InfoPopup.SelectIndex, false);
        }
    }
}
