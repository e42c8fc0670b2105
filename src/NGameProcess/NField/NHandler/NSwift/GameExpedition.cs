using ChatData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using NObject = NGameObject.NObject;
using NUI = NGameProcess.NField.NFunction.NUI;
using Chat = NGameProcess.NField.NFunction.NChat.Chat;
using Loader = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionRankingPopup>;
using ExpeditionFunction = NGameProcess.NField.NFunction.NExpedition.Expedition;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Receives expedition events: the info popup, the waiting room, the ranking popup, the
    /// in-dungeon timer, notices and effects, invitations and error popups.
    /// </summary>
    internal class GameExpedition : Logic.NEvent.IGameExpedition
    {
        public GameExpedition()
        {

        }

        /// <summary>
        /// The waiting room control once it has loaded, else null.
        /// </summary>
        private static NGameObject.NControl.ExpeditionWaitRoom WaitRoomControl()
        {
            var field = NObject.Static.Instance.Field;
            if (null == field || null == field.ExpeditionWaitRoom)
                return null;
            return field.ExpeditionWaitRoom.Control;
        }

        public void OnEnterMessage(string charName, int userCount)
        {
            NUI.SystemMessage.Notify("Expedition_EnterUser", charName);

            var control = WaitRoomControl();
            if (null == control)
                return;
            NObject.Static.Instance.Field.ExpeditionWaitRoom.userCount = userCount;
            control.TextUserCounting.SetText(userCount);
        }

        /// <summary>
        /// The player named as the next master takes the master view of the room.
        /// </summary>
        public void OnLeaveMessage(long nextMasterCharNo, string charName, int userCount)
        {
            NUI.SystemMessage.Notify("Expedition_LeaveUser", charName);

            var control = WaitRoomControl();
            if (null == control)
                return;
            var waitRoom = NObject.Static.Instance.Field.ExpeditionWaitRoom;
            waitRoom.userCount = userCount;
            waitRoom.masterCharNo = (ulong)nextMasterCharNo;
            control.TextUserCounting.SetText(userCount);

            if ((ulong)nextMasterCharNo == Logic.Static.Entity.User.Property.Player.CharNo)
                control.ChangeMaster();
        }

        /// <summary>
        /// The expedition table has been refreshed: the hot times are rebuilt and the info popup is
        /// opened, or redrawn when it is open.
        /// </summary>
        public void OnInfo()
        {
            var field = NObject.Static.Instance.Field;
            if (null != field.Expedition && null == field.Expedition.Control)
                return;

            ExpeditionFunction.HotTimeListUpdate();
            NObject.NField.NControl.Expedition.Open();
        }

        public void OnCloseExpeditionPopup()
        {
            ExpeditionFunction.OnOpenInfoClose();
        }

        /// <summary>
        /// durationTick is in milliseconds; shake false ends a running shake.
        /// </summary>
        public void OnCameraShake(bool shake, int durationTick, int leftMove, int rightMove, int topMove, int bottomMove)
        {
            if (shake)
                NGameProcess.NField.NFunction.Camera.Shake(durationTick / 1000.0f);
            else
                NGameProcess.NField.NFunction.Camera.ForceFinish(NObject.NField.Camera.ESort.Battle);
        }

        /// <summary>
        /// Slow motion with the scale and length of the TimeSlow table.
        /// </summary>
        public void OnTimeSlow(string dummyCode)
        {
            var slow = Logic.NTable.NFlyweight.NWorld.TimeSlow.Static.Instance.Flyweight;
            if (null == slow)
                return;
            NObject.Static.Instance.Field.TimeSlow.Enable(slow.timeScale, Logic.Static.Entity.ServerTick, slow.timeLength);
        }

        /// <summary>
        /// The expedition is cleared: a revive popup still open is closed (the play timer closes as the run is left).
        /// </summary>
        public void OnClear(int expeditionFlyweightIndex)
        {
            OnCloseExpeditionRevivePopup();
        }

        public void OnNotify(int showSecond, string languageCode, int countValue, int clockType, string bossName)
        {
            var field = NObject.Static.Instance.Field;
            if (null == field.MainInterface || null == field.MainInterface.Control)
                return;
            field.MainInterface.Control.ExpeditionNotify.SetNotify(showSecond, languageCode, countValue, (NGameObject.NControl.NMainInterface.ExpeditionNotify.ClockType)clockType, bossName);
        }

        public void OnCloseExpeditionRevivePopup()
        {
            var field = NObject.Static.Instance.Field;
            if (null != field.ExpeditionRevivePopup && null != field.ExpeditionRevivePopup.Control)
                field.ExpeditionRevivePopup.Control.Close();
        }

        /// <summary>
        /// Opens the ranking popup on the damage tab, or redraws its tab when it is open. same
        /// says the ranking did not change; the kept list is shown then.
        /// </summary>
        public void OnRankingOpen(bool same)
        {
            var field = NObject.Static.Instance.Field;
            if (null != field.ExpeditionRankingPopup)
            {
                if (null != field.ExpeditionRankingPopup.Control)
                    NGameProcess.NField.NFunction.NExpedition.Ranking.ChangeTab(field.ExpeditionRankingPopup.Control.eTab);
                return;
            }

            field.ExpeditionRankingPopup = Loader.Load(LoadCompleteRanking);
        }

        private void LoadCompleteRanking(NObject.NField.NControl.ExpeditionRankingPopup objectControl)
        {
            var field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ExpeditionRankingPopup);

            var control = objectControl.Control;
            control.Enable(true);
            control.Tab.Link(new NControl.NExpeditionRankingPopup.Tab());
            control.BtnClose.Handler = new NControl.NExpeditionRankingPopup.Close();
            NGameProcess.NField.NFunction.NExpedition.Ranking.ChangeTab(NGameObject.NControl.ExpeditionRankingPopup.ETab.Damage);
        }

        /// <summary>
        /// The ranker views are kept for the info popup, which is redrawn while open.
        /// </summary>
        public void OnRankerRefreash(int ranking)
        {
            ExpeditionFunction.OnRefreshDungeonInfo(true);
        }

        /// <summary>
        /// The info and entry popups give way to the waiting room.
        /// </summary>
        public void OnWaitRoomOpen(bool privateRoom, ulong masterCharNo, int userCount)
        {
            ExpeditionFunction.OnOpenInfoClose();
            ExpeditionFunction.OnEnterPopupClose();
            NObject.NField.NControl.ExpeditionWaitRoom.Open(privateRoom, masterCharNo, userCount);
        }

        /// <summary>
        /// The private room has become public.
        /// </summary>
        public void OnRoomChange()
        {
            NUI.SystemMessage.Notify("Expedition_ChangePublicRoom");

            var control = WaitRoomControl();
            if (null == control)
                return;
            bool master = NObject.Static.Instance.Field.ExpeditionWaitRoom.masterCharNo == Logic.Static.Entity.User.Property.Player.CharNo;
            control.OpenPublicRoom(false, master);
        }

        public void OnTimeExtend(uint startCountdownSec)
        {
            var control = WaitRoomControl();
            if (null == control)
                return;
            control.PublicRoom.SetCountDown((int)startCountdownSec);
            control.PublicRoom.TextBtnSecond.SetText(startCountdownSec.ToString());
        }

        public void OnExpeditionTimeLimitOpen(System.DateTime endTime)
        {
            var field = NObject.Static.Instance.Field;
            if (null == field.MainInterface || null == field.MainInterface.Control)
                return;
            field.MainInterface.Control.ExpeditionTimer.Open(endTime);
        }

        /// <summary>
        /// The time limit ran out: the timer closes and the fail popup opens.
        /// </summary>
        public void OnTimeOver()
        {
            var field = NObject.Static.Instance.Field;
            if (null != field.MainInterface && null != field.MainInterface.Control)
                field.MainInterface.Control.ExpeditionTimer.Close();
            OnCloseExpeditionRevivePopup();
            NObject.NField.NControl.ExpeditionFailPopup.Open();
        }

        public void OnRefuse(string charName)
        {
            NUI.SystemMessage.Notify("Expedition_RefuseInvitation", charName);
        }

        /// <summary>
        /// Error 0 means the invitation went out.
        /// </summary>
        public void OnInvite(uint error, string charName)
        {
            if (0 == error)
                NUI.SystemMessage.Notify("Expedition_InviteUser", charName);
            else
                NGameProcess.NField.NFunction.NotifyServerMessage.FailMessage(error);
        }

        /// <summary>
        /// Kept in the chat and offered by the quick chat; accepting sends QA_Accept, refusing CN_Refuse.
        /// </summary>
        public void OnInvited(ulong charNo, string charName, long expeditionNo, int expeditionIndex, int modeIndex, ushort localInfraIndex)
        {
            ChatData chatData = new ChatData();
            chatData.Type = NGameObject.NControl.NChat.Type.ExpeditionInvite;
            chatData.CharNo = charNo;
            chatData.Name = charName;
            chatData.ExpeditionInvite.ExpeditionIndex = expeditionIndex;
            chatData.ExpeditionInvite.ModeIndex = modeIndex;
            chatData.ExpeditionInvite.ExpeditionNo = expeditionNo;
            chatData.ExpeditionInvite.InfraIndex = localInfraIndex;
            Chat.Add(chatData);
            // The quick chat offers its accept and refuse.
            NObject.Static.Instance.Field.Chat.Control.QuickChat.SetEnable(chatData);
        }

        /// <summary>
        /// The restriction popup shows the message of the result code.
        /// </summary>
        public void OnErrorMessage(uint result)
        {
            var field = NObject.Static.Instance.Field;
            if (null != field.ExpeditionRestrictionPopup)
                return;

            field.ExpeditionRestrictionPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.ExpeditionRestrictionPopup>.Load(LoadCompleteRestriction);
            field.ExpeditionRestrictionPopup.errorCode = result;
        }

        private void LoadCompleteRestriction(NObject.NField.NControl.ExpeditionRestrictionPopup objectControl)
        {
            var field = NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ExpeditionRestrictionPopup);

            var control = objectControl.Control;
            string messageKey = string.Format("0x{0}", objectControl.errorCode.ToString("X8"));
            control.textMessage.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(messageKey));
            control.btnOK.Handler = new NControl.NExpeditionRestrictionPopup.BtnOk();
            control.Enable(true);
        }

        /// <summary>
        /// success opens the info popup; otherwise the expedition is not open and its popup says so.
        /// </summary>
        public void OnOpenInfo(uint level, bool success)
        {
            if (success)
            {
                NObject.NField.NControl.Expedition.Open();
                return;
            }

            var field = NObject.Static.Instance.Field;
            if (null != field.ExpeditionNotOpenPopup)
                return;
            field.ExpeditionNotOpenPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NObject.NField.NControl.ExpeditionNotOpenPopup>.Load(LoadCompleteNotOpen);
        }

        private void LoadCompleteNotOpen(NObject.NField.NControl.ExpeditionNotOpenPopup objectControl)
        {
            var control = objectControl.Control;
            control.BtnConfirm.Handler = new NControl.NExpeditionNotOpenPopup.BtnConfirm();
            control.Enable(true);
        }
    }
}
