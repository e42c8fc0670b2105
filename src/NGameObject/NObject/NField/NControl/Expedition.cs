/*
 * Opens the expedition info popup and, once it is loaded, wires its buttons and fills the dungeon
 * list from the expedition table. The load callback then picks which dungeon and mode to show
 * first. The pick is the last table entry that is open, past its first open time, scheduled for
 * today at the current time, and has a mode covering the player's level. It finishes by handing
 * off to the expedition function code for hot time, the dungeon info refresh and the boss time
 * list. Field.Expedition holds the single instance.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    using UIBase.NObject.NList;
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NExpedition;

    public class Expedition : AObjectControl
    {
        public NGameObject.NControl.Expedition Control { get { return GetControl() as NGameObject.NControl.Expedition; } }


        public static void Open()
        {
            Field field = Static.Instance.Field;
            // Returns early while a popup is already stored on Field, so repeated Open calls load
            // it only once.
            if (null != field.Expedition)
                return;

            // The returned object is stored on Field at once; the guard above and the assert in
            // LoadComplete_ExpeditionInfo both test this reference.
            field.Expedition = Loader<Expedition>.Load("ExpeditionInfoPopup", LoadComplete_ExpeditionInfo);
            // The Tapjoy expedition placement is requested only when a new popup is opened, not on
            // ignored repeat calls.
            Common.SingletonMonoBehaviour< NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.Expedition);
        }
        public static void Close()
        {
            // Closing is left to the expedition function code; this method does not unload
            // anything or clear Field.Expedition itself.
            NGameProcess.NField.NFunction.NExpedition.Expedition.OnOpenInfoClose();
        }

        private static void LoadComplete_ExpeditionInfo(Expedition objectControl)
        {
            Field field = Static.Instance.Field;
            // The loaded object must be the one Open stored on Field, because the setup below
            // works through that reference.
            Swift.Infra.Trace.Assert(objectControl == field.Expedition);
            var control = field.Expedition.Control;

            control.Enable(true);
            control.InfoPopup.BtnHelp.Handler = new Help();
            // Close here is the handler class from the imported handler namespace, not this type's
            // static Close method.
            control.InfoPopup.BtnClose.Handler = new Close();
            control.InfoPopup.BtnLeftMove.Handler = new BtnLeftMove();
            control.InfoPopup.BtnRightMove.Handler = new BtnRightMove();
            control.InfoPopup.BtnCreate.Handler = new BtnCreate();
            control.InfoPopup.BtnQuickEnter.Handler = new BtnQuickEnter();
            control.InfoPopup.BtnModeLeft.Handler = new BtnModeLeft();
            control.InfoPopup.BtnModeRight.Handler = new BtnModeRight();
            control.InfoPopup.BtnItemRate.Handler = new BtnItemRate();
            // The four ticket buttons share one BtnTicket handler class and are told apart by the
            // EBtnType passed to it.
            control.InfoPopup.BtnTicketCreate.Handler = new BtnTicket(BtnTicket.EBtnType.Create);
            control.InfoPopup.BtnTicketQuickEnter.Handler = new BtnTicket(BtnTicket.EBtnType.QuickEnter);
            control.InfoPopup.UsePopup.BtnCancel.Handler = new BtnTicket(BtnTicket.EBtnType.Cancel);
            control.InfoPopup.UsePopup.BtnConfirm.Handler = new BtnTicket(BtnTicket.EBtnType.Confirm);


            NGameObject.NControl.StackBackButton.Push(control.InfoPopup.BtnClose);

            // 도움말 팝업 체크 
            control.InfoPopup.HelpPopup.BtnClose.Handler = new HelpClose();

            // bossIndex numbers the list entries in table enumeration order, starting at 0; each
            // DungeonInfo keeps its number as ListIndex.
            ushort bossIndex = 0;
            foreach (KeyValuePair<int, Logic.NTable.NDynamic.Expedition> item in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree)
            {
                Logic.NTable.NDynamic.Expedition flyweight = item.Value;
                // Adds one list entry per expedition table entry. The second loop below walks the
                // same Tree, so its index matches the list positions made here.
                UIListItem addListItem = control.InfoPopup.DungeonList.Add(new UIBase.NComponent.NList.ListItem(), true);

                NGameObject.NControl.NExpedition.DungeonInfo dungeonInfo = addListItem as NGameObject.NControl.NExpedition.DungeonInfo;

                dungeonInfo.BtnDungeonInfo.Handler = new NGameProcess.NField.NHandler.NControl.NExpedition.DungeonInfo();
                // The row itself is set as its button's return key, which ties each button to its
                // DungeonInfo and ExpeditionFlyweight.
                dungeonInfo.BtnDungeonInfo.SetReturnKey(dungeonInfo);

                dungeonInfo.ItemIcon.SetSprite(flyweight.BossSmallIcon, false);
                dungeonInfo.AllActiveDecoIconFalse();
                dungeonInfo.ExpeditionFlyweight = flyweight;
                dungeonInfo.ListIndex = bossIndex;
                bossIndex++;
            }

            var property = Logic.Static.Entity.User.Expedition;
            var dungeonProperties = property.ExpeditionDungeonTree;
            int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            var serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Packs the time of day into HHMMSS as one int, the form compared against the
            // openTimeList bounds; for example, 14:05:09 becomes 140509.
            int changeCurTime = serverTime.Hour * 10000 + serverTime.Minute * 100 + serverTime.Second;
            // DayOfWeek as an int runs from Sunday at 0 to Saturday at 6; this is the key looked
            // up in OpenDayTree.
            var dayOfWeek = (int)serverTime.DayOfWeek;

            // These are the defaults if no dungeon qualifies: the first dungeon and its first
            // mode.
            control.InfoPopup.SelectIndex = 0;
            control.InfoPopup.SelectModeIndex = 0;

            //열려 있는 던전을 찾아 디폴트로 그 던전 정보가 나오게 한다.
            int index = 0;
            // index must track the list positions made above, so every path through this loop
            // increments it, including each skip.
            foreach (KeyValuePair<int, Logic.NTable.NDynamic.Expedition> item in Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree)
            {
                Logic.NTable.NDynamic.Expedition expeditionFly = item.Value;
                // 열려있지 않을경우 넘어간다.
                if (expeditionFly.IsOpen == false)
                {
                    index++;
                    continue;
                }
                // 서비스 이전일 경우 넘어간다.
                if (expeditionFly.FirstOpenTime > serverTime)
                {
                    index++;
                    continue;
                }

                Logic.NTable.NDynamic.Expedition.OpenDay day = null;
                if (expeditionFly.OpenDayTree.TryGetValue(dayOfWeek, out day) == false)
                {
                    index++;
                    continue;
                }

                // A window includes its start and excludes its end: at 120000, a window from
                // 100000 to 120000 does not match, but one from 120000 to 130000 does.
                int timeIdx = day.openTimeList.FindIndex(r => r.startTime <= changeCurTime && changeCurTime < r.endTime);
                if (timeIdx < 0)
                {
                    index++;
                    continue;
                }

                // Scans every mode without breaking, so packIndex ends as the last mode whose
                // MinLevel to MaxLevel range, both inclusive, contains the player's level.
                // Example: with modes 1-30 and 20-50 and level 25, packIndex is 1.
                bool breakCheck = false;
                int i = 0;
                int packIndex = 0;
                foreach (KeyValuePair<int, Logic.NTable.NDynamic.Expedition.ModeData> dungeonModeData in expeditionFly.ModeTree)
                {
                    Logic.NTable.NDynamic.Expedition.ModeData modeData = dungeonModeData.Value;
                    if (modeData.MinLevel <= userLevel && userLevel <= modeData.MaxLevel)
                    {
                        packIndex = i;
                        breakCheck = true;
                    }
                    i++;
                }

                // Skips dungeons that have no mode for the player's level.
                if (breakCheck == false)
                {
                    index++;
                    continue;
                }
                
                // Each qualifying dungeon overwrites the selection, so the last one in table order
                // wins.
                control.InfoPopup.SelectIndex = index;
                control.InfoPopup.SelectModeIndex = packIndex;

                index++;
            }

            // The move buttons are shown only when the table holds more than three entries. The
            // left mode button gets SetState(false, true) when the selected mode is 0, and the
            // right one does when the selected mode equals the table count minus one.
            int modeNumber = Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.Count;
            if (3 < modeNumber)
            {
                control.InfoPopup.BtnMoveObject.SetActive(true);
                if(control.InfoPopup.SelectModeIndex == 0)
                {
                    control.InfoPopup.BtnModeLeft.SetState(false, true);
                }
                if(control.InfoPopup.SelectModeIndex == Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.Count - 1)
                {
                    control.InfoPopup.BtnModeRight.SetState(false, true);
                }
            }

            // HotTimeCheck is reset before HotTimeAdd, and the refresh and the boss time list that
            // follow use the SelectIndex chosen above.
            control.InfoPopup.HotTimeCheck = false;
            NGameProcess.NField.NFunction.NExpedition.Expedition.HotTimeAdd();
            NGameProcess.NField.NFunction.NExpedition.Expedition.OnRefreshDungeonInfo(true);

            NGameProcess.NField.NFunction.NExpedition.Expedition.selectBossTimeList(control.InfoPopup.SelectIndex, false);
        }
    }
}
