/*
 * Holds the packet dispatch tables for the run state of a client protocol state machine and
 * handles that state's incoming packets, connection close and user deserialization. The
 * constructor fills two lookup tables keyed by packet code. One maps codes to handler objects; the
 * other lists codes that are answered only by building and disposing a Code.Ack. OnPacket looks
 * each incoming reader's code up in those tables. OnClose tears down the shared
 * Logic.Static.Entity world state in one of two ways, chosen by whether the session is
 * reconnectable. DeserializeUser fills that same shared user and account from one reader, in a
 * fixed order the incoming stream must match.
 */
namespace Logic.NProtocol.NState
{
    /// <summary>
    /// Each Run instance builds its own copy of both tables in its constructor, and every handler
    /// object is created once there and reused for every packet with its code. OnPacket returns
    /// null in every branch, while OnClose hands back Static.Init.
    /// </summary>
    internal class Run : IState
    {
        /// <summary>
        /// Codes that need no handler object. Key and value are the same code; only key membership
        /// is ever checked, through ContainsKey. The checks in insert and insertSimpleAck keep this
        /// key set disjoint from packetTree's.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, uint> simpleAckTree = new System.Collections.Generic.Dictionary<uint, uint>();
        /// <summary>
        /// Maps each handler's Code to the handler instance. The key is read from the object's own
        /// Code property, so a code written in the handler class decides where the handler lands,
        /// not where it is registered here.
        /// </summary>
        private System.Collections.Generic.Dictionary<uint, NRun.IPacket> packetTree = new System.Collections.Generic.Dictionary<uint, NRun.IPacket>();
        /// <summary>
        /// Registration order has no effect on lookup, because both tables are dictionaries. Order
        /// only decides which entry wins a clash: the first registration of a code is kept, and
        /// every later one with the same code, in either table, is reported through Trace.Fail and
        /// is not added. Short names such as SN_Leave, SN_Invite, QA_Open or SN_Clear recur in
        /// several namespaces below. They are separate types, and their Code values must still all
        /// differ.
        /// </summary>
        public Run()
        {
            // Handlers from the NRun.NAuction namespace, a mix of QA_ and SN_ classes. Like every
            // insert call here, each one constructs a fresh instance whose Code is read
            // immediately.
            insert(new NRun.NAuction.QA_AuctionOpen());
            insert(new NRun.NAuction.QA_CancelDeal());
            insert(new NRun.NAuction.QA_ItemSalesRegistration());
            insert(new NRun.NAuction.QA_PurchaseItem());
            insert(new NRun.NAuction.QA_ReceiveMoney());
            insert(new NRun.NAuction.QA_SearchSellItemDetail());
            insert(new NRun.NAuction.QA_SearchSellItemSummary());
            insert(new NRun.NAuction.QA_SearchTradeItem());
            insert(new NRun.NAuction.QA_TradeItemExtensionSpace());
            insert(new NRun.NAuction.QA_ItemSalesStandardPrice());
            insert(new NRun.NAuction.SN_AuctionItemSoldOut());
            // NRun.NDevelop handlers. Their codes share the same key space as every other group,
            // so they must not clash with any gameplay packet code registered before or after
            // them.
            insert(new NRun.NDevelop.SA_Command());
            insert(new NRun.NDevelop.SN_DevCommand());
            insert(new NRun.NDevelop.SN_DevShop());
            insert(new NRun.NDevelop.SN_Debug());
            insert(new NRun.NDevelop.SN_Cheat());
            insert(new NRun.NDevelop.SN_Monitor());
            insert(new NRun.NDevelop.SN_DevOptionAdd());
            insert(new NRun.NDevelop.SN_DevOptionClear());
            insert(new NRun.NDevelop.SN_DevConfig());
            insert(new NRun.NDevelop.SN_ExpeditionOpenTime());
            insert(new NRun.NDevelop.SN_UpgradeResult());
            insert(new NRun.NDevelop.SN_ReportRandomBox());
            insert(new NRun.NDevelop.SN_ReportGacha());
            insert(new NRun.NDevelop.SN_ThemaDungeonOpen());
            insert(new NRun.NDevelop.SN_ReportJewelCombine());
            insert(new NRun.NDevelop.SN_ReportJewelTransform());
            insert(new NRun.NDevelop.SN_AccountTimeRecordCommand());
            insert(new NRun.NDevelop.SN_ReportEventRoulette());
            insert(new NRun.NDevelop.SN_ServerTime());
            insert(new NRun.NDevelop.SN_ReportGoldApple());
            insert(new NRun.NDevelop.SN_GuildCheatAttendance());
            insert(new NRun.NDevelop.SN_DevelopEcho());
            // Two codes answered by a bare acknowledgement. OnPacket only reaches them if no
            // handler object was registered under the same code; if one was, this call reports
            // "Exist Packet Code" and is ignored.
            insertSimpleAck(0x100301A3);
            insertSimpleAck(0x100301A9);
            // NRun.NJoin handlers, registered right after the two simple-ack codes above.
            insert(new NRun.NJoin.QA_CreateCharacter());
            insert(new NRun.NJoin.QA_DeleteCharacter());
            insert(new NRun.NJoin.QA_BuyCharacterSlot());
            insert(new NRun.NJoin.SN_JoinField());
            insert(new NRun.NJoin.SN_StartEnableControl());
            insert(new NRun.NJoin.SN_Transaction());
            insert(new NRun.NJoin.SN_ChannelAway());
            insert(new NRun.NJoin.SN_AdjustCash());
            insert(new NRun.NJoin.SN_AdjustMoney());
            insert(new NRun.NJoin.SN_AdjustGoldLeaf());
            insert(new NRun.NJoin.SN_ShowBanner());
            insert(new NRun.NJoin.SN_Kick());
            insert(new NRun.NJoin.SN_BlockNickName());
            insert(new NRun.NJoin.SN_PreventMacro());
            insert(new NRun.NJoin.QA_ChangeCharacterName());
            insert(new NRun.NJoin.QA_CancelDeleteCharacter());
            // NRun.NResult handlers. Their codes go into packetTree in the same way as every other
            // group's.
            insert(new NRun.NResult.SN_AttackDamage());
            insert(new NRun.NResult.SN_CastingStart());
            insert(new NRun.NResult.SN_ChangeLevel());
            insert(new NRun.NResult.SN_BuffEnter());
            insert(new NRun.NResult.SN_BuffLeave());
            insert(new NRun.NResult.SN_BuffSync());
            insert(new NRun.NResult.SN_BuffAttackCounterChange());
            insert(new NRun.NResult.SN_EffectNoTarget());
            insert(new NRun.NResult.SN_EffectToTarget());
            insert(new NRun.NResult.SN_EffectWaveForm());
            insert(new NRun.NResult.SN_EffectFlash());
            insert(new NRun.NResult.SN_Experience());
            insert(new NRun.NResult.SN_Level());
            insert(new NRun.NResult.SN_Resource());
            insert(new NRun.NResult.SN_ReviveReserve());
            insert(new NRun.NResult.SN_UnbeatableCollide());
            insert(new NRun.NResult.SN_RemoveShotEffect());
            insert(new NRun.NResult.SN_EffectWaveShot());
            insert(new NRun.NResult.SN_DebugWaveShot());
            insert(new NRun.NResult.SN_ComboCount());
            // Three more acknowledgement-only codes. For instance, a packet whose code is
            // 0x100305A2 finds no entry in packetTree, is found in simpleAckTree, and is answered
            // by the Code.Ack construct and dispose in OnPacket.
            insertSimpleAck(0x100305A2);
            insertSimpleAck(0x100305A4);
            insertSimpleAck(0x100305A6);
            // NRun.NSkill handlers, followed by a run of acknowledgement-only codes.
            insert(new NRun.NSkill.SA_Buy());
            insert(new NRun.NSkill.SA_SetQuickSlot());
            insert(new NRun.NSkill.SA_Upgrade());
            insert(new NRun.NSkill.SN_ChangeTarget());
            insert(new NRun.NSkill.SN_SkipActivator());
            insert(new NRun.NSkill.SN_UseSkill());
            insert(new NRun.NSkill.SN_Initialize());
            insert(new NRun.NSkill.QA_RideEnter());
            insert(new NRun.NSkill.QA_RideLeave());
            insert(new NRun.NSkill.QA_Reset());
            insert(new NRun.NSkill.SN_UseImmortal());
            insert(new NRun.NSkill.SN_Aim());
            // Seven acknowledgement-only codes registered in a row. A repeat of any of them, here
            // or later, would trigger the "Exist SimpleAck Code" failure instead of being added
            // twice.
            insertSimpleAck(0x10030903);
            insertSimpleAck(0x10030904);
            insertSimpleAck(0x10030924);
            insertSimpleAck(0x1003090B);
            insertSimpleAck(0x1003090E);
            insertSimpleAck(0x10030910);
            insertSimpleAck(0x10030927);
            // NRun.NUser handlers, the largest group, with one simple-ack code placed among them.
            insert(new NRun.NUser.QA_EnterBeautyShop());
            insert(new NRun.NUser.QA_FriendDelete());
            insert(new NRun.NUser.QA_FriendRequest());
            insert(new NRun.NUser.QA_PurchaseStamina());
            insert(new NRun.NUser.QA_RefreshChannelList());
            // A single acknowledgement-only code placed among the NUser registrations. Its
            // position in this list has no effect on dispatch.
            insertSimpleAck(0x10030920);
            insert(new NRun.NUser.SN_CharView());
            insert(new NRun.NUser.SN_SuitView());
            insert(new NRun.NUser.QA_SearchNear());
            insert(new NRun.NUser.QA_SearchOffline());
            insert(new NRun.NUser.QA_FriendFollow());
            insert(new NRun.NUser.QA_OpenFriendFollow());
            insert(new NRun.NUser.QA_NickNameSearch());
            insert(new NRun.NUser.QA_Dropout());
            insert(new NRun.NUser.QA_SetupCharacter());
            insert(new NRun.NUser.QA_PetBuffSkillRegist());
            insert(new NRun.NUser.QA_PetBuffSkillRegistClear());
            insert(new NRun.NUser.QA_PetBuffSetSkillRegist());
            insert(new NRun.NUser.QA_PetBuffSetSkillRegistClear());
            insert(new NRun.NUser.QA_PetBuffItemRegist());
            insert(new NRun.NUser.QA_PetBuffItemRegistClear());
            insert(new NRun.NUser.QA_PetFeverRegist());
            insert(new NRun.NUser.QA_UseFreeStamina());
            insert(new NRun.NUser.SN_ChangeCharSlot());
            insert(new NRun.NUser.SN_ChangeCrystal());
            insert(new NRun.NUser.SN_UpdateStamina());
            insert(new NRun.NUser.SN_InitStaminaPurchaseInfo());
            insert(new NRun.NUser.SN_Friend());
            insert(new NRun.NUser.SN_FriendDelete());
            insert(new NRun.NUser.SN_FriendRefuse());
            insert(new NRun.NUser.SN_FriendMiniView());
            insert(new NRun.NUser.SN_FriendOffline());
            insert(new NRun.NUser.SN_FriendOnline());
            insert(new NRun.NUser.SN_FriendRequest());
            insert(new NRun.NUser.SN_EnableControl());
            insert(new NRun.NUser.SN_ReadLocation());
            insert(new NRun.NUser.SN_FriendChangeTicket());
            insert(new NRun.NUser.SN_FriendFollowAlarm());
            insert(new NRun.NUser.SN_FriendChangeWorld());
            insert(new NRun.NUser.SN_ChatAll());
            insert(new NRun.NUser.SN_ChatParty());
            insert(new NRun.NUser.SN_ChatWhisperNew());
            insert(new NRun.NUser.SN_ChatGuild());
            insert(new NRun.NUser.QA_TutorialSkip());
            insert(new NRun.NUser.QA_CustomizeShape());
            insert(new NRun.NUser.SN_Notify());
            insert(new NRun.NUser.QA_HpPotionUseRate());
            insert(new NRun.NUser.QA_MpPotionUseRate());
            insert(new NRun.NUser.SN_Attendent());
            insert(new NRun.NUser.SN_AttendanceDayAfterDay());
            insert(new NRun.NUser.SN_AttendanceNewSemester());
            insert(new NRun.NUser.SN_UpdateItemTeleport());
            insert(new NRun.NUser.SN_UpdateSkillPoint());
            insert(new NRun.NUser.SN_InsertTicket());
            insert(new NRun.NUser.SN_UpdateTicket());
            insert(new NRun.NUser.SN_NickNameSearchCharView());
            insert(new NRun.NUser.SN_NickNameSearchSuitView());
            insert(new NRun.NUser.QA_CheerupReward());
            insert(new NRun.NUser.SN_AttendanceComebackUser());
            insert(new NRun.NUser.SN_ComebackUser());
            insert(new NRun.NUser.SN_DecreaseIndividualCooltime());
            insert(new NRun.NUser.SN_CombackUserEvent());
            insert(new NRun.NUser.SN_UpdateBlessing());
            insert(new NRun.NUser.QA_StartSystemTutorial());
            insert(new NRun.NUser.SN_ReadPartyUserList());
            insert(new NRun.NUser.QA_PartyLeaderFollow());
            insert(new NRun.NUser.SN_HomingTarget());
            insert(new NRun.NUser.SN_UpdateAccountLimiter());
            insert(new NRun.NUser.SN_PetActionNotify());
            // Six acknowledgement-only codes placed after the NUser handlers.
            insertSimpleAck(0x100304A8);
            insertSimpleAck(0x10030409);
            insertSimpleAck(0x1003040D);
            insertSimpleAck(0x1003040E);
            insertSimpleAck(0x1003040F);
            insertSimpleAck(0x100304C9);
            // NRun.NWorld handlers begin here, with one more simple-ack code placed between the
            // first two.
            insert(new NRun.NWorld.QA_BuyFeverBuff());
            // Acknowledgement-only code between two NWorld handlers. Handlers inserted after it
            // must not use this code, or insert reports "Exist SimpleAck Code" and drops that
            // handler.
            insertSimpleAck(0x10030412);
            insert(new NRun.NWorld.SN_UseFeverBuff());
            insert(new NRun.NWorld.QA_StarForceFieldTeleport());
            insert(new NRun.NWorld.SA_CollideInHorizontal());
            insert(new NRun.NWorld.SA_CollideInVertical());
            insert(new NRun.NWorld.SA_PickStuff());
            insert(new NRun.NWorld.SN_PickStuff());
            insert(new NRun.NWorld.SA_Revive());
            insert(new NRun.NWorld.SA_Transfer());
            insert(new NRun.NWorld.SA_Warp());
            insert(new NRun.NWorld.SA_WarpTotem());
            insert(new NRun.NWorld.SA_NavigateWorldGroup());
            insert(new NRun.NWorld.SA_EmergencyLanding());
            insert(new NRun.NWorld.SN_Action());
            insert(new NRun.NWorld.SN_ActionBase());
            insert(new NRun.NWorld.SN_ActionBaseExtra());
            insert(new NRun.NWorld.SN_ActionBaseJump());
            insert(new NRun.NWorld.SN_ActionForceInitializeHorizon());
            insert(new NRun.NWorld.SN_ActionExtra());
            insert(new NRun.NWorld.SN_ActionDebug());
            insert(new NRun.NWorld.SN_ActionJump());
            insert(new NRun.NWorld.SN_ChangeBattlerData());
            insert(new NRun.NWorld.SN_ChangeFeverBuffPoint());
            insert(new NRun.NWorld.SN_ChangeShape());
            insert(new NRun.NWorld.SN_ChangeStatus());
            insert(new NRun.NWorld.SN_EnterAction());
            insert(new NRun.NWorld.SN_EnterShape());
            insert(new NRun.NWorld.SN_EnterStatus());
            insert(new NRun.NWorld.SN_Leave());
            insert(new NRun.NWorld.SN_Sync());
            insert(new NRun.NWorld.SN_PetEnterEffect());
            insert(new NRun.NWorld.SN_WarpPlace());
            insert(new NRun.NWorld.SN_WarpPosition());
            insert(new NRun.NWorld.SN_FinishNavigate());
            insert(new NRun.NWorld.SN_BroadcastAggro());
            insert(new NRun.NWorld.SN_MultiBossGauge());
            insert(new NRun.NWorld.SN_FXInDummy());
            insert(new NRun.NWorld.SN_FXPlace());
            insert(new NRun.NWorld.SN_FXPosition());
            insert(new NRun.NWorld.SN_UseWeatherEffect());
            insert(new NRun.NWorld.SN_SumHPGauge());
            insert(new NRun.NWorld.SN_ReadPartyListGroup());
            insert(new NRun.NWorld.SN_PartyJoinPossibleUserList());
            insert(new NRun.NWorld.SN_ResetMir());
            insert(new NRun.NWorld.SN_ComebackMir());
            insert(new NRun.NWorld.SN_ChangeBaseServantMotion());
            // NRun.NElite handlers. Several names here (SN_Leave, SN_Notify, SN_Invite) also
            // appear in other namespaces, and each needs a distinct Code.
            insert(new NRun.NElite.QA_OneMoreReward());
            insert(new NRun.NElite.QA_OneMoreRewardSelect());
            insert(new NRun.NElite.SA_QuickEnter());
            insert(new NRun.NElite.SA_CashRevive());
            insert(new NRun.NElite.SA_TimeExtend());
            insert(new NRun.NElite.SA_ReturnPosition());
            insert(new NRun.NElite.SA_SelectReward());
            insert(new NRun.NElite.SA_Create());
            insert(new NRun.NElite.SA_Start());
            insert(new NRun.NElite.SA_InviteGuilder());
            insert(new NRun.NElite.SA_RoomChange());
            insert(new NRun.NElite.SA_Accept());
            insert(new NRun.NElite.SA_OpenElite());
            insert(new NRun.NElite.SA_InviteFriend());
            insert(new NRun.NElite.SN_QuickEnter());
            insert(new NRun.NElite.SN_TimeExtend());
            insert(new NRun.NElite.SN_Clear());
            insert(new NRun.NElite.SN_SelectReward());
            insert(new NRun.NElite.SN_MapInfo());
            insert(new NRun.NElite.SN_ChangeWarpState());
            insert(new NRun.NElite.SN_Reward());
            insert(new NRun.NElite.SN_Invite());
            insert(new NRun.NElite.SN_RoomChange());
            insert(new NRun.NElite.SN_Refuse());
            insert(new NRun.NElite.SN_Notify());
            insert(new NRun.NElite.SN_OneMoreReward());
            insert(new NRun.NElite.SN_DeadDummyCountNotify());
            insert(new NRun.NElite.SN_Leave());
            insert(new NRun.NElite.SN_InitEliteTimeRecord());
            insert(new NRun.NElite.SN_InsertEliteTimeRecord());
            insert(new NRun.NElite.SN_UpdateEliteTimeRecord());
            insert(new NRun.NElite.SN_Effect());
            insert(new NRun.NElite.SN_ChatBubble());
            insert(new NRun.NElite.SN_ZakumStart());
            insert(new NRun.NElite.SN_ZakumFinish());
            insert(new NRun.NElite.SA_ItemRevive());
            // NRun.NExpedition handlers, with acknowledgement-only codes after QA_Accept and after
            // the group's end.
            insert(new NRun.NExpedition.QA_Info());
            insert(new NRun.NExpedition.QA_Revive());
            insert(new NRun.NExpedition.QA_ReviveCash());
            insert(new NRun.NExpedition.QA_RankingOpen());
            insert(new NRun.NExpedition.QA_RankerInfo());
            insert(new NRun.NExpedition.QA_ReviveItem());
            insert(new NRun.NExpedition.QA_Create());
            insert(new NRun.NExpedition.QA_QuickEnter());
            insert(new NRun.NExpedition.QA_InviteFriend());
            insert(new NRun.NExpedition.QA_InviteGuilder());
            insert(new NRun.NExpedition.QA_Accept());
            // Single acknowledgement-only code placed among the NExpedition registrations.
            insertSimpleAck(0x1003100D);
            insert(new NRun.NExpedition.SN_DeleteExpedition());
            insert(new NRun.NExpedition.SN_InsertExpedition());
            insert(new NRun.NExpedition.SN_UpdateExpedition());
            insert(new NRun.NExpedition.SN_CameraShake());
            insert(new NRun.NExpedition.SN_TimeSlow());
            insert(new NRun.NExpedition.SN_ExpeditionClear());
            insert(new NRun.NExpedition.SN_ExpeditionNotify());
            insert(new NRun.NExpedition.SN_EnterMessage());
            insert(new NRun.NExpedition.SN_LeaveMessage());
            insert(new NRun.NExpedition.SN_Invite());
            insert(new NRun.NExpedition.SN_TimeExtend());
            insert(new NRun.NExpedition.SN_RoomChange());
            insert(new NRun.NExpedition.SN_Refuse());
            insert(new NRun.NExpedition.SN_TimeLimitOpen());
            insert(new NRun.NExpedition.SN_TimeOver());
            // Four acknowledgement-only codes, registered before the NParty handlers.
            insertSimpleAck(0x10030704);
            insertSimpleAck(0x10030705);
            insertSimpleAck(0x10030706);
            insertSimpleAck(0x10030709);
            // NRun.NParty handlers, followed by the longest run of acknowledgement-only codes in
            // the constructor.
            insert(new NRun.NParty.SA_Accept());
            insert(new NRun.NParty.SA_Invite());
            insert(new NRun.NParty.SA_Leave());
            insert(new NRun.NParty.SN_ChangeLeader());
            insert(new NRun.NParty.SN_Guest());
            insert(new NRun.NParty.SN_Info());
            insert(new NRun.NParty.SN_Invite());
            insert(new NRun.NParty.SN_Leave());
            insert(new NRun.NParty.SN_Kick());
            insert(new NRun.NParty.SN_Update());
            insert(new NRun.NParty.SN_Refusal());
            insert(new NRun.NParty.SN_Final());
            insert(new NRun.NParty.SN_AutoParty());
            insert(new NRun.NParty.SN_Online());
            insert(new NRun.NParty.SN_Offline());
            insert(new NRun.NParty.SN_JoinRefusal());
            insert(new NRun.NParty.SA_JoinRequest());
            insert(new NRun.NParty.QA_AutomaticJoin());
            insert(new NRun.NParty.QA_AutomaticRecruite());
            insert(new NRun.NParty.SN_UserState());
            insert(new NRun.NParty.QA_UserState());
            insert(new NRun.NParty.QA_PartyExpType());
            insert(new NRun.NParty.SN_PartyState());
            // Eighteen acknowledgement-only codes. They are not in numeric order, which does not
            // matter, because only membership is tested.
            insertSimpleAck(0x10030801);
            insertSimpleAck(0x10030802);
            insertSimpleAck(0x10030807);
            insertSimpleAck(0x1003080C);
            insertSimpleAck(0x10030804);
            insertSimpleAck(0x10030805);
            insertSimpleAck(0x10030808);
            insertSimpleAck(0x1003080F);
            insertSimpleAck(0x10030810);
            insertSimpleAck(0x10030811);
            insertSimpleAck(0x10030812);
            insertSimpleAck(0x10030815);
            insertSimpleAck(0x1003080D);
            insertSimpleAck(0x1003080E);
            insertSimpleAck(0x10030860);
            insertSimpleAck(0x10030850);
            insertSimpleAck(0x100305B5);
            insertSimpleAck(0x100305B6);
            // NRun.NItem handlers. Several megaphone-related classes appear as both SN_ and QA_
            // variants, and each must carry its own Code to avoid a duplicate report.
            insert(new NRun.NItem.SA_UseBuffPotion());
            insert(new NRun.NItem.SA_SetQuickSlot());
            insert(new NRun.NItem.SA_CallPet());
            insert(new NRun.NItem.SA_MoveFromBagToPetDeck());
            insert(new NRun.NItem.SA_FeedFromPetDeck());
            insert(new NRun.NItem.SA_InstallPetEquipItem());
            insert(new NRun.NItem.SA_UpgradePetEquipItem());
            insert(new NRun.NItem.SA_ExtendPeriodFromPetDeck());
            insert(new NRun.NItem.SA_BuyItem());
            insert(new NRun.NItem.SA_SellItems());
            insert(new NRun.NItem.SN_RescissionPet());
            insert(new NRun.NItem.SN_CallPet());
            insert(new NRun.NItem.SA_UpgradeItem());
            insert(new NRun.NItem.SA_ExpandStorage());
            insert(new NRun.NItem.SN_UseMegaphoneNomal());
            insert(new NRun.NItem.SN_UseMegaphoneHight());
            insert(new NRun.NItem.SN_UseMegaphoneThreeLine());
            insert(new NRun.NItem.SN_UseMegaphone());
            insert(new NRun.NItem.SN_UseMegaphoneItem());
            insert(new NRun.NItem.SN_MegaphoneInUse());
            insert(new NRun.NItem.QA_DropItem());
            insert(new NRun.NItem.QA_ExpandBag());
            insert(new NRun.NItem.QA_ReadStorage());
            insert(new NRun.NItem.QA_UninstallPetEquipItem());
            insert(new NRun.NItem.QA_UseNamePlate());
            insert(new NRun.NItem.QA_SellItem());
            insert(new NRun.NItem.QA_UseMegaphoneNormal());
            insert(new NRun.NItem.QA_UseMegaphoneHight());
            insert(new NRun.NItem.QA_UseMegaphoneThreeLine());
            insert(new NRun.NItem.QA_UseMegaphone());
            insert(new NRun.NItem.QA_UseMegaphoneItem());
            insert(new NRun.NItem.QA_UseWeatherEffect());
            insert(new NRun.NItem.QA_ValuationItem());
            insert(new NRun.NItem.QA_ValuationRetry());
            insert(new NRun.NItem.QA_ChooseRevaluation());
            insert(new NRun.NItem.QA_UseRandomBox());
            insert(new NRun.NItem.QA_PotentialStamp());
            insert(new NRun.NItem.QA_PotentialScroll());
            insert(new NRun.NItem.QA_Disassemble());
            insert(new NRun.NItem.QA_UseKarmaScissors());
            insert(new NRun.NItem.QA_MasterPiece());
            insert(new NRun.NItem.QA_UseRebirthFlame());
            insert(new NRun.NItem.QA_UseTeleport());
            insert(new NRun.NItem.QA_UseFeverBuffPotion());
            insert(new NRun.NItem.SN_AutoHuntPotion());
            insert(new NRun.NItem.QA_AutoHuntPotion());
            insert(new NRun.NItem.QA_Transmission());
            insert(new NRun.NItem.QA_ToadHammer());
            insert(new NRun.NItem.QA_UseTicket());
            insert(new NRun.NItem.QA_Gacha());
            insert(new NRun.NItem.QA_UseSkillPotion());
            insert(new NRun.NItem.QA_UseElixir());
            insert(new NRun.NItem.QA_NicknameChange());
            insert(new NRun.NItem.QA_OpenBoxChoice());
            insert(new NRun.NItem.QA_OpenBoxPackage());
            insert(new NRun.NItem.QA_UseClearSkillPoint());
            insert(new NRun.NItem.SN_UpdateBindData());
            insert(new NRun.NItem.QA_MoveFromBagToStorageMultiple());
            insert(new NRun.NItem.QA_MoveFromStorageToBagMultiple());
            insert(new NRun.NItem.QA_UseAddCharSlot());
            insert(new NRun.NItem.QA_UseRandomMoney());
            insert(new NRun.NItem.QA_UseExpandBagTicket());
            insert(new NRun.NItem.QA_UsePetPeriodExtension());
            insert(new NRun.NItem.QA_UseJewelCombine());
            insert(new NRun.NItem.QA_UseExpandStorageTicket());
            insert(new NRun.NItem.QA_MoveFromBagToJewelDeck());
            insert(new NRun.NItem.QA_MoveFromJewelDeckToBag());
            insert(new NRun.NItem.QA_JewelDeckPageUse());
            insert(new NRun.NItem.QA_JewelDeckPageUnUse());
            insert(new NRun.NItem.QA_JewelDeckExpansionPageCount());
            insert(new NRun.NItem.QA_UseJewelTransform());
            insert(new NRun.NItem.QA_UseDirectUpgrade());
            insert(new NRun.NItem.QA_UseInocent());
            insert(new NRun.NItem.QA_UseStepUpgrade());
            insert(new NRun.NItem.QA_BuyGoldApple());
            // Single acknowledgement-only code placed after the NItem handlers.
            insertSimpleAck(0x10030280);
            // NRun.NQuest handlers, followed by the NRun.NDuty group.
            insert(new NRun.NQuest.SA_Giveup());
            insert(new NRun.NQuest.SN_Insert());
            insert(new NRun.NQuest.SN_Remove());
            insert(new NRun.NQuest.SN_InsertHistory());
            insert(new NRun.NQuest.SN_RemoveHistory());
            insert(new NRun.NQuest.SN_Update());
            insert(new NRun.NQuest.SN_Reward());
            insert(new NRun.NQuest.SN_ForceGiveup());
            insert(new NRun.NQuest.SA_Talk());
            insert(new NRun.NQuest.SA_Remote());
            insert(new NRun.NQuest.SA_Self());
            // NRun.NDuty handlers. The QA_ and SN_ classes here are separate types from the
            // similarly named NQuest ones.
            insert(new NRun.NDuty.QA_Reward());
            insert(new NRun.NDuty.QA_EventReward());
            insert(new NRun.NDuty.QA_FestivalReward());
            insert(new NRun.NDuty.SN_Insert());
            insert(new NRun.NDuty.SN_InsertHistory());
            insert(new NRun.NDuty.SN_Update());
            insert(new NRun.NDuty.SN_Remove());
            insert(new NRun.NDuty.SN_RemoveHistory());
            insert(new NRun.NDuty.SN_InsertEvent());
            insert(new NRun.NDuty.SN_RemoveEvent());
            insert(new NRun.NDuty.SN_UpdateEvent());
            // Acknowledgement-only codes placed before and among the NGuild registrations.
            insertSimpleAck(0x10030A01);
            insertSimpleAck(0x10030A06);
            insertSimpleAck(0x10030A07);
            // First NRun.NGuild handler, registered between two batches of acknowledgement-only
            // codes.
            insert(new NRun.NGuild.QA_BanquetCreate());
            // Four more acknowledgement-only codes, placed between QA_BanquetCreate and the rest
            // of the NGuild handlers.
            insertSimpleAck(0x10030A08);
            insertSimpleAck(0x10030A14);
            insertSimpleAck(0x10030A11);
            insertSimpleAck(0x10030A1E);
            // Remaining NRun.NGuild handlers. The group includes SN_Empty, which is registered
            // like any other handler and needs its own Code.
            insert(new NRun.NGuild.QA_ChangeDescription());
            insert(new NRun.NGuild.QA_ChangeMark());
            insert(new NRun.NGuild.QA_RequestInvite());
            insert(new NRun.NGuild.QA_AcceptJoin());
            insert(new NRun.NGuild.QA_Destroy());
            insert(new NRun.NGuild.QA_ReadOfflineView());
            insert(new NRun.NGuild.QA_SearchName());
            insert(new NRun.NGuild.QA_SearchNo());
            insert(new NRun.NGuild.QA_SearchRecommend());
            insert(new NRun.NGuild.QA_SearchRanking());
            insert(new NRun.NGuild.QA_DeleteJoin());
            insert(new NRun.NGuild.QA_RequestJoin());
            insert(new NRun.NGuild.QA_ReadJoinView());
            insert(new NRun.NGuild.QA_ReadSeal());
            insert(new NRun.NGuild.QA_ReadSealView());
            insert(new NRun.NGuild.QA_SelectSealed());
            insert(new NRun.NGuild.QA_EnterAgit());
            insert(new NRun.NGuild.QA_LeaveAgit());
            insert(new NRun.NGuild.SN_Empty());
            insert(new NRun.NGuild.SN_Info());
            insert(new NRun.NGuild.SN_Join());
            insert(new NRun.NGuild.SN_Exit());
            insert(new NRun.NGuild.SN_GuilderChange());
            insert(new NRun.NGuild.SN_Insert());
            insert(new NRun.NGuild.SN_Remove());
            insert(new NRun.NGuild.SN_Invite());
            insert(new NRun.NGuild.SN_Online());
            insert(new NRun.NGuild.SN_OnlineList());
            insert(new NRun.NGuild.SN_Offline());
            insert(new NRun.NGuild.SN_ChangeLeader());
            insert(new NRun.NGuild.SN_ChangeMark());
            insert(new NRun.NGuild.SN_ChangeCondition());
            insert(new NRun.NGuild.SN_ChangeDescription());
            insert(new NRun.NGuild.SN_ChangeGuilderLevel());
            insert(new NRun.NGuild.SN_ClearGuildJoining());
            insert(new NRun.NGuild.SN_UpdateUnSealList());
            insert(new NRun.NGuild.SN_CompleteUnSeal());
            insert(new NRun.NGuild.QA_IncreasedTribute());
            insert(new NRun.NGuild.QA_ReadGuardian());
            insert(new NRun.NGuild.QA_BanquetEnter());
            insert(new NRun.NGuild.SN_BanquetCreate());
            insert(new NRun.NGuild.SN_LeaderInfo());
            insert(new NRun.NGuild.SN_JoinList());
            insert(new NRun.NGuild.QA_UnrequestJoin());
            insert(new NRun.NGuild.SN_InviteRefuse());
            insert(new NRun.NGuild.SN_ChangeGrade());
            insert(new NRun.NGuild.SN_PointAdd());
            insert(new NRun.NGuild.SN_GuildPointAdd());
            insert(new NRun.NGuild.SN_WriteNotice());
            insert(new NRun.NGuild.QA_ReadNotice());
            insert(new NRun.NGuild.QA_ReadNoticeView());
            insert(new NRun.NGuild.SN_ReWriteNotice());
            insert(new NRun.NGuild.SN_DeleteNotice());
            insert(new NRun.NGuild.SN_GuildAttendance());
            insert(new NRun.NGuild.QA_ReadAttendanceGuilder());
            insert(new NRun.NGuild.QA_ReadAttendanceView());
            insert(new NRun.NGuild.SN_GetGuildAttendanceReward());
            insert(new NRun.NGuild.QA_LearnBuff());
            insert(new NRun.NGuild.SN_LearnBuff());
            insert(new NRun.NGuild.QA_UseBuff());
            insert(new NRun.NGuild.QA_SearchNew());
            insert(new NRun.NGuild.SN_GuildBuffCoolTime());
            insert(new NRun.NGuild.SN_GuildBanquetExp());
            insert(new NRun.NGuild.QA_GuildBanquetStart());
            insert(new NRun.NGuild.QA_NotRestrictJoin());
            insert(new NRun.NGuild.QA_ReadBanqueView());
            insert(new NRun.NGuild.QA_CheckNotConnectLeader());
            // NRun.NMail handlers, followed by NRun.NMiniDungeon.
            insert(new NRun.NMail.QA_AcceptMail());
            insert(new NRun.NMail.SN_MailList());
            insert(new NRun.NMail.SN_NewMail());
            insert(new NRun.NMail.SN_RemoveMail());
            // NRun.NMiniDungeon handlers.
            insert(new NRun.NMiniDungeon.QA_Open());
            insert(new NRun.NMiniDungeon.QA_ContinueChallenge());
            insert(new NRun.NMiniDungeon.QA_Enter());
            insert(new NRun.NMiniDungeon.QA_MinidungeonRevive());
            insert(new NRun.NMiniDungeon.QA_InGameBuyBuff());
            insert(new NRun.NMiniDungeon.SN_Result());
            insert(new NRun.NMiniDungeon.SN_PlayTimeStart());
            insert(new NRun.NMiniDungeon.SN_GainExp());
            insert(new NRun.NMiniDungeon.SN_GainMoney());
            insert(new NRun.NMiniDungeon.SN_KillMonsterCount());
            insert(new NRun.NMiniDungeon.SN_GainDamage());
            insert(new NRun.NMiniDungeon.SN_StopTimer());
            // NRun.NOperate handlers. QA_Ping is dispatched through the same packetTree lookup as
            // every other handler and gets no special treatment in OnPacket.
            insert(new NRun.NOperate.QA_Ping());
            insert(new NRun.NOperate.QA_Coupon());
            insert(new NRun.NOperate.QA_ReadAttendance());
            insert(new NRun.NOperate.QA_ReadCristalShop());
            insert(new NRun.NOperate.QA_ReadExpedition());
            insert(new NRun.NOperate.QA_ReadEventDuty());
            insert(new NRun.NOperate.QA_ReadPurchase());
            insert(new NRun.NOperate.QA_ReadAttendanceDayAfterDay());
            insert(new NRun.NOperate.QA_ReadAttendanceMonth());
            insert(new NRun.NOperate.QA_Association());
            insert(new NRun.NOperate.QA_ChoiceOnlineID());
            insert(new NRun.NOperate.QA_ReadAuction());
            insert(new NRun.NOperate.QA_ReadCristalShopTab());
            insert(new NRun.NOperate.QA_ExpirePeriod());
            insert(new NRun.NOperate.QA_LevelReward());
            insert(new NRun.NOperate.QA_ReadLevelReward());
            insert(new NRun.NOperate.SN_Notice());
            insert(new NRun.NOperate.SN_Shutdown());
            insert(new NRun.NOperate.SN_Developer());
            insert(new NRun.NOperate.SN_XignCodeSeed());
            insert(new NRun.NOperate.QA_ReadEventPackage());
            insert(new NRun.NOperate.SN_CountLimit());
            insert(new NRun.NOperate.SN_ChatBan());
            insert(new NRun.NOperate.SN_ChatUnBan());
            insert(new NRun.NOperate.SN_HotTime());
            insert(new NRun.NOperate.QA_ReadAttendanceComebackUser());
            insert(new NRun.NOperate.QA_ReadComebackUser());
            insert(new NRun.NOperate.QA_ReadAttendanceNewSemester());
            insert(new NRun.NOperate.QA_ReadEventRoulette());
            insert(new NRun.NOperate.QA_EventRoulette());
            insert(new NRun.NOperate.SN_EventCountLimit());
            insert(new NRun.NOperate.SN_LogInOutTime());
            insert(new NRun.NOperate.QA_ReadMonthlyCharge());
            insert(new NRun.NOperate.SN_Error());
            insert(new NRun.NOperate.SN_ResetAccountTimeRecord());
            insert(new NRun.NOperate.SN_GoldAppleNotice());
            insert(new NRun.NOperate.QA_RingEventUpgrade());
            insert(new NRun.NOperate.QA_WelcomeReward());
            insert(new NRun.NOperate.QA_ReadEventReward());
            // NRun.NCristalShop handlers, followed by one acknowledgement-only code.
            insert(new NRun.NCristalShop.QA_CristalItemBuy());
            insert(new NRun.NCristalShop.QA_CristalShopOpen());
            // Single acknowledgement-only code placed between the NCristalShop and NPurchase
            // groups.
            insertSimpleAck(0x10031423);
            // NRun.NPurchase handlers.
            insert(new NRun.NPurchase.QA_Approval());
            insert(new NRun.NPurchase.QA_Purchase());
            insert(new NRun.NPurchase.SN_PurchaseCancel());
            insert(new NRun.NPurchase.SN_UpdateCash());
            // NRun.NRanking handlers, followed by the NRun.NWeeklyRanking group.
            insert(new NRun.NRanking.QA_Open());
            insert(new NRun.NRanking.QA_SelectRangeFromIndex());
            insert(new NRun.NRanking.QA_SelectRangeFromCharNo());
            insert(new NRun.NRanking.SN_RankCharView());
            insert(new NRun.NRanking.SN_RankSuitView());
            insert(new NRun.NRanking.SN_StartRender());
            insert(new NRun.NRanking.SN_RankList());
            // NRun.NWeeklyRanking handlers. All their class names differ from the NRanking ones,
            // but their codes must still be unique across the whole table.
            insert(new NRun.NWeeklyRanking.QA_SelectMurungInfo());
            insert(new NRun.NWeeklyRanking.QA_SelectMurungFromCharNo());
            insert(new NRun.NWeeklyRanking.QA_SelectMurungFromType());
            insert(new NRun.NWeeklyRanking.QA_SelectMurungFromIndex());
            insert(new NRun.NWeeklyRanking.QA_SelectMurungRewardInfo());
            insert(new NRun.NWeeklyRanking.QA_SelectMurungReward());
            insert(new NRun.NWeeklyRanking.QA_ReceiveMurungReward());
            insert(new NRun.NWeeklyRanking.QA_MurungRewardConfirm());
            insert(new NRun.NWeeklyRanking.SN_MurungRankList());
            insert(new NRun.NWeeklyRanking.SN_MurungRankCharView());
            insert(new NRun.NWeeklyRanking.SN_MurungRankSuitView());
            insert(new NRun.NWeeklyRanking.SN_MurungStartRendering());
            // NRun.NThemaDungeon handlers. The nested namespaces that follow repeat names such as
            // QA_Open, QA_Start and SN_Clear, so each code must still be distinct.
            insert(new NRun.NThemaDungeon.QA_Accept());
            insert(new NRun.NThemaDungeon.QA_InviteFriend());
            insert(new NRun.NThemaDungeon.QA_InviteGuilder());
            insert(new NRun.NThemaDungeon.QA_ReturnPosition());
            insert(new NRun.NThemaDungeon.QA_ItemRevive());
            insert(new NRun.NThemaDungeon.QA_CashRevive());
            insert(new NRun.NThemaDungeon.SN_ChangeAutoHunt());
            insert(new NRun.NThemaDungeon.SN_EnterMessage());
            insert(new NRun.NThemaDungeon.SN_InsertThemaDungeon());
            insert(new NRun.NThemaDungeon.SN_Invite());
            insert(new NRun.NThemaDungeon.SN_LeaveMessage());
            insert(new NRun.NThemaDungeon.SN_Refuse());
            insert(new NRun.NThemaDungeon.SN_RoomChange());
            insert(new NRun.NThemaDungeon.SN_TimeExtend());
            insert(new NRun.NThemaDungeon.SN_UpdateThemaDungeon());
            insert(new NRun.NThemaDungeon.SN_DungeonUISetting());
            insert(new NRun.NThemaDungeon.SN_MainUISetting());
            insert(new NRun.NThemaDungeon.SN_DungeonSerialize());
            insert(new NRun.NThemaDungeon.SN_KillNotify());
            insert(new NRun.NThemaDungeon.SN_ShowDialog());
            insert(new NRun.NThemaDungeon.SN_TimeLimitOpen());
            insert(new NRun.NThemaDungeon.SN_TimeWarning());
            // NRun.NThemaDungeon.NDailyDungeon handlers.
            insert(new NRun.NThemaDungeon.NDailyDungeon.QA_Open());
            insert(new NRun.NThemaDungeon.NDailyDungeon.QA_Start());
            insert(new NRun.NThemaDungeon.NDailyDungeon.SN_Clear());
            insert(new NRun.NThemaDungeon.NDailyDungeon.SN_EnterBoss());
            insert(new NRun.NThemaDungeon.NDailyDungeon.SN_Fail());
            insert(new NRun.NThemaDungeon.NDailyDungeon.SN_Start());
            // NRun.NThemaDungeon.NNetPyramid handlers.
            insert(new NRun.NThemaDungeon.NNetPyramid.QA_Create());
            insert(new NRun.NThemaDungeon.NNetPyramid.QA_Open());
            insert(new NRun.NThemaDungeon.NNetPyramid.QA_QuickEnter());
            insert(new NRun.NThemaDungeon.NNetPyramid.QA_Start());
            insert(new NRun.NThemaDungeon.NNetPyramid.QA_UseEyeItem());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_AddPoint());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_Clear());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_DecrementLife());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_SystemNotify());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_UseEyeItem());
            insert(new NRun.NThemaDungeon.NNetPyramid.SN_WaveInfo());
            // NRun.NThemaDungeon.NMulungDojo handlers.
            insert(new NRun.NThemaDungeon.NMulungDojo.QA_Open());
            insert(new NRun.NThemaDungeon.NMulungDojo.QA_Start());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_TimeLimitOpen());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_TimeOver());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_Effect());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_Clear());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_ChangedFloor());
            insert(new NRun.NThemaDungeon.NMulungDojo.SN_PotionCoolTime());
            // NRun.NThemaDungeon.NQuestDungeon handlers, followed by
            // NRun.NThemaDungeon.NQuizDungeon.
            insert(new NRun.NThemaDungeon.NQuestDungeon.QA_Open());
            insert(new NRun.NThemaDungeon.NQuestDungeon.QA_Create());
            insert(new NRun.NThemaDungeon.NQuestDungeon.QA_QuickEnter());
            insert(new NRun.NThemaDungeon.NQuestDungeon.QA_Start());
            insert(new NRun.NThemaDungeon.NQuestDungeon.SN_Clear());
            // NRun.NThemaDungeon.NQuizDungeon handlers.
            insert(new NRun.NThemaDungeon.NQuizDungeon.QA_QuickEnter());
            insert(new NRun.NThemaDungeon.NQuizDungeon.QA_Leave());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonAnswer());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonCounting());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonFinish());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonMessage());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonQuestion());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonReward());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonStart());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonLeave());
            insert(new NRun.NThemaDungeon.NQuizDungeon.SN_QuizDungeonWaitLeave());
            // NRun.NStore handlers, followed by NRun.NEvent.
            insert(new NRun.NStore.QA_StoreOpen());
            insert(new NRun.NStore.QA_CrystalItemBuy());
            insert(new NRun.NStore.QA_ProductListItemBuy());
            // NRun.NEvent handlers, which close the registration list.
            insert(new NRun.NEvent.QA_DiceCycleReward());
            insert(new NRun.NEvent.QA_DiceRewardInfo());
            insert(new NRun.NEvent.QA_DiceRun());
            insert(new NRun.NEvent.QA_RockPaperScissorsInfo());
            insert(new NRun.NEvent.QA_RockPaperScissorsRun());
            insert(new NRun.NEvent.QA_MaeSaengOpen());
            insert(new NRun.NEvent.QA_PlayTimeEventInfo());
            insert(new NRun.NEvent.QA_PlayTimeEventReward());
            // Last registration. After the constructor returns, neither table is changed again
            // anywhere in this class.
            insert(new NRun.NEvent.SN_MaeSaengLotto());
        }
        /// <summary>
        /// Adds one handler under its own Code. Both tables are checked, so a code can belong to a
        /// handler or to a simple ack but never both. The ContainsKey checks also keep
        /// Dictionary.Add from throwing ArgumentException on a repeated key. A null packet would
        /// fail with NullReferenceException at packet.Code.
        /// </summary>
        private void insert(NRun.IPacket packet)
        {
            if (packetTree.ContainsKey(packet.Code))
            {
                // X8 formats the code as eight uppercase hex digits, zero-padded, so code 0x1A
                // prints as "0000001A" after the "0x" prefix.
                Swift.Infra.Trace.Fail("Exist Packet Code : 0x" + packet.Code.ToString("X8"));
                return;
            }
            // Checked second, so a code already in both tables would produce only the "Exist
            // Packet Code" message. The insert methods never let that happen.
            if (simpleAckTree.ContainsKey(packet.Code))
            {
                Swift.Infra.Trace.Fail("Exist SimpleAck Code : 0x" + packet.Code.ToString("X8"));
                return;
            }
            packetTree.Add(packet.Code, packet);
        }
        /// <summary>
        /// Mirror of insert for acknowledgement-only codes. It uses the same two checks in the same
        /// order and the same messages, so a clash is reported the same way whichever method saw
        /// the code first.
        /// </summary>
        private void insertSimpleAck(uint code)
        {
            if (packetTree.ContainsKey(code))
            {
                Swift.Infra.Trace.Fail("Exist Packet Code : 0x" + code.ToString("X8"));
                return;
            }
            if (simpleAckTree.ContainsKey(code))
            {
                Swift.Infra.Trace.Fail("Exist SimpleAck Code : 0x" + code.ToString("X8"));
                return;
            }
            // The stored value just repeats the key; nothing reads it back.
            simpleAckTree.Add(code, code);
        }
        /// <summary>
        /// Returns the fixed name "Run".
        /// </summary>
        public override string GetName()
        {
            return "Run";
        }
        /// <summary>
        /// Dispatches by reader.Code, checking handlers first, then acknowledgement-only codes, and
        /// otherwise only logs the code. Every branch returns null, whether the code was handled,
        /// acknowledged or unknown. An unknown code is written with NSystem.Static.Trace.WriteLine
        /// rather than Trace.Fail, and the reader is left unread.
        /// </summary>
        public override IState OnPacket(Swift.Infra.Network.Packet.Reader reader)
        {
            NRun.IPacket value;
            // TryGetValue does the membership test and the fetch in one lookup.
            if (packetTree.TryGetValue(reader.Code, out value))
            {
                // The handler receives the same reader, so whatever payload follows the code is
                // read by that handler's Execute.
                value.Execute(reader);
                return null;
            }
            if (simpleAckTree.ContainsKey(reader.Code))
            {
                // The using body is empty, so the whole acknowledgement is whatever Code.Ack's
                // constructor and Dispose do with the reader. Dispose runs right after
                // construction.
                using (new Code.Ack(reader))
                {
                }
                return null;
            }
            // Formatted the same way as the registration failures, for example "RunState
            // WrongPacket : 0x0000001A" for code 0x1A.
            NSystem.Static.Trace.WriteLine("RunState WrongPacket : 0x" + reader.Code.ToString("X8"));
            return null;
        }
        /// <summary>
        /// Closes the game server connection and drops the channel before any state is cleared;
        /// then it either pauses (reconnectable) or fully closes (not reconnectable). Both paths
        /// end with empty agent and user state and return Static.Init.
        /// </summary>
        public override IState OnClose()
        {
            Logic.Static.Entity.GameServer.Close();
            Logic.Static.Entity.Channel = null;
            // Reconnectable path: OnPause fires first. Then every agent gets OnBuffLeave for each
            // of its buffs followed by OnLeave, so event listeners see each agent leave with its
            // buffs already removed. Only after that are the tables emptied.
            if (Logic.Static.Entity.Session.Reconnectable)
            {
                NEvent.Static.Base.OnPause();
                foreach (System.Collections.Generic.KeyValuePair<uint, NFeature.IAgent> e in NFeature.NAgent.Static.Container)
                {
                    NFeature.IAgent entity = e.Value;
                    // BuffManager is null-checked for agents only. The user's BuffManager at the
                    // loop below is dereferenced without a check.
                    if (entity.Property.BuffManager != null)
                    {
                        foreach (System.Collections.Generic.KeyValuePair<uint, NFeature.NResult.Buff> f in entity.Property.BuffManager.Tree)
                        {
                            // The agent overload passes the entity with the buff; the user loop
                            // below calls a different overload with the buff and false.
                            NEvent.Static.GameResult.OnBuffLeave(entity, f.Value);
                        }
                    }
                    NEvent.Static.GameWorld.OnLeave(entity);
                }
                // Cleared after the loop finishes, so the container is never changed while it is
                // being enumerated.
                NFeature.NAgent.Static.Container.Clear();
                // The user's buff events fire before User.Clear, while its BuffManager.Tree is
                // still populated.
                foreach (System.Collections.Generic.KeyValuePair<uint, NFeature.NResult.Buff> g in Logic.Static.Entity.User.Property.BuffManager.Tree)
                {
                    NEvent.Static.GameResult.OnBuffLeave(g.Value, false);
                }
                Logic.Static.Entity.User.Clear();
            }
            else
            {
                // Non-reconnectable path: no per-agent or per-buff leave events. Agents and user
                // are cleared directly, and the base OnClose event fires last, instead of OnPause.
                NFeature.NAgent.Static.Container.Clear();
                Logic.Static.Entity.User.Clear();
                NEvent.Static.Base.OnClose();
            }
            // Both branches hand back Static.Init.
            return Static.Init;
        }
        /// <summary>
        /// Fills the shared account and user from one reader in a fixed sequence. Every Deserialize
        /// call consumes its own part of the stream, so reordering, adding or removing a call
        /// shifts all later reads. Returns false if the handle cannot be read or the last-position
        /// world flyweight is null; otherwise it returns Player.Deserialize's result. Return values
        /// of the other Deserialize calls are ignored.
        /// </summary>
        public bool DeserializeUser(Swift.Infra.Network.Packet.Reader reader)
        {
            uint handle;
            // Fails before anything is written. Every later failure leaves the user and account
            // partly filled.
            if (!reader.Read(out handle))
            {
                return false;
            }
            Logic.Static.Entity.User.Handle = handle;
            // The player is given this Account object before it is filled, so the data read into
            // donor below is on the object the player was handed.
            NFeature.Account donor = Logic.Static.Entity.Account;
            Logic.Static.Entity.User.Property.Player.SetAccount(donor);
            donor.Deserialize(reader);
            // Account-level duty data sits at this point of the stream, between the account's own
            // fields and its sub-records. The character-level duty part is read much later, by
            // CharacterDeserialize.
            Logic.Static.Entity.User.Property.Duty.AccountDeserialize(reader);
            donor.TimeRecord.Deserialize(reader);
            donor.AccountLimiter.Deserialize(reader);
            donor.CountLimit.Deserialize(reader);
            donor.EventDuty.Deserialize(reader);
            donor.Association.Deserialize(reader);
            donor.EventCountLimit.Deserialize(reader);
            donor.LevelRewardHistory.Deserialize(reader);
            // The result is kept, but reading continues either way. A false here still runs every
            // later step and is only reported by the final return.
            bool result = Logic.Static.Entity.User.Property.Player.Deserialize(reader);
            Logic.Static.Entity.User.Property.Actor.Deserialize(reader);
            Logic.Static.Entity.User.Property.Action.Deserialize(reader);
            Logic.Static.Entity.User.Auction.Deserialize(reader);
            Logic.Static.Entity.User.Bag.Deserialize(reader);
            Logic.Static.Entity.User.Property.BuffManager.Deserialize(reader);
            Logic.Static.Entity.User.Property.Duty.CharacterDeserialize(reader);
            Logic.Static.Entity.User.SkillDeck.Deserialize(reader);
            Logic.Static.Entity.User.Property.Suit.Deserialize(reader);
            Logic.Static.Entity.User.QuickSlot.Deserialize(reader);
            Logic.Static.Entity.User.Property.Quest.Deserialize(reader);
            Logic.Static.Entity.User.Property.Battler.Deserialize(reader);
            Logic.Static.Entity.User.PetDeck.Deserialize(reader);
            Logic.Static.Entity.User.Property.TimeRecord.Deserialize(reader);
            Logic.Static.Entity.User.Tutorial.Deserialize(reader);
            Logic.Static.Entity.User.Expedition.Deserialize(reader);
            Logic.Static.Entity.User.Property.MiniDungeon.Deserialize(reader);
            Logic.Static.Entity.User.FeverBuff.Deserialize(reader);
            Logic.Static.Entity.User.Property.Elite.Deserialize(reader);
            Logic.Static.Entity.User.Ticket.Deserialize(reader);
            Logic.Static.Entity.User.Setup.Deserialize(reader);
            Logic.Static.Entity.User.ThemaDungeon.Deserialize(reader);
            Logic.Static.Entity.User.JewelDeck.Deserialize(reader);
            Logic.Static.Entity.User.CharacterCoin.Deserialize(reader);
            // Runs after Suit.Deserialize, so it syncs from the freshly read suit data.
            Logic.NPerform.NLogic.NProcess.Suit.SyncTree(Logic.Static.Entity.User.Property.Suit);
            // Depends on Player having been deserialized, because the actor's flyweight comes from
            // the player's Job.
            Logic.Static.Entity.User.Property.Actor.Flyweight = Logic.Static.Entity.User.Property.Player.Job.Actor.Binary;
            // Also taken from the deserialized player, this time its LastPosition.
            Logic.Static.Entity.User.Property.World.Flyweight = Logic.Static.Entity.User.Property.Player.LastPosition.WorldFlyweight;
            if (Logic.Static.Entity.User.Property.World.Flyweight == null)
            {
                // Returns before the update tick is queued, errors are flushed and CharacterNo is
                // set, but after all the reads above have already changed the shared user and
                // account.
                return false;
            }
            // Queued only on the path where a world flyweight was found.
            Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.InitUpdateTick.Create());
            Logic.Static.Error.Flush();
            // Set whenever the world check passes, even if Player.Deserialize returned false. For
            // example, a false result with a non-null world flyweight still updates
            // Session.CharacterNo and then returns false.
            Logic.Static.Entity.Session.CharacterNo = Logic.Static.Entity.User.Property.Player.CharNo;
            return result;
        }
    }
}
