namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// Party requests to the server and the party popup (join options without a party, supervise
    /// options with one). The popup lives in Field.PartyPopup; null means it is closed.
    /// </summary>
    public static class Party
    {
        /// <summary>
        /// 파티 그룹 목록 요청 (월드맵의 선택된 월드 그룹).
        /// </summary>
        public static void Request_PartyListGroup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight group = field.FieldMap.FocusGroup;
            // Without a focused group the player's own world group is asked for.
            if (null == group)
                group = Logic.Static.Entity.User.Property.World.Flyweight.WorldGroup;
            if (null == group)
                return;

            Logic.NPerform.NGame.NWorld.QA_ReadPartyListGroup.Send((ushort)Logic.NProtocol.NState.NRun.NWorld.SN_ReadPartyListGroup.EType.WorldGroup, group.Index.Value);
        }

        /// <summary>
        /// 그룹장의 파티원 목록 요청.
        /// </summary>
        public static void Request_PartyList(ulong leaderCharNo)
        {
            Logic.NPerform.NGame.NUser.QA_ReadPartyUserList.Send(leaderCharNo);
        }

        /// <summary>
        /// 자동 모집 설정. The server answers with the party state notice, which shows the message.
        /// </summary>
        public static void AutomaticRecruit(bool mode)
        {
            Logic.NPerform.NGame.NParty.QA_AutomaticRecruit.Send(mode);
        }

        /// <summary>
        /// 자동 참여 설정.
        /// </summary>
        public static void AutomaticJoin(bool mode)
        {
            Logic.NPerform.NGame.NParty.QA_AutomaticJoin.Send(mode);
        }

        /// <summary>
        /// Asks for the parties that can be joined in the current world, with the wanted auto-join
        /// state; the reply sets the auto-join state and starts the join check.
        /// </summary>
        public static void CheckJoinPossibleParty(bool mode)
        {
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;
            Logic.NPerform.NGame.NWorld.QA_ReadPartyListGroup.Send((ushort)Logic.NProtocol.NState.NRun.NWorld.SN_ReadPartyListGroup.EType.World, world.Index, mode);
        }

        /// <summary>
        /// 혼자인 파티 만들기 (자동 모집 없이, 현재 경험치 분배 설정으로).
        /// </summary>
        public static void MakeSingleParty()
        {
            Logic.NPerform.NGame.NParty.QA_Create.Send(false, Logic.Static.Entity.User.Property.Player.PartyExp);
        }

        /// <summary>
        /// Runs after the roster changed: stamps the check time and redraws the party panel, whose
        /// slots show how long each resting member has rested.
        /// </summary>
        public static void PartyRestCheck()
        {
            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
            if (null == party)
                return;

            party.RestCheckTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The roster can arrive before the field's main interface is loaded.
            if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
                return;

            NUI.NMainInterface.PartyPanel.UpdatePanel();
        }

        /// <summary>
        /// 파티 팝업 열기. Only one popup at a time; a second request while it is loaded is dropped.
        /// </summary>
        public static void PartyPopupCreate()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.PartyPopup)
                return;

            field.PartyPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PartyPopup>.Load(LoadCompletePartyPopup);
        }

        private static void LoadCompletePartyPopup(NGameObject.NObject.NField.NControl.PartyPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.PartyPopup);

            NGameObject.NControl.PartyPopup control = objectControl.Control;
            control.InfoButton.Handler = new NHandler.NControl.NParty.PartyPopup.Info();
            control.InviteButton.Handler = new NHandler.NControl.NParty.PartyPopup.Invite();
            control.AutoInviteButton.Handler = new NHandler.NControl.NParty.PartyPopup.AutoInvite();
            control.AutoInviteOffButton.Handler = new NHandler.NControl.NParty.PartyPopup.AutoInviteOff();
            control.FindButton.Handler = new NHandler.NControl.NParty.PartyPopup.Find();
            control.AutoJoinButton.Handler = new NHandler.NControl.NParty.PartyPopup.AutoJoin();
            control.AutoJoinOffButton.Handler = new NHandler.NControl.NParty.PartyPopup.AutoJoinOff();
            control.CloseButton.Handler = new NHandler.NControl.NParty.PartyPopup.Close();

            // With a party the supervise options are shown, without one the join options.
            if (NUI.NMainInterface.PartyPanel.IsJoining())
                control.Open(NGameObject.NControl.PartyPopup.PType.Supervise);
            else
                control.Open(NGameObject.NControl.PartyPopup.PType.Join);
        }

        /// <summary>
        /// Shows the part of the popup for the type, with the auto buttons matching the player's
        /// current auto-recruit and auto-join states.
        /// </summary>
        public static void PartyPopupOpen(NGameObject.NControl.PartyPopup.PType type)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.PartyPopup)
                return;

            NGameObject.NControl.PartyPopup control = field.PartyPopup.Control;
            var player = Logic.Static.Entity.User.Property.Player;

            control.PopupType = type;
            control.PartyJoin.SetActive(NGameObject.NControl.PartyPopup.PType.Join == type);
            control.PartySupervise.SetActive(NGameObject.NControl.PartyPopup.PType.Supervise == type);

            if (NGameObject.NControl.PartyPopup.PType.Supervise == type)
            {
                // Only the leader (a party without another leader) may change auto-recruit.
                bool leader = (null == player.Party || null == player.Party.Leader);
                control.AutoInviteDisable.SetActive(!leader);
                control.AutoInviteButton.gameObject.SetActive(leader && !player.AutoInvite);
                control.AutoInviteOffButton.gameObject.SetActive(leader && player.AutoInvite);
                control.AutoInviteOnText.SetActive(player.AutoInvite);
                control.AutoInviteOffText.SetActive(!player.AutoInvite);
            }
            else
            {
                control.AutoJoinButton.gameObject.SetActive(!player.AutoJoin);
                control.AutoJoinOffButton.gameObject.SetActive(player.AutoJoin);
            }

            control.Enable();
        }
    }
}
