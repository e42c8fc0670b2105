/*
 * Turns elite-dungeon events from the logic layer into client work: UI panels, system messages,
 * sounds, chat entries and one request back to the server. Panels such as the waiting room, the
 * clear screen and the start and win banners load lazily through the UI loader. The public method
 * stores the loader's holder, plus any parameters, on the shared Field object, and a load-complete
 * callback later reads them back to open the control and wire its buttons. A non-null holder field
 * on Field keeps the same panel from loading twice. Most notices fetch a system-message entry and
 * a language entry by the same code, format the language text with the event's values, and pass
 * both to Notify.
 */
using NGameObject.NObject.NField;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NWorld;
using World = Logic.NTable.NFlyweight.NWorld.World;
namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Implements Logic.NEvent.IGameElite and keeps no state of its own: everything shared between
    /// calls lives on NGameObject.NObject.Static.Instance.Field or on the logic-side User.
    /// </summary>
    class GameElite : Logic.NEvent.IGameElite
    {
		#region constructor
		/// <summary>
		/// 생성자
		/// </summary>
		public GameElite()
		{ }

		#endregion

        #region 공통
        /// <summary>
        /// Announces that charName entered. The language entry's Msg is a format string whose {0}
        /// receives the name, and the system-message entry with the same code supplies the message
        /// type that Notify uses for display.
        /// </summary>
        public void OnEnterMsg(string charName)
        {
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_EnterUser");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_EnterUser");
            string langFormat = langFlyweight.Msg.Value;
            string langMsg = string.Format(langFormat, charName);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
            
        }

        #endregion

        #region 입장
        public void OnOpen()
        {
            // Records a crash-report breadcrumb before the work, so a trace taken later shows that
            // this step was reached.
            Crittercism.LeaveBreadcrumb("GameElite.OnOpen");
            NGameProcess.NField.NFunction.NEliteDungeon.EliteDungeon.Open();
        }
        #endregion

        #region 개인대기방

        /// <summary>
        /// Starts loading the private waiting room. It returns early while Field.EliteWaitRoom is
        /// set, so a repeated event during loading or while the room is open does nothing. The room
        /// opens again only once that field is null.
        /// </summary>
        public void OpenPrivateRoomUI(bool master)
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteWaitRoom != null)
                return;
            // Load returns the holder at once. The callback asserts that it got this same holder
            // and reads master from it, so it depends on this assignment and the next line having
            // run before it fires.
            fieldObject.EliteWaitRoom = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteWaitRoom>.Load(LoadCompletePrivateRoomUI);
            fieldObject.EliteWaitRoom.master = master;
        }
        
        /// <summary>
        /// Typed load callback. It closes what OnOpen opened, opens the control in private mode
        /// with the stored master flag, then gives every button a new handler object. Both room
        /// sections and the invite popup are wired here, so OnRoomChange can switch the same
        /// control to public mode without rewiring.
        /// </summary>
        private void LoadCompletePrivateRoomUI(NGameObject.NObject.NField.NControl.EliteWaitRoom objectControl)
        {
            NGameProcess.NField.NFunction.NEliteDungeon.EliteDungeon.Close();

            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            // A mismatch would mean another load replaced Field.EliteWaitRoom between the request
            // and this completion.
            Swift.Infra.Trace.Assert(objectControl == fieldObject.EliteWaitRoom);
            NGameObject.NControl.EliteWaitRoom control = fieldObject.EliteWaitRoom.Control;

            control.OpenPrivateRoom(fieldObject.EliteWaitRoom.master);
            
            // The Exit confirmation buttons belong to the control itself rather than to either
            // room section.
            fieldObject.EliteWaitRoom.Control.Exit.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit.BtnCancel();
            fieldObject.EliteWaitRoom.Control.Exit.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit.BtnConfirm();            
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnRoomChange.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom.BtnRoomChange();

            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnInvite.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnInvite();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnStart.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnStart();
            // The master-exit and entry-exit buttons share the BtnExit handler type, but each
            // button in both sections gets its own instance.
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnMasterExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();

            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnEntryExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnExtend.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPublicRoom.BtnExtend();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnInvite.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnInvite();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnStart.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnStart();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnMasterExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnEntryExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();

            // The invite popup's tab strip takes its handler through Link instead of a Handler
            // property.
            fieldObject.EliteWaitRoom.Control.InvitePopup.Tab.Link(new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnChangeTab());
            fieldObject.EliteWaitRoom.Control.InvitePopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnClose();
            fieldObject.EliteWaitRoom.Control.InvitePopup.BtnAllInviteEnable.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnAllInvite();
        }

        /// <summary>
        /// Untyped load callback. It lets Field.LoadCompleteUI finish setting up the loaded object,
        /// then reuses the typed callback, and applies fonts last, after the room is open and
        /// wired.
        /// </summary>
        private void LoadCompletePrivateRoomUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameProcess.NField.NFunction.NEliteDungeon.EliteDungeon.Close();

            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.LoadCompleteUI(obj, context);
            // Passing Field.EliteWaitRoom itself means the typed callback's assert compares the
            // field with itself.
            LoadCompletePrivateRoomUI(fieldObject.EliteWaitRoom);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(fieldObject.EliteWaitRoom.Control);
        }

        #endregion

        #region 다인대기방
        /// <summary>
        /// Same guard and loader flow as the private room. It also stores waitSecond, which the
        /// typed callback hands to OpenPublicRoom as the countdown.
        /// </summary>
        public void OpenPublicRoomUI(bool master, uint waitSecond)
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteWaitRoom != null)
                return;
            // As with the private room, the values set on the holder below are read later by the
            // callback, not by Load.
            fieldObject.EliteWaitRoom = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteWaitRoom>.Load(LoadCompletePublicRoomUI);
            fieldObject.EliteWaitRoom.waitSecond = waitSecond;
            fieldObject.EliteWaitRoom.master = master;
        }

        
        /// <summary>
        /// Typed callback for the public room. Its steps and handler wiring match the private
        /// version except for the OpenPublicRoom call and the final endTick copy.
        /// </summary>
        private void LoadCompletePublicRoomUI(NGameObject.NObject.NField.NControl.EliteWaitRoom objectControl)
        {
            NGameProcess.NField.NFunction.NEliteDungeon.EliteDungeon.Close();

            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == fieldObject.EliteWaitRoom);
            NGameObject.NControl.EliteWaitRoom control = fieldObject.EliteWaitRoom.Control;

            // The first argument is true for a fresh load here and false in OnRoomChange, where an
            // already open control is switched.
            control.OpenPublicRoom(true, fieldObject.EliteWaitRoom.master, fieldObject.EliteWaitRoom.waitSecond);

            fieldObject.EliteWaitRoom.Control.Exit.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit.BtnCancel();
            fieldObject.EliteWaitRoom.Control.Exit.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit.BtnConfirm();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnRoomChange.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPrivateRoom.BtnRoomChange();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnInvite.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnInvite();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnStart.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnStart();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnMasterExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();
            fieldObject.EliteWaitRoom.Control.PrivateRoom.BtnEntryExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnExtend.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPublicRoom.BtnExtend();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnInvite.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnInvite();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnStart.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnStart();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnMasterExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();
            fieldObject.EliteWaitRoom.Control.PublicRoom.BtnEntryExit.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.BtnExit();

            fieldObject.EliteWaitRoom.Control.InvitePopup.Tab.Link(new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnChangeTab());
            fieldObject.EliteWaitRoom.Control.InvitePopup.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnClose();
            fieldObject.EliteWaitRoom.Control.InvitePopup.BtnAllInviteEnable.Handler = new NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NInviteList.BtnAllInvite();
			// Copies any deadline that OnTimeExtend stored on the holder while the control was
			// still loading; without this copy, an extension received before the load finished
			// would not reach the control.
			control.PublicRoom.endTick = fieldObject.EliteWaitRoom.endTick;
        }


        /// <summary>
        /// Handles a time extension in three states. With no room holder it is ignored. While the
        /// holder exists but its control is still loading, the new deadline is stored on the
        /// holder. Once the control is loaded, the countdown is set directly.
        /// </summary>
        public void OnTimeExtend(uint waitSecond)
        {           
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            if (fieldObject.EliteWaitRoom != null && fieldObject.EliteWaitRoom.Control == null)
            {
                // The wait is added in milliseconds: with TickCount 50,000 and waitSecond 30,
                // endTick becomes 80,000. The product waitSecond * 1000 is computed in uint before
                // widening, so it wraps for waits above 4,294,967 seconds.
                fieldObject.EliteWaitRoom.endTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + (waitSecond * 1000);
                return;
            }
            if (fieldObject.EliteWaitRoom == null)
                return;
            // This is reached only when EliteWaitRoom exists and its control is loaded.
            NGameObject.NControl.EliteWaitRoom control = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.Control;
            // Here the raw seconds go to SetCountDown instead of an absolute tick deadline.
            control.PublicRoom.SetCountDown(waitSecond);            
           
        }

        /// <summary>
        /// Untyped public-room callback. It sets PublicRoom.endTick again after the typed callback
        /// has copied it, so the control ends up with the holder's stored deadline either way.
        /// </summary>
        private void LoadCompletePublicRoomUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameProcess.NField.NFunction.NEliteDungeon.EliteDungeon.Close();

            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.LoadCompleteUI(obj, context);
            LoadCompletePublicRoomUI(fieldObject.EliteWaitRoom);
			fieldObject.EliteWaitRoom.Control.PublicRoom.endTick = fieldObject.EliteWaitRoom.endTick;
        }
        #endregion

        #region 종료
        /// <summary>
        /// Stores the result values on the EliteDungeonClear holder, because the loader callback
        /// receives no event arguments; the callback reads them back and passes them to the
        /// control's Open. A second call while the holder exists is ignored, so the first call's
        /// values are the ones shown.
        /// </summary>
        public void OpenEliteClear(uint keepSecond, uint clearSecond, uint role, int itemIndex0, int itemIndex1, int itemIndex2, int itemIndex3, uint failReason)
        {
            Crittercism.LeaveBreadcrumb("GameElite.OpenEliteClear");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonClear != null)
                return;
            // Assigned before the fields below; the callback asserts against this holder and reads
            // every value from it.
            fieldObject.EliteDungeonClear = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeonClear>.Load(LoadCompleteEliteClear);
            fieldObject.EliteDungeonClear.keepSecond = keepSecond;
            fieldObject.EliteDungeonClear.clearSecond = clearSecond;
            fieldObject.EliteDungeonClear.role = role;
            fieldObject.EliteDungeonClear.itemIndex0 = itemIndex0;
            fieldObject.EliteDungeonClear.itemIndex1 = itemIndex1;
            fieldObject.EliteDungeonClear.itemIndex2 = itemIndex2;
            fieldObject.EliteDungeonClear.itemIndex3 = itemIndex3;
            fieldObject.EliteDungeonClear.failReason = failReason;
        }

        /// <summary>
        /// Before showing the result, it closes the revive-limit popup if one exists, then clears
        /// the textures of the main interface's finish and scene effects and deactivates them.
        /// </summary>
        private void LoadCompleteEliteClear(NGameObject.NObject.NField.NControl.EliteDungeonClear objectControl)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteEliteClear");
            
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == fieldObject.EliteDungeonClear);

            if (fieldObject.ReviveLimitPopup != null)
                fieldObject.ReviveLimitPopup.Control.Close();

            //이펙트변경 작업
            fieldObject.MainInterface.Control.FinishEffect.DeleteAllTexture();
            fieldObject.MainInterface.Control.FinishEffect.gameObject.SetActive(false);
            fieldObject.MainInterface.Control.SceneEffect.DeleteAllTexture();
            fieldObject.MainInterface.Control.SceneEffect.gameObject.SetActive(false);

            // Values are read back from the holder and passed to Open in the same order
            // OpenEliteClear received them.
            uint keepSecond = fieldObject.EliteDungeonClear.keepSecond;
            uint clearSecond = fieldObject.EliteDungeonClear.clearSecond;
            uint role = fieldObject.EliteDungeonClear.role;
            int itemIndex0 = fieldObject.EliteDungeonClear.itemIndex0;
            int itemIndex1 = fieldObject.EliteDungeonClear.itemIndex1;
            int itemIndex2 = fieldObject.EliteDungeonClear.itemIndex2;
            int itemIndex3 = fieldObject.EliteDungeonClear.itemIndex3;
            uint failReason = fieldObject.EliteDungeonClear.failReason;

            NGameObject.NControl.EliteDungeonClear control = fieldObject.EliteDungeonClear.Control;
            control.Open(keepSecond, clearSecond, role, itemIndex0, itemIndex1, itemIndex2, itemIndex3, failReason);
        }

        /// <summary>
        /// Untyped variant. It runs Field.LoadCompleteUI first, then repeats the typed callback's
        /// steps inline instead of calling it, without the assert, and ends by applying fonts. A
        /// change to one of these two callbacks needs the same change in the other.
        /// </summary>
        private void LoadCompleteEliteClear(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteEliteClear");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.LoadCompleteUI(obj, context);

            if (fieldObject.ReviveLimitPopup != null)
                fieldObject.ReviveLimitPopup.Control.Close();

            // 이펙트변경 작업
            fieldObject.MainInterface.Control.FinishEffect.DeleteAllTexture();
            fieldObject.MainInterface.Control.FinishEffect.gameObject.SetActive(false);
            fieldObject.MainInterface.Control.SceneEffect.DeleteAllTexture();
            fieldObject.MainInterface.Control.SceneEffect.gameObject.SetActive(false);

            uint keepSecond = fieldObject.EliteDungeonClear.keepSecond;
            uint clearSecond = fieldObject.EliteDungeonClear.clearSecond;
            uint role = fieldObject.EliteDungeonClear.role;
            int itemIndex0 = fieldObject.EliteDungeonClear.itemIndex0;
            int itemIndex1 = fieldObject.EliteDungeonClear.itemIndex1;
            int itemIndex2 = fieldObject.EliteDungeonClear.itemIndex2;
            int itemIndex3 = fieldObject.EliteDungeonClear.itemIndex3;
            uint failReason = fieldObject.EliteDungeonClear.failReason;

            NGameObject.NControl.EliteDungeonClear control = fieldObject.EliteDungeonClear.Control;
            control.Open(keepSecond, clearSecond, role, itemIndex0, itemIndex1, itemIndex2, itemIndex3, failReason);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(fieldObject.EliteDungeonClear.Control);
        }


        #endregion
        
        #region 던전

        /// <summary>
        /// Only raises ChangeWarpState on the user's World property; no UI changes here.
        /// </summary>
        public void OnEliteMapInfo()
        {
            Logic.NFeature.NProperty.World world = Logic.Static.Entity.User.Property.World;
            world.ChangeWarpState = true;            
        }


        /// <summary>
        /// Reports a warp opening or closing as a system message, and shows nothing when notify is
        /// false. The logic-side warp row is found by warpIndex, and its pair is the client row
        /// that holds the display name.
        /// </summary>
        public void OnChangeWarpState(int warpIndex, bool warpState, bool notify)
        {
            if (notify == false)
                return;

            Warp.Flyweight warpFlyweight = Warp.Static.Instance.Container.SearchIndex(warpIndex);
            ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight warp = warpFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight;

            if (warpState)
            {
                // By default, the destination place and its name come from the warp row itself.
                World.BinaryFlyweight curWorld = warpFlyweight.FromPlace.Flyweight.World;
                Place.Flyweight portalPlace = warpFlyweight.ToPlace.Flyweight;
                string placeName = warp.ToPlaceName.Value;

                // 앞차몬스터 원정대의 경우 포탈 후보가 여러개일 수 있으므로 이를 고려한다.
                string portalPlaceName = string.Empty;
                // When Portal returns a candidate place, that place and its returned name replace
                // both defaults.
                Place.Flyweight candidatePlace = NGameProcess.NField.NFunction.Portal.CheckPortalToPlaceANndGetName(warpFlyweight, out portalPlaceName);
                if (candidatePlace != null)
                {
                    portalPlace = candidatePlace;
                    placeName = portalPlaceName;
                }


                // In a QuestField world with a destination place, only a move into a different
                // world is announced, named after that world. Otherwise the destination place is
                // announced, unless the emigrater eType is ThemaDungeon, which shows nothing.
                if (curWorld.Emigrater.Type.Type.Equals("QuestField") && portalPlace != null)
                {
                    // The next world comes from the destination place's logic row, whose pair is
                    // the client row.
                    ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight nextWorld = portalPlace.World.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                    // curWorld is a logic row and nextWorld a client row, so the comparison goes
                    // through nextWorld.Logic.
                    if (curWorld != nextWorld.Logic)
                    {
                        ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("QuestField_OpenWarp");
                        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("QuestField_OpenWarp");
                        string worldName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(nextWorld.WorldName);
                        string langFormat = langFlyweight.Msg.Value;
                        string langMsg = string.Format(langFormat, worldName);
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
                    }
                }
                else if (curWorld.Emigrater.eType != World.BinaryFlyweight.TEmigrater.EType.ThemaDungeon)
                {
                    // Shares the code "Elite_OpenWarp" between the system-message and language
                    // lookups, as every notice in this class does.
                    ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_OpenWarp");
                    ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_OpenWarp");
                    // \\n을 공백으로 대체
                    string place = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(placeName);
                    // "\\n" here is the two characters backslash and n, not a newline, so only
                    // that literal sequence in the localized text turns into a space.
                    place = place.Replace("\\n", " ");
                    string langFormat = langFlyweight.Msg.Value;
                    string langMsg = string.Format(langFormat, place);
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
                }
            }
            else
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_CloseWarp");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_CloseWarp");
                // A closing notice always uses the warp's own ToPlaceName; the portal candidate
                // lookup applies only to openings.
                string place = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(warp.ToPlaceName.Value);
                place = place.Replace("\\n", " ");
                string langFormat = langFlyweight.Msg.Value;
                string langMsg = string.Format(langFormat, place);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
            }
        }


        /// <summary>
        /// Closes the revive-limit popup if it exists; nothing else happens on a return to
        /// position.
        /// </summary>
        public void OnReturnPosition()
        {
            if (NGameObject.NObject.Static.Instance.Field.ReviveLimitPopup != null)
                NGameObject.NObject.Static.Instance.Field.ReviveLimitPopup.Control.Close();
        }

        #endregion

        #region 보상
        /// <summary>
        /// Handles the local player's choice of a basic reward card. It is ignored when the reward
        /// UI is absent or selectIndex is past the last card, for example index 4 with 4 cards. The
        /// check runs before the cast, so the int index is within CardList.
        /// </summary>
        public void OnBasicSelected(uint selectIndex)
        {
            Crittercism.LeaveBreadcrumb("GameElite.OnBasicSelected");
            if (NGameObject.NObject.Static.Instance.Field.EliteDungeonReward == null)
                return;
            NGameObject.NControl.NEliteDungeonReward.BasicSelect control = NGameObject.NObject.Static.Instance.Field.EliteDungeonReward.Control.BasicSelect;
            if (selectIndex >= control.CardList.Count)
                return;

            int index = (int)selectIndex;
            NGameObject.NControl.NEliteDungeonReward.RewardCard select = control.CardList[index];

            // Stops control.Sound if it is still playing, then plays the card-select effect
            // through the scene sound.
            if (!control.Sound.IsStop)
                control.Sound.Stop();
            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_CardSelect", true);
            NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

            User user = Logic.Static.Entity.User;
            // Marks the card with the local player's character name; OnBasicOtherSelected marks it
            // with another member's name instead.
            select.Selected(user.Property.Player.CharName);
        }

        /// <summary>
        /// Same checks as OnBasicSelected, but plays no sound and uses the supplied charName.
        /// </summary>
        public void OnBasicOtherSelected(uint selectIndex, string charName)
        {
            Crittercism.LeaveBreadcrumb("GameElite.OnBasicOtherSelected");
            if (NGameObject.NObject.Static.Instance.Field.EliteDungeonReward == null)
                return;
            NGameObject.NControl.NEliteDungeonReward.BasicSelect control = NGameObject.NObject.Static.Instance.Field.EliteDungeonReward.Control.BasicSelect;
            if (selectIndex >= control.CardList.Count)
                return;

            int index = (int)selectIndex;
            NGameObject.NControl.NEliteDungeonReward.RewardCard select = control.CardList[index];

            select.Selected(charName);
        }

        /// <summary>
        /// Starts the basic card reveal and does nothing without the reward UI. The clear screen is
        /// unloaded and its field nulled first, which also lets OpenEliteClear load it again later.
        /// </summary>
        public void OnBasicReward()
        {
            Crittercism.LeaveBreadcrumb("GameElite.OnBasicReward");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonReward == null)
                return;

            //< 이전 UI도 client event로만 동작
            if (fieldObject.EliteDungeonClear != null)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeonClear>.Unload(fieldObject.EliteDungeonClear);
                fieldObject.EliteDungeonClear = null;
            }

            fieldObject.EliteDungeonReward.Control.BasicSelectedCardStart();
        }

        public void OnOneMoreRewardStart(uint remainTick)
        {
            // Opens the extra-reward prompt with remainTick passed through unchanged, and is
            // ignored without the reward UI.
            Crittercism.LeaveBreadcrumb("GameElite.OnBasicReward");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonReward == null)
                return;

            fieldObject.EliteDungeonReward.Control.OneMoreOpen(remainTick);
        }

        public void OnOneMoreRewardFail()
        {
            // Hides the extra-reward popup by deactivating its GameObject; nothing is unloaded.
            Crittercism.LeaveBreadcrumb("GameElite.OnOneMoreRewardFail");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonReward == null)
                return;

            fieldObject.EliteDungeonReward.Control.OneMorePopup.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts the extra card reveal. Unlike the basic selection, there is no range check here,
        /// so selectIndex reaches the control as received.
        /// </summary>
        public void OnOneMoreReward(uint selectIndex)
        {
            Crittercism.LeaveBreadcrumb("GameElite.OnOneMoreReward");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonReward == null)
                return;

            fieldObject.EliteDungeonReward.Control.OneMoreSelectedCardStart(selectIndex);
        }

        #endregion

        #region 방
        /// <summary>
        /// Switches the open waiting room to public mode with a new waitSecond. It reads
        /// Field.EliteWaitRoom and its Control without null checks, so the room must already be
        /// loaded.
        /// </summary>
        public void OnRoomChange(uint waitSecond)
        {
            // This Notify overload takes a language code directly instead of a formatted message
            // and type.
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Elite_ChangePublicRoom");

            NGameObject.NControl.EliteWaitRoom control = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.Control;
            control.OpenPublicRoom(false, NGameObject.NObject.Static.Instance.Field.EliteWaitRoom.master, waitSecond);
        }
        #endregion

        #region 초대
        /// <summary>
        /// Like OnRefuse, it sends the formatted text both to the on-screen notice and to the chat
        /// log as a system line.
        /// </summary>
        public void OnInvite(string charName)
        {
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_InviteUser");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_InviteUser");
            string langFormat = langFlyweight.Msg.Value;
            string langMsg = string.Format(langFormat, charName);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);

            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(langMsg);
        }

        /// <summary>
        /// Builds the invitation notice from the inviter's name as {0} and the elite's localized
        /// name as {1}. It then replaces the chat invite entry for worldHandle, passing the
        /// character number, elite index, infra index and world handle and frame along to chat.
        /// </summary>
        public void OnInvited(ulong charNo, string charName, int eliteIndex,
                             uint worldHandle, uint worldFrame, ushort localInfraIndex)
        {
            // The logic elite row is found by eliteIndex, and its pair is the client row that
            // holds the name code.
            Logic.NTable.NFlyweight.NWorld.Elite.Flyweight flyweight = Logic.NTable.NFlyweight.NWorld.Elite.Static.Instance.Container.SearchIndex(eliteIndex);
            ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight elite = flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight;
            string eliteName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(elite.NameCode.Value);
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_InvitedDungeon");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_InvitedDungeon");
            string langFormat = langFlyweight.Msg.Value;
            string langMsg = string.Format(langFormat, charName, eliteName);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);

            NGameProcess.NField.NFunction.NChat.Chat.EliteInviteRemove(worldHandle);
            NGameProcess.NField.NFunction.NChat.Chat.AddEliteInvite(charNo, charName, eliteName, eliteIndex, localInfraIndex, worldHandle, worldFrame);
        }

        public void OnRefuse(string charName)
        {
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_RefuseInvitation");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_RefuseInvitation");
            string langFormat = langFlyweight.Msg.Value;
            string langMsg = string.Format(langFormat, charName);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);

            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(langMsg);
        }

        /// <summary>
        /// Sends the accept request built from the invite data stored on the user; no local state
        /// changes here.
        /// </summary>
        public void OnAcceptAway()
        {
            User user = Logic.Static.Entity.User;
            Logic.NFeature.NProperty.Elite.InviteData invite = user.Property.Elite.GetInviteData;
            Logic.NPerform.NGame.NElite.CQ_Accept.Send(invite.ToInfraIndex, invite.WorldHandle, invite.WorldFrame);
        }

        /// <summary>
        /// Finishes an accepted invitation: closes the on-screen keyboard, resets the cash revive
        /// count from the invited elite's table row, then releases the invite. EliteIndex is read
        /// before ReleaseInvite runs.
        /// </summary>
        public void OnAccept()
        {
            NGameProcess.NStatic.Keyboard.Close();

            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            User user = Logic.Static.Entity.User;
            int eliteIndex = user.Property.Elite.GetInviteData.EliteIndex;
            Logic.NTable.NFlyweight.NWorld.Elite.Flyweight eliteFlyweight = Logic.NTable.NFlyweight.NWorld.Elite.Static.Instance.Container.SearchIndex(eliteIndex);
            user.Property.Elite.InitCashReviveCount(eliteFlyweight);
            user.Property.Elite.ReleaseInvite();
        }
        #endregion

        #region 채팅
        public void OnNotify(string languageCode)
        {
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageCode);
        }

        /// <summary>
        /// Reports the kill count as {0} and the total as {1}: for example, killCount 12 and
        /// maxCount 20 fill the format with 12 and then 20.
        /// </summary>
        public void OnDeadDummyCountNotify(uint maxCount, uint killCount)
        {
            UnityEngine.Color color = UnityEngine.Color.blue;
            uint value = 5;
            if (value >= maxCount - killCount)
                color = UnityEngine.Color.green;
            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_NotifyKillCount");
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_NotifyKillCount");
            string langFormat = langFlyweight.Msg.Value;
            string langMsg = string.Format(langFormat, killCount, maxCount);
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
            
        }

        /// <summary>
        /// Announces a departure, choosing the message by whether the leaver was the master. Only
        /// when the master left and the local user's handle equals nextMasterHandle does it pass
        /// mastership to this client. Even then, the wait room must be loaded, enabled and in
        /// public mode; otherwise nothing changes.
        /// </summary>
        public void OnLeave(bool master, string charName, uint waitSecond, uint nextMasterHandle)
        {
            bool nextMaster = false;

            if (master)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_BreakRoomLeaveRoomMaster");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_BreakRoomLeaveRoomMaster");
                string langFormat = langFlyweight.Msg.Value;
                string langMsg = string.Format(langFormat, charName);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);

                // Comparing handles is how this client learns that it is the new master; other
                // members only see the notice.
                uint handle = Logic.Static.Entity.User.Handle;
                if (handle == nextMasterHandle)
                    nextMaster = true;
            }
            else
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Elite_LeaveUser");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight langFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Elite_LeaveUser");
                string langFormat = langFlyweight.Msg.Value;
                string langMsg = string.Format(langFormat, charName);
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(langMsg, sysMsgFlyweight.MessageType.Flyweight);
            }

            if (false == nextMaster)
                return;

            NGameObject.NObject.NField.NControl.EliteWaitRoom controlObject = NGameObject.NObject.Static.Instance.Field.EliteWaitRoom;
            if (controlObject == null || controlObject.Control == null)
                return;

            // A loaded but disabled control, or one showing the private room, keeps its current
            // state.
            if (controlObject.Control.IsEnabled() == false)
                return;

            if (controlObject.Control.PublicRoom.enabled == false)
                return;

            controlObject.Control.ChangeMaster(waitSecond);
        }
        #endregion

        #region 화면 연출
        public void OnEffect(byte index)
        {
            // Forwards index to EliteEffect.PlayAnim with no range check.
            NGameProcess.NField.NFunction.NEliteDungeon.EliteEffect.PlayAnim(index);
        }

        #endregion
        
        #region 말풍선
        /// <summary>
        /// Shows a localized line above the agent with this handle. Unknown handles are ignored,
        /// and agents with a null ChatBalloonNew show nothing.
        /// </summary>
        public void OnChatBubble(uint handle, string languageCode)
        {
            string langMsg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);

            // The logic agent is looked up by handle, and its Pair is the field object that owns
            // the balloon.
            Logic.NFeature.IAgent agent = Logic.NFeature.NAgent.Static.Container.Search(handle);
            if (agent == null)
                return;

            NGameObject.NObject.NField.Agent objectAgent = agent.Pair as NGameObject.NObject.NField.Agent;
            if (objectAgent.ChatBalloonNew != null)
            {
                // The display time is the ChatShowTime of the agent's job row divided by 1000
                // before it goes to ShowBubble.
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyoweiht = (objectAgent.LogicAgent.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight);
                NGameProcess.NField.NFunction.NChat.Chat.ShowBubble(objectAgent, langMsg, jobFlyoweiht.ChatShowTime.Value / 1000);
            }
        }

        #endregion

        #region 사마귀 변경

        /// <summary>
        /// Loads the start banner once; while EliteDungeonStart is non-null, the request is
        /// skipped.
        /// </summary>
        public void OnZakumStart()
        {
			Crittercism.LeaveBreadcrumb("GameElite.OnZakumStart");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonStart != null)
                return;
            fieldObject.EliteDungeonStart = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeonStart>.Load(LoadCompleteZakumStart);
        }

        /// <summary>
        /// Typed callback. It disables the control, plays the start animation and sound, then sets
        /// ZakumStartCloseTick to 3000 past the current server tick, so 120,000 becomes 123,000.
        /// </summary>
        private void LoadCompleteZakumStart(NGameObject.NObject.NField.NControl.EliteDungeonStart objectControl)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteZakumStart");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == fieldObject.EliteDungeonStart);

            fieldObject.EliteDungeonStart.Control.Enable(false);
            fieldObject.EliteDungeonStart.Control.Start.PlayAnim("EliteDungeonNewStart");

            NBase.NObject.NFlyweight.Asset directLightSnd = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Guild01_01Zakum_0_Fight", true);
            // The sound plays under the key "ZakumStart", with 1000 passed as the third argument.
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(directLightSnd, "ZakumStart", 1000);

            NGameObject.NObject.Static.Instance.Field.GuildAgit.ZakumStartCloseTick = Logic.Static.Entity.ServerTick + 3000UL;
        }

        /// <summary>
        /// Untyped variant. It repeats the typed steps after Field.LoadCompleteUI, without the
        /// assert, so both callbacks must change together.
        /// </summary>
        private void LoadCompleteZakumStart(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteZakumStart2");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.LoadCompleteUI(obj, context);

            fieldObject.EliteDungeonStart.Control.Enable(false);
            fieldObject.EliteDungeonStart.Control.Start.PlayAnim("EliteDungeonNewStart");

            NBase.NObject.NFlyweight.Asset directLightSnd = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Guild01_01Zakum_0_Fight", true);
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(directLightSnd, "ZakumStart", 1000);

            NGameObject.NObject.Static.Instance.Field.GuildAgit.ZakumStartCloseTick = Logic.Static.Entity.ServerTick + 3000UL;
        }
        #endregion

        #region 사마귀 승리

        /// <summary>
        /// Loads the win banner once; while EliteDungeonWin is non-null, the request is skipped.
        /// </summary>
        public void OnZakumFinish()
        {
			Crittercism.LeaveBreadcrumb("GameElite.OnZakumFinish");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            if (fieldObject.EliteDungeonWin != null)
                return;
            fieldObject.EliteDungeonWin = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeonWin>.Load(LoadCompleteZakumFinish);
        }

        /// <summary>
        /// Typed callback mirroring the start banner, with the win animation and sound, and
        /// ZakumFinishCloseTick set 3000 past the server tick.
        /// </summary>
        private void LoadCompleteZakumFinish(NGameObject.NObject.NField.NControl.EliteDungeonWin objectControl)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteZakumFinish1");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == fieldObject.EliteDungeonWin);

            fieldObject.EliteDungeonWin.Control.Enable(false);
            fieldObject.EliteDungeonWin.Control.Win.PlayAnim("EliteDungeonWin");

            NBase.NObject.NFlyweight.Asset directLightSnd = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Guild01_01Zakum_0_Win", true);
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(directLightSnd, "ZakumWin", 1000);

            NGameObject.NObject.Static.Instance.Field.GuildAgit.ZakumFinishCloseTick = Logic.Static.Entity.ServerTick + 3000UL;
        }

        /// <summary>
        /// Untyped variant. It repeats the typed win steps after Field.LoadCompleteUI, without the
        /// assert.
        /// </summary>
        private void LoadCompleteZakumFinish(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
			Crittercism.LeaveBreadcrumb("GameElite.LoadCompleteZakumFinish2");
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;
            fieldObject.LoadCompleteUI(obj, context);

            fieldObject.EliteDungeonWin.Control.Enable(false);
            fieldObject.EliteDungeonWin.Control.Win.PlayAnim("EliteDungeonWin");

            NBase.NObject.NFlyweight.Asset directLightSnd = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Guild01_01Zakum_0_Win", true);
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(directLightSnd, "ZakumWin", 1000);

            NGameObject.NObject.Static.Instance.Field.GuildAgit.ZakumFinishCloseTick = Logic.Static.Entity.ServerTick + 3000UL;
        }
        #endregion

    }
}
