/*
 * Holds the numeric message identifiers of a network protocol as uint values, sorted by game
 * feature into classes nested in Game, with no methods of their own. Nearly every value has the
 * high half 0x1003. The next byte names the feature group: World owns 0x100304xx, Item owns
 * 0x100308xx, Guild owns 0x10030Axx. The low byte names the message within that group. The prefix
 * of a name (QA, CQ, SA, CN, SN) carries meaning, because one number often appears under two
 * prefixes, with the same or an unrelated suffix. Most groups declare const members. ThemaDungeon,
 * Store and Event declare static fields instead.
 */
namespace Logic.NProtocol.NCode
{
	#region Game
	/// <summary>
	/// Acts only as a container for the nested groups and has no members of its own. Const members
	/// are implicitly static, so code reaches them by type path alone, for example
	/// Game.World.CN_Move, with no instance. The same member name recurs across groups with
	/// different numbers: Quest.SN_Update is 0x100302A5 and Duty.SN_Update is 0x100303A1. The group
	/// name must therefore stay in every reference, and bringing two groups in with using static
	/// makes such a shared name ambiguous. A const value is compiled into every assembly that uses
	/// it, so changing one means rebuilding those assemblies.
	/// </summary>
	public class Game
	{
		#region Develop
		/// <summary>
		/// Uses feature byte 0x00, giving values 0x100300xx. The QA values take 01 to 03. SN_Debug
		/// takes A1, CN_Join and CN_Sync take A2 and A3, and the SN run then restarts at A6 and
		/// climbs one by one to BF. No member here uses A4 or A5, and the next SN number after the
		/// run would be 0x100300C0.
		/// </summary>
		public class Develop
		{
			/// <summary>
			/// These QA values are not the same as Operate.QA_Coupon (0x10030F02). The two coupon
			/// names are separate identifiers in separate feature bytes, so code has to refer to
			/// the group it means.
			/// </summary>
			public const uint QA_Command = 0x10030001;
			public const uint QA_Coupon = 0x10030002;
			public const uint QA_Test = 0x10030003;
			public const uint CN_Join = 0x100300A2;
			public const uint CN_Sync = 0x100300A3;
			public const uint SN_Debug = 0x100300A1;
			public const uint SN_DevCommand = 0x100300A6;
			public const uint SN_DevShop = 0x100300A7;
			public const uint SN_Monitor = 0x100300A8;
			public const uint SN_Cheat = 0x100300A9;
			public const uint SN_DevOptionClear = 0x100300AA;
			public const uint SN_DevOptionAdd = 0x100300AB;
			public const uint SN_AgentHandle = 0x100300AC;
			public const uint SN_ItemHandle = 0x100300AD;
			public const uint SN_No = 0x100300AE;
			public const uint SN_DevConfig = 0x100300AF;
			public const uint SN_ExpeditionOpenTime = 0x100300B0;
			public const uint SN_UpgradeResult = 0x100300B1;
			public const uint SN_FriendJoinCharNo = 0x100300B2;
			public const uint SN_GuildJoinCharNo = 0x100300B3;
			public const uint SN_ReportRandomBox = 0x100300B4;
			public const uint SN_ReportGacha = 0x100300B5;
			public const uint SN_Report = 0x100300B6;
			public const uint SN_ThemaDungeonOpen = 0x100300B7;
			public const uint SN_ReportJewelCombine = 0x100300B8;
			public const uint SN_ReportJewelTransform = 0x100300B9;
			public const uint SN_AccountTimeRecordCommand = 0x100300BA;
			public const uint SN_ReportEventRoulette = 0x100300BB;
			public const uint SN_ServerTime = 0x100300BC;
			public const uint SN_ReportGoldApple = 0x100300BD;
			public const uint SN_GuildCheatAttendance = 0x100300BE;
			public const uint SN_DevelopEcho = 0x100300BF;
		}
		#endregion
		#region Join
		/// <summary>
		/// Uses feature byte 0x01. Here the QA values sit in the A1 to AB block and CN/SN sit low
		/// at 01 to 12, the opposite of Quest and Duty. Some CN values equal SN values whose
		/// suffixes are unrelated: CN_Activate and SN_StartEnableControl are both 0x10030105,
		/// CN_View equals SN_ChannelAway, and CN_ReleaseMacro equals SN_AdjustCash. The number
		/// alone does not identify a message until the prefix set is known.
		/// </summary>
		public class Join
		{
			public const uint QA_CreateCharacter = 0x100301A1;
			public const uint QA_DeleteCharacter = 0x100301A2;
			public const uint QA_SelectCharacter = 0x100301A3;
			/// <summary>
			/// Appears among the message numbers but is an ordinary enum, not an identifier. Its
			/// members get the default values CashShop = 0, WorldMap = 1, RoadMap = 2 and Inventory
			/// = 3, so moving them around changes their numbers. The QA run skips 0x100301A4 just
			/// here, between QA_SelectCharacter (A3) and QA_ReturnLobby (A5).
			/// </summary>
			public enum EView { CashShop, WorldMap, RoadMap, Inventory };
			public const uint QA_ReturnLobby = 0x100301A5;
			public const uint QA_Logout = 0x100301A6;
			public const uint QA_QuickJoin = 0x100301A7;
			public const uint QA_BuyCharacterSlot = 0x100301A8;
			public const uint QA_SelectCharacterNo = 0x100301A9;
			public const uint QA_ChangeCharacterName = 0x100301AA;
			public const uint QA_CancelDeleteCharacter = 0x100301AB;
			/// <summary>
			/// CN_JoinField and SN_JoinField are both 0x10030101, and CN_JoinLobby and SN_JoinLobby
			/// are both 0x10030104. Where the suffixes match, the numbers match too.
			/// </summary>
			public const uint CN_JoinField = 0x10030101;
			public const uint CN_JoinLobby = 0x10030104;
			public const uint CN_Activate = 0x10030105;
			public const uint CN_View = 0x10030106;
			public const uint CN_ReleaseMacro = 0x10030107;
			/// <summary>
			/// The SN run starts at 0x10030101 and skips 0x10030103, 0x1003010A and 0x1003010F. A
			/// new SN value cannot simply take the next free low byte, because CN_Activate, CN_View
			/// and CN_ReleaseMacro already share 05 to 07 with SN members.
			/// </summary>
			public const uint SN_JoinField = 0x10030101;
			public const uint SN_Transaction = 0x10030102;
			public const uint SN_JoinLobby = 0x10030104;
			public const uint SN_StartEnableControl = 0x10030105;
			public const uint SN_ChannelAway = 0x10030106;
			public const uint SN_AdjustCash = 0x10030107;
			public const uint SN_AdjustMoney = 0x10030108;
			public const uint SN_AdjustGoldLeaf = 0x10030109;
			public const uint SN_InitBanner = 0x1003010B;
			public const uint SN_ShowBanner = 0x1003010C;
			public const uint SN_CustomEvent = 0x1003010D;
			public const uint SN_Kick = 0x1003010E;
			public const uint SN_BlockNickName = 0x10030110;
			public const uint SN_PreventMacro = 0x10030111;
			public const uint SN_ContentsVersion = 0x10030112;
		}
		#endregion
		#region Quest
		/// <summary>
		/// Uses feature byte 0x02. QA_Tutorial stands alone at 0x80. CQ and SA take 01 to 04, SN
		/// takes A1 to A7 with no gaps, and CN takes C1 and C2. Each prefix keeps to its own
		/// sub-range of the low byte, so these values do not collide across prefixes.
		/// </summary>
		public class Quest
		{
			public const uint QA_Tutorial = 0x10030280;
			/// <summary>
			/// Every CQ name has an SA twin with the same suffix and number; CQ_Talk and SA_Talk
			/// are both 0x10030201. A handler therefore tells the two apart by the prefix set it is
			/// decoding, not by the number.
			/// </summary>
			public const uint CQ_Talk = 0x10030201;
			public const uint CQ_Remote = 0x10030202;
			public const uint CQ_Giveup = 0x10030203;
			public const uint CQ_Self = 0x10030204;
			public const uint SA_Talk = 0x10030201;
			public const uint SA_Remote = 0x10030202;
			public const uint SA_Giveup = 0x10030203;
			public const uint SA_Self = 0x10030204;
			public const uint SN_Insert = 0x100302A1;
			public const uint SN_Remove = 0x100302A2;
			public const uint SN_InsertHistory = 0x100302A3;
			public const uint SN_RemoveHistory = 0x100302A4;
			public const uint SN_Update = 0x100302A5;
			public const uint SN_Reward = 0x100302A6;
			public const uint SN_ForceGiveup = 0x100302A7;
			public const uint CN_EnableAutoHunt = 0x100302C1;
			public const uint CN_DisableAutoHunt = 0x100302C2;
		}
		#endregion
		#region Duty
		/// <summary>
		/// Uses feature byte 0x03. The QA values take 01 to 03. CN_Refresh and SN_InitializeDaily
		/// share 0x100303A0, and the SN run continues from A1 through AA with no gaps. The next SN
		/// value in order would be 0x100303AB.
		/// </summary>
		public class Duty
		{
			public const uint QA_Reward = 0x10030301;
			public const uint QA_EventReward = 0x10030302;
			public const uint QA_FestivalReward = 0x10030303;
			public const uint CN_Refresh = 0x100303A0;
			public const uint SN_InitializeDaily = 0x100303A0;
			public const uint SN_Update = 0x100303A1;
			public const uint SN_InsertHistory = 0x100303A2;
			public const uint SN_Insert = 0x100303A3;
			public const uint SN_RemoveHistory = 0x100303A4;
			public const uint SN_Remove = 0x100303A5;
			public const uint SN_EventList = 0x100303A6;
			public const uint SN_Event = 0x100303A7;
			public const uint SN_InsertEvent = 0x100303A8;
			public const uint SN_RemoveEvent = 0x100303A9;
			public const uint SN_UpdateEvent = 0x100303AA;
		}
		#endregion
		#region World
		/// <summary>
		/// Uses feature byte 0x04. CQ and SA pairs with the same suffix share a number as far as
		/// ReviveCash (0x1003040E). CQ_ReviveItem is 0x10030413 while SA_ReviveItem is 0x1003040F.
		/// CQ_WarpTotem is 0x10030415 while SA_WarpTotem is 0x10030410. Pairing a request value
		/// with its answer therefore goes by name, not by value, for these two.
		/// </summary>
		public class World
		{
			public const uint CQ_Revive = 0x10030401;
			public const uint CQ_Warp = 0x10030402;
			public const uint CQ_CollideInHorizontal = 0x10030403;
			public const uint CQ_PickStuff = 0x10030404;
			public const uint CQ_CollideInVertical = 0x10030405;
			public const uint CQ_Transfer = 0x10030406;
			public const uint CQ_Respawn = 0x10030409;
			public const uint CQ_NavigateWorldGroup = 0x1003040B;
			public const uint CQ_EmergencyLanding = 0x1003040C;
			public const uint CQ_ReviveReturn = 0x1003040D;
			public const uint CQ_ReviveCash = 0x1003040E;
			/// <summary>
			/// The QA values 0x11, 0x12 and 0x14 sit inside the CQ block, and CQ_ReviveItem takes
			/// 0x13 between them. CQ and QA numbers interleave here, so a new entry in this block
			/// must be checked against both prefixes.
			/// </summary>
			public const uint QA_BuyFeverBuff = 0x10030411;
			public const uint QA_UseFeverBuff = 0x10030412;
			public const uint CQ_ReviveItem = 0x10030413;
			public const uint QA_StarForceFieldTeleport = 0x10030414;
			public const uint CQ_WarpTotem = 0x10030415;
			/// <summary>
			/// The QA and SN members for the party-list reads alternate at CA, CB, CC and CD, in
			/// the same high block as the SN values. QA_RuneTouch takes C9 just below them. In this
			/// block a number shows its prefix only through the name it is listed under.
			/// </summary>
			public const uint QA_ReadPartyListGroup = 0x100304CA;
			public const uint SN_ReadPartyListGroup = 0x100304CB;
			public const uint QA_PartyJoinPossibleUserList = 0x100304CC;
			public const uint SN_PartyJoinPossibleUserList = 0x100304CD;
			/// <summary>
			/// The CN values run from A1 to B9, skipping B1, and reuse the SN numbers with
			/// unrelated suffixes: CN_Stand and SN_EnterShape are both 0x100304A1, and CN_Move and
			/// SN_EnterStatus are both 0x100304A2. Even matching suffixes need not match in value:
			/// CN_Sync is AA but SN_Sync is AD, CN_MultiBossGauge is B8 but SN_MultiBossGauge is
			/// C3, and CN_SumHPGauge is B9 but SN_SumHPGauge is C7.
			/// </summary>
			public const uint CN_Stand = 0x100304A1;
			public const uint CN_Move = 0x100304A2;
			public const uint CN_JumpInLand = 0x100304A3;
			public const uint CN_JumpInLandWithMove = 0x100304A4;
			public const uint CN_JumpInRopeWithMove = 0x100304A5;
			public const uint CN_Land = 0x100304A6;
			public const uint CN_Fall = 0x100304A7;
			public const uint CN_Rope = 0x100304A8;
			public const uint CN_VerticalMove = 0x100304A9;
			public const uint CN_Sync = 0x100304AA;
			public const uint CN_VerticalStand = 0x100304AB;
			public const uint CN_DeadAfterLand = 0x100304AC;
			public const uint CN_FallWithMove = 0x100304AD;
			public const uint CN_DownJump = 0x100304AE;
			public const uint CN_SecondJumpInRise = 0x100304AF;
			public const uint CN_SecondJumpInFall = 0x100304B0;
			public const uint CN_PetChat = 0x100304B2;
			public const uint CN_TrampolineJump = 0x100304B3;
			public const uint CN_LookDirection = 0x100304B4;
			public const uint CN_SecondJump = 0x100304B5;
			public const uint CN_Teleport = 0x100304B6;
			public const uint CN_CancelNavigateWorld = 0x100304B7;
			public const uint CN_MultiBossGauge = 0x100304B8;
			public const uint CN_SumHPGauge = 0x100304B9;
			/// <summary>
			/// Up to SA_ReviveCash, these SA values repeat the CQ values above suffix by suffix, so
			/// 0x10030401 is both CQ_Revive and SA_Revive.
			/// </summary>
			public const uint SA_Revive = 0x10030401;
			public const uint SA_Warp = 0x10030402;
			public const uint SA_CollideInHorizontal = 0x10030403;
			public const uint SA_PickStuff = 0x10030404;
			public const uint SA_CollideInVertical = 0x10030405;
			public const uint SA_Transfer = 0x10030406;
			public const uint SA_Respawn = 0x10030409;
			public const uint SA_NavigateWorldGroup = 0x1003040B;
			public const uint SA_EmergencyLanding = 0x1003040C;
			public const uint SA_ReviveReturn = 0x1003040D;
			public const uint SA_ReviveCash = 0x1003040E;
			/// <summary>
			/// SA_ReviveItem and SA_WarpTotem take 0F and 10, the next numbers after SA_ReviveCash.
			/// Their CQ twins sit at 13 and 15, so only these two SA members do not equal their CQ
			/// partners.
			/// </summary>
			public const uint SA_ReviveItem = 0x1003040F;
			public const uint SA_WarpTotem = 0x10030410;
			/// <summary>
			/// The SN run goes from A1 to D3 and leaves B1, B2, B4 to B6, B9, BA, BD to BF and C2
			/// empty. The QA members at C9, CA and CC sit among these numbers, so a new SN value
			/// must be checked against them as well as against the other SN members.
			/// </summary>
			public const uint SN_EnterShape = 0x100304A1;
			public const uint SN_EnterStatus = 0x100304A2;
			public const uint SN_EnterAction = 0x100304A3;
			public const uint SN_Leave = 0x100304A4;
			public const uint SN_ChangeShape = 0x100304A5;
			public const uint SN_ChangeStatus = 0x100304A6;
			public const uint SN_Action = 0x100304A7;
			public const uint SN_ActionFail = 0x100304A8;
			public const uint SN_ActionDebug = 0x100304A9;
			public const uint SN_ActionJump = 0x100304AA;
			public const uint SN_ActionBase = 0x100304AB;
			public const uint SN_ActionDead = 0x100304AC;
			public const uint SN_Sync = 0x100304AD;
			public const uint SN_ActionBaseExtra = 0x100304AE;
			public const uint SN_ActionExtra = 0x100304AF;
			public const uint SN_ActionBaseJump = 0x100304B0;
			public const uint SN_ActionForceInitializeHorizon = 0x100304B3;
			public const uint SN_ChangeBattlerData = 0x100304B7;
			public const uint SN_PetEnterEffect = 0x100304B8;
			public const uint SN_WarpPlace = 0x100304BB;
			public const uint SN_WarpPosition = 0x100304BC;
			public const uint SN_FinishNavigate = 0x100304C0;
			public const uint SN_BroadcastAggro = 0x100304C1;
			public const uint SN_MultiBossGauge = 0x100304C3;
			public const uint SN_FXPlace = 0x100304C4;
			public const uint SN_UseWeatherEffect = 0x100304C5;
			public const uint SN_ChangeFeverBuffPoint = 0x100304C6;
			public const uint SN_SumHPGauge = 0x100304C7;
			public const uint SN_FXInDummy = 0x100304C8;
			public const uint QA_RuneTouch = 0x100304C9;
			public const uint SN_UseFeverBuff = 0x100304CE;
			public const uint SN_PickStuff = 0x100304CF;
			public const uint SN_FXPosition = 0x100304D0;
			public const uint SN_ComebackMir = 0x100304D1;
			public const uint SN_ResetMir = 0x100304D2;
			public const uint SN_ChangeBaseServantMotion = 0x100304D3;
		}
		#endregion
		#region Skill
		/// <summary>
		/// Uses feature byte 0x05. CQ and SA share 01 to 03. The QA values take B1 to B6, with B3
		/// unused. CN runs from A1 to AC and SN from A1 to AA over the same numbers. Where the
		/// suffixes match, so do the values: ClearQuickSlot is A4, ChangeTarget A5, UseImmortal A8,
		/// Aim AA. Yet CN_UseBase and SN_UseSkill share A1, and CN_TotemControl and SN_Initialize
		/// share A7.
		/// </summary>
		public class Skill
		{
			public const uint CQ_SetQuickSlot = 0x10030501;
			public const uint CQ_Buy = 0x10030502;
			public const uint CQ_Upgrade = 0x10030503;
			public const uint QA_RideEnter = 0x100305B1;
			public const uint QA_RideLeave = 0x100305B2;
			public const uint QA_Reset = 0x100305B4;
			public const uint QA_UseServantSkill = 0x100305B5;
			public const uint QA_ComebackMir = 0x100305B6;
			public const uint CN_UseBase = 0x100305A1;
			public const uint CN_UseAdvance = 0x100305A2;
			public const uint CN_SkipActivator = 0x100305A3;
			public const uint CN_ClearQuickSlot = 0x100305A4;
			public const uint CN_ChangeTarget = 0x100305A5;
			public const uint CN_ClearQuickSlots = 0x100305A6;
			public const uint CN_TotemControl = 0x100305A7;
			public const uint CN_UseImmortal = 0x100305A8;
			public const uint CN_ChoiceActivator = 0x100305A9;
			public const uint CN_Aim = 0x100305AA;
			/// <summary>
			/// CN_ReserveAuto (AB) and CN_ActiveSkillSet (AC) have no SN member at their numbers,
			/// because the SN run stops at SN_Aim (AA).
			/// </summary>
			public const uint CN_ReserveAuto = 0x100305AB;
			public const uint CN_ActiveSkillSet = 0x100305AC;
			public const uint SA_SetQuickSlot = 0x10030501;
			public const uint SA_Buy = 0x10030502;
			public const uint SA_Upgrade = 0x10030503;
			public const uint SN_UseSkill = 0x100305A1;
			public const uint SN_SkillFail = 0x100305A2;
			public const uint SN_SkipActivator = 0x100305A3;
			public const uint SN_ClearQuickSlot = 0x100305A4;
			public const uint SN_ChangeTarget = 0x100305A5;
			public const uint SN_ClearQuickSlots = 0x100305A6;
			public const uint SN_Initialize = 0x100305A7;
			public const uint SN_UseImmortal = 0x100305A8;
			public const uint SN_ChoiceActivator = 0x100305A9;
			public const uint SN_Aim = 0x100305AA;
		}
		#endregion
		#region Result
		/// <summary>
		/// Uses feature byte 0x06 and contains only SN members. They run from 0x100306A1 to
		/// 0x100306B4 without gaps, then jump to B6, so no member here takes 0x100306B5.
		/// </summary>
		public class Result
		{
			public const uint SN_CastingStart = 0x100306A1;
			public const uint SN_SkillState = 0x100306A2;
			public const uint SN_Resource = 0x100306A3;
			public const uint SN_AttackDamage = 0x100306A4;
			public const uint SN_BuffEnter = 0x100306A5;
			public const uint SN_BuffLeave = 0x100306A6;
			public const uint SN_Experience = 0x100306A7;
			public const uint SN_ChangeLevel = 0x100306A8;
			public const uint SN_EffectNoTarget = 0x100306A9;
			public const uint SN_EffectToTarget = 0x100306AA;
			public const uint SN_EffectWaveForm = 0x100306AB;
			public const uint SN_Level = 0x100306AC;
			public const uint SN_ReviveReserve = 0x100306AD;
			public const uint SN_UnbeatableCollide = 0x100306AE;
			public const uint SN_BuffSync = 0x100306AF;
			public const uint SN_RemoveShotEffect = 0x100306B0;
			public const uint SN_EffectFlash = 0x100306B1;
			public const uint SN_EffectWaveShot = 0x100306B2;
			public const uint SN_DebugWaveShot = 0x100306B3;
			public const uint SN_ComboCount = 0x100306B4;
			public const uint SN_BuffAttackCounterChange = 0x100306B6;
			public const uint SN_PetActionNotify = 0x10303100;
		}
		#endregion
		#region Party
		/// <summary>
		/// Uses feature byte 0x07. CQ and SA share 01 to 05 suffix by suffix. The QA values take 06
		/// and 09 to 0B in the low block, and B1 and B2 in the high block. CN_Refusal and
		/// SN_Refusal share A8. The SN values run from A1 to AD and continue at B3 and B4.
		/// </summary>
		public class Party
		{
			public const uint CQ_Invite = 0x10030701;
			public const uint CQ_Accept = 0x10030702;
			public const uint CQ_Leave = 0x10030703;
			public const uint CQ_Kick = 0x10030704;
			public const uint CQ_ChangeLeader = 0x10030705;
			public const uint QA_Create = 0x10030709;
			public const uint QA_AutomaticJoin = 0x1003070A;
			public const uint QA_AutomaticRecruit = 0x1003070B;
			/// <summary>
			/// Listed after QA_AutomaticRecruit (0B) but numbered 0x10030706, right after the CQ/SA
			/// block. Listing order is not numeric order, so looking at nearby lines is not enough
			/// to find a free number.
			/// </summary>
			public const uint QA_ReadPartyLocation = 0x10030706;
			/// <summary>
			/// QA_UserState (B1) and QA_PartyExpType (B2) sit directly before SN_UserState (B3) and
			/// SN_PartyState (B4). QA and SN share this high run.
			/// </summary>
			public const uint QA_UserState = 0x100307B1;
			public const uint QA_PartyExpType = 0x100307B2;
			public const uint SA_Invite = 0x10030701;
			public const uint SA_Accept = 0x10030702;
			public const uint SA_Leave = 0x10030703;
			public const uint SA_Kick = 0x10030704;
			public const uint SA_ChangeLeader = 0x10030705;
			public const uint CN_Refusal = 0x100307A8;
			public const uint SN_Invite = 0x100307A1;
			public const uint SN_Info = 0x100307A2;
			public const uint SN_Guest = 0x100307A3;
			public const uint SN_Leave = 0x100307A4;
			public const uint SN_ChangeLeader = 0x100307A5;
			public const uint SN_Kick = 0x100307A6;
			public const uint SN_Update = 0x100307A7;
			public const uint SN_Refusal = 0x100307A8;
			public const uint SN_Final = 0x100307A9;
			public const uint SN_AutoParty = 0x100307AA;
			public const uint SN_Online = 0x100307AB;
			public const uint SN_Offline = 0x100307AC;
			public const uint SN_JoinRefusal = 0x100307AD;
			public const uint SN_UserState = 0x100307B3;
			/// <summary>
			/// Numbered 0x100307AE, right after SN_JoinRefusal (AD) in the SN run, and far from the
			/// other SA values at 01 to 05. An SN member appended after AD would take the same
			/// number.
			/// </summary>
			public const uint SA_JoinRequest = 0x100307AE;
			public const uint SN_PartyState = 0x100307B4;
		}
		#endregion
		#region Item
		/// <summary>
		/// Uses feature byte 0x08 and has the most members of any group. CQ and SA share numbers
		/// suffix by suffix from 01 to 21 and at 40. The values count in hex, so after 0x10030819
		/// the CQ run goes on at 0x10030820, and 1A to 1F belong to no member here. The QA values
		/// spread from 22 to 65 with gaps. The SN values form one unbroken run from A0 to A9.
		/// </summary>
		public class Item
		{
			public const uint CQ_MoveFromBagToSuit = 0x10030801;
			public const uint CQ_MoveFromSuitToBag = 0x10030802;
			public const uint CQ_SellTotal = 0x10030804;
			public const uint CQ_SellAmount = 0x10030805;
			public const uint CQ_SetQuickSlot = 0x10030806;
			public const uint CQ_ClearQuickSlot = 0x10030807;
			public const uint CQ_UsePotion = 0x10030808;
			public const uint CQ_BuyItem = 0x10030809;
			public const uint CQ_UsePeriod = 0x1003080A;
			public const uint CQ_CallPet = 0x1003080B;
			public const uint CQ_RescissionPet = 0x1003080C;
			public const uint CQ_UseWarp = 0x1003080D;
			public const uint CQ_UseReturn = 0x1003080E;
			public const uint CQ_MoveFromBagToStorage = 0x1003080F;
			public const uint CQ_MoveFromStorageToBag = 0x10030810;
			public const uint CQ_DepositMoney = 0x10030811;
			public const uint CQ_WithdrawalMoney = 0x10030812;
			public const uint CQ_SellItems = 0x10030813;
			public const uint CQ_MoveFromBagToPetDeck = 0x10030814;
			public const uint CQ_MoveFromPetDeckToBag = 0x10030815;
			public const uint CQ_FeedFromPetDeck = 0x10030816;
			public const uint CQ_InstallPetEquipItem = 0x10030817;
			public const uint CQ_UpgradePetEquipItem = 0x10030818;
			public const uint CQ_ExtendPeriodFromPetDeck = 0x10030819;
			public const uint CQ_UpgradeItem = 0x10030820;
			public const uint CQ_ExpandStorage = 0x10030821;
			/// <summary>
			/// CQ_UseBuffPotion (0x40) and its SA twin sit just below QA_UseFeverBuffPotion (0x41),
			/// so the CQ/SA numbers and the QA numbers touch here.
			/// </summary>
			public const uint CQ_UseBuffPotion = 0x10030840;
			/// <summary>
			/// Has no SA twin, and its value 0xB0 lies above the SN run A0 to A9. It therefore
			/// shares a number with no other Item member.
			/// </summary>
			public const uint CQ_BuffCancel = 0x100308B0;
			public const uint QA_ReadStorage = 0x10030822;
			public const uint QA_DropItem = 0x10030823;
			public const uint QA_ExpandBag = 0x10030824;
			public const uint QA_UninstallPetEquipItem = 0x10030825;
			public const uint QA_UseNamePlate = 0x10030827;
			public const uint QA_SellItem = 0x10030828;
			/// <summary>
			/// The QA megaphone members (29 to 2C) and the SN ones (A2 to A5) list their variants
			/// in the same order: Normal, Hight, ThreeLine, then the plain one. SN_MegaphoneInUse
			/// (A6) has no QA partner. QA_UseMegaphoneItem (0x64) pairs by name with
			/// SN_UseMegaphoneItem (A9), not by any shared offset.
			/// </summary>
			public const uint QA_UseMegaphoneNormal = 0x10030829;
			public const uint QA_UseMegaphoneHight = 0x1003082A;
			public const uint QA_UseMegaphoneThreeLine = 0x1003082B;
			public const uint QA_UseMegaphone = 0x1003082C;
			public const uint QA_UseWeatherEffect = 0x1003082D;
			public const uint QA_ValuationItem = 0x1003082E;
			public const uint QA_ChooseRevaluation = 0x1003082F;
			public const uint QA_Disassemble = 0x10030830;
			public const uint QA_ValuationRetry = 0x10030831;
			public const uint QA_UseRandomBox = 0x10030832;
			public const uint QA_PotentialStamp = 0x10030834;
			public const uint QA_PotentialScroll = 0x10030835;
			public const uint QA_UseKarmaScissors = 0x10030836;
			public const uint QA_UseMasterPiece = 0x10030837;
			public const uint QA_UseTeleport = 0x10030838;
			public const uint QA_UseRebirthFlame = 0x10030839;
			public const uint QA_UseFeverBuffPotion = 0x10030841;
			public const uint QA_AutoHuntPotion = 0x10030842;
			public const uint QA_Transmission = 0x10030843;
			public const uint QA_ToadHammer = 0x10030844;
			public const uint QA_UseTicket = 0x10030845;
			public const uint QA_Gacha = 0x10030846;
			public const uint QA_UseSkillPotion = 0x10030847;
			public const uint QA_UseElixir = 0x10030848;
			public const uint QA_NicknameChange = 0x10030849;
			public const uint QA_OpenBoxPackage = 0x1003084A;
			public const uint QA_OpenBoxChoice = 0x1003084B;
			public const uint QA_UseClearSkillPoint = 0x1003084C;
			public const uint QA_UseClearDebuff = 0x10030850;
			public const uint QA_UsePetPeriodExtension = 0x10030853;
			public const uint QA_UseJewelCombine = 0x10030855;
			public const uint QA_UseJewelTransform = 0x10030858;
			public const uint QA_UseDirectUpgrade = 0x10030859;
			public const uint QA_UseInocent = 0x1003085A;
			/// <summary>
			/// From here the QA values are not listed in rising order: 4D and 4E come after 5A,
			/// then 51 comes before 4F, 52 and 54. To pick a new QA number, first gather all QA
			/// values in this group; scanning only the nearest lines will miss some.
			/// </summary>
			public const uint QA_MoveFromBagToStorageMultiple = 0x1003084D;
			public const uint QA_MoveFromStorageToBagMultiple = 0x1003084E;
			public const uint QA_UseRandomMoney = 0x10030851;
			public const uint QA_UseAddCharSlot = 0x1003084F;
			public const uint QA_UseExpandBagTicket = 0x10030852;
			public const uint QA_UseExpandStorageTicket = 0x10030854;
			public const uint QA_MoveFromBagToJewelDeck = 0x10030856;
			public const uint QA_MoveFromJewelDeckToBag = 0x10030857;
			public const uint QA_JewelDeckPageUse = 0x1003085C;
			public const uint QA_UseGrowthPotion = 0x10030860;
			public const uint QA_UseStepUpgrade = 0x10030861;
			public const uint QA_JewelDeckPageUnUse = 0x10030862;
			public const uint QA_JewelDeckExpansionPageCount = 0x10030863;
			public const uint QA_UseMegaphoneItem = 0x10030864;
			public const uint QA_BuyGoldApple = 0x10030865;
			public const uint SA_MoveFromBagToSuit = 0x10030801;
			public const uint SA_MoveFromSuitToBag = 0x10030802;
			/// <summary>
			/// Takes 0x03, between SA_MoveFromSuitToBag (02) and SA_SellTotal (04). No CQ member
			/// here uses that number, so this SA has no CQ twin.
			/// </summary>
			public const uint SA_SwapBagAndSuit = 0x10030803;
			public const uint SA_SellTotal = 0x10030804;
			public const uint SA_SellAmount = 0x10030805;
			public const uint SA_SetQuickSlot = 0x10030806;
			public const uint SA_ClearQuickSlot = 0x10030807;
			public const uint SA_UsePotion = 0x10030808;
			public const uint SA_BuyItem = 0x10030809;
			public const uint SA_UsePeriod = 0x1003080A;
			public const uint SA_CallPet = 0x1003080B;
			public const uint SA_RescissionPet = 0x1003080C;
			public const uint SA_UseWarp = 0x1003080D;
			public const uint SA_UseReturn = 0x1003080E;
			public const uint SA_MoveFromBagToStorage = 0x1003080F;
			public const uint SA_MoveFromStorageToBag = 0x10030810;
			public const uint SA_DepositMoney = 0x10030811;
			public const uint SA_WithdrawalMoney = 0x10030812;
			public const uint SA_SellItems = 0x10030813;
			public const uint SA_MoveFromBagToPetDeck = 0x10030814;
			public const uint SA_MoveFromPetDeckToBag = 0x10030815;
			public const uint SA_FeedFromPetDeck = 0x10030816;
			public const uint SA_InstallPetEquipItem = 0x10030817;
			public const uint SA_UpgradePetEquipItem = 0x10030818;
			public const uint SA_ExtendPeriodFromPetDeck = 0x10030819;
			public const uint SA_UpgradeItem = 0x10030820;
			public const uint SA_ExpandStorage = 0x10030821;
			public const uint SA_UseBuffPotion = 0x10030840;
			public const uint SN_RescissionPet = 0x100308A0;
			public const uint SN_CallPet = 0x100308A1;
			public const uint SN_UseMegaphoneNormal = 0x100308A2;
			public const uint SN_UseMegaphoneHight = 0x100308A3;
			public const uint SN_UseMegaphoneThreeLine = 0x100308A4;
			public const uint SN_UseMegaphone = 0x100308A5;
			public const uint SN_MegaphoneInUse = 0x100308A6;
			public const uint SN_AutoHuntPotion = 0x100308A7;
			public const uint SN_UpdateBindData = 0x100308A8;
			public const uint SN_UseMegaphoneItem = 0x100308A9;
		}
		#endregion
		#region User
		/// <summary>
		/// Uses feature byte 0x09. QA runs from 03 to 41 with gaps, and CN runs from A1 to A6. The
		/// SN members fall into bands: views at 11 to 16, friends at B1 to BC, chat at C0 to C4, a
		/// notice at D0, attendance at E0 to E7, and counters at F0 to FA. Two SN members and one
		/// CN member sit outside these bands, so the bands are not strict prefix ranges.
		/// </summary>
		public class User
		{
			public const uint QA_ChatAll = 0x10030903;
			public const uint QA_ChatParty = 0x10030904;
			public const uint QA_SearchOffline = 0x10030906;
			public const uint QA_SearchNear = 0x10030907;
			public const uint QA_PurchaseStamina = 0x10030908;
			public const uint QA_FriendRequest = 0x1003090A;
			public const uint QA_FriendAccept = 0x1003090B;
			public const uint QA_FriendRefuse = 0x1003090C;
			public const uint QA_FriendDelete = 0x1003090D;
			public const uint QA_UserMiniView = 0x1003090E;
			public const uint QA_RefreshChannelList = 0x1003090F;
			public const uint QA_ReadFriendsLocation = 0x10030910;
			public const uint QA_ChatWhisper = 0x10030920;
			public const uint QA_TutorialSkip = 0x10030921;
			public const uint QA_CustomizeShape = 0x10030922;
			public const uint QA_EnterBeautyShop = 0x10030923;
			public const uint QA_ChatGuild = 0x10030924;
			public const uint QA_HpPotionUseRate = 0x10030925;
			public const uint QA_MpPotionUseRate = 0x10030926;
			public const uint QA_EnterGoldLeafShop = 0x10030927;
			public const uint QA_OpenFriendFollow = 0x10030930;
			public const uint QA_FriendFollow = 0x10030931;
			public const uint QA_NickNameSearch = 0x10030932;
			public const uint QA_CheerupReward = 0x10030933;
			public const uint QA_Dropout = 0x10030934;
			public const uint QA_SetupCharacter = 0x10030935;
			public const uint QA_SetupAccount = 0x10030936;
			public const uint QA_PetBuffSkillRegist = 0x10030937;
			public const uint QA_PetBuffSkillRegistClear = 0x10030938;
			public const uint QA_StartSystemTutorial = 0x10030939;
			public const uint QA_ReadPartyUserList = 0x1003093A;
			public const uint QA_PartyLeaderFollow = 0x1003093B;
			public const uint QA_PetBuffSetSkillRegist = 0x1003093C;
			public const uint QA_PetBuffSetSkillRegistClear = 0x1003093D;
			public const uint QA_PetBuffItemRegist = 0x1003093E;
			public const uint QA_PetBuffItemRegistClear = 0x1003093F;
			public const uint QA_PetFeverRegist = 0x10030940;
			public const uint QA_UseFreeStamina = 0x10030941;
			/// <summary>
			/// CN_FriendMiniView is 0x100309A1 but SN_FriendMiniView is 0x100309B4. This pair
			/// shares a suffix but not a number.
			/// </summary>
			public const uint CN_FriendMiniView = 0x100309A1;
			public const uint CN_EnableControl = 0x100309A2;
			public const uint CN_ChannelAway = 0x100309A3;
			public const uint CN_InspectAway = 0x100309A4;
			public const uint CN_ControlTarget = 0x100309A5;
			public const uint CN_KeyDown = 0x100309A6;
			/// <summary>
			/// SN_InitStaminaPurchaseInfo (09) and SN_UpdateStamina (05) fill the two holes in the
			/// low QA run: 05 lies between QA_ChatParty (04) and QA_SearchOffline (06), and 09
			/// between QA_PurchaseStamina (08) and QA_FriendRequest (0A). A new QA number here must
			/// not take these.
			/// </summary>
			public const uint SN_InitStaminaPurchaseInfo = 0x10030909;
			public const uint SN_UpdateStamina = 0x10030905;
			public const uint SN_CharacterView = 0x10030911;
			public const uint SN_SuitView = 0x10030912;
			public const uint SN_PetView = 0x10030913;
			public const uint SN_ExtraView = 0x10030914;
			public const uint SN_NickNameSearchCharView = 0x10030915;
			public const uint SN_NickNameSearchSuitView = 0x10030916;
			public const uint SN_Friend = 0x100309B1;
			public const uint SN_FriendOnline = 0x100309B2;
			public const uint SN_FriendOffline = 0x100309B3;
			public const uint SN_FriendMiniView = 0x100309B4;
			public const uint SN_FriendRequest = 0x100309B5;
			public const uint SN_FriendDelete = 0x100309B6;
			public const uint SN_FriendRefuse = 0x100309B7;
			public const uint SN_EnableControl = 0x100309B8;
			public const uint SN_ReadLocation = 0x100309B9;
			public const uint SN_FriendChangeWorld = 0x100309BA;
			public const uint SN_FriendChangeTicket = 0x100309BB;
			public const uint SN_FriendFollowAlarm = 0x100309BC;
			public const uint SN_ChatAll = 0x100309C0;
			public const uint SN_ChatParty = 0x100309C1;
			public const uint SN_ChatWhisper = 0x100309C2;
			public const uint SN_ChatGuild = 0x100309C3;
			public const uint SN_ChatWhisperNew = 0x100309C4;
			public const uint SN_Notify = 0x100309D0;
			public const uint SN_Attendent = 0x100309E0;
			/// <summary>
			/// CN_TutorialFinish takes E1 inside the attendance SN band, and SN_UpdateItemTeleport,
			/// listed further down, takes E2. The band E0 to E7 is full, mixing two prefixes.
			/// </summary>
			public const uint CN_TutorialFinish = 0x100309E1;
			public const uint SN_AttendanceDayAfterDay = 0x100309E3;
			public const uint SN_AttendanceComebackUser = 0x100309E4;
			public const uint SN_ComebackUser = 0x100309E5;
			public const uint SN_CombackUserEvent = 0x100309E6;
			public const uint SN_AttendanceNewSemester = 0x100309E7;
			public const uint SN_UpdateItemTeleport = 0x100309E2;
			public const uint SN_InsertTicket = 0x100309F0;
			public const uint SN_UpdateTicket = 0x100309F1;
			public const uint SN_UpdateSkillPoint = 0x100309F2;
			public const uint SN_DecreaseIndividualCooltime = 0x100309F3;
			public const uint SN_RegistKeepSkillCooltime = 0x100309F4;
			public const uint SN_ChangeCrystal = 0x100309F5;
			public const uint SN_ChangeCharSlot = 0x100309F6;
			public const uint SN_UpdateBlessing = 0x100309F7;
			public const uint SN_ReadPartyUserList = 0x100309F8;
			public const uint SN_HomingTarget = 0x100309F9;
			public const uint SN_UpdateAccountLimiter = 0x100309FA;
		}
		#endregion
		#region Guild
		/// <summary>
		/// Uses feature byte 0x0A. The QA values run from 01 to 31, skipping 05 and 20. CN takes
		/// AA0 and AA1. The SN run covers AA1 to AC6, skipping AAA, AAB and AB4. Only SN_Empty
		/// shares a number with a CN member.
		/// </summary>
		public class Guild
		{
			public const uint QA_Create = 0x10030A01;
			public const uint QA_Destroy = 0x10030A02;
			public const uint QA_RequestJoin = 0x10030A03;
			public const uint QA_AcceptJoin = 0x10030A04;
			public const uint QA_Exit = 0x10030A06;
			public const uint QA_Kick = 0x10030A07;
			public const uint QA_ChangeLeader = 0x10030A08;
			public const uint QA_ReadOfflineView = 0x10030A09;
			public const uint QA_SearchName = 0x10030A0A;
			public const uint QA_SearchNo = 0x10030A0B;
			public const uint QA_SearchRecommend = 0x10030A0C;
			public const uint QA_SearchRanking = 0x10030A0D;
			public const uint QA_DeleteJoin = 0x10030A0E;
			public const uint QA_ReadJoinView = 0x10030A0F;
			public const uint QA_RequestInvite = 0x10030A10;
			public const uint QA_AcceptInvite = 0x10030A11;
			public const uint QA_ChangeMark = 0x10030A12;
			public const uint QA_ChangeDescription = 0x10030A13;
			public const uint QA_ChangeCondition = 0x10030A14;
			public const uint QA_EnterAgit = 0x10030A15;
			public const uint QA_SelectSealed = 0x10030A16;
			public const uint QA_ReadSeal = 0x10030A17;
			public const uint QA_ReadSealView = 0x10030A18;
			public const uint QA_LeaveAgit = 0x10030A19;
			public const uint QA_IncreasedTribute = 0x10030A1A;
			public const uint QA_ReadGuardian = 0x10030A1B;
			public const uint QA_BanquetCreate = 0x10030A1C;
			public const uint QA_BanquetEnter = 0x10030A1D;
			public const uint QA_ReadGuilderLocation = 0x10030A1E;
			public const uint QA_UnrequestJoin = 0x10030A1F;
			public const uint QA_ChangeGrade = 0x10030A21;
			public const uint QA_NotRestrictJoin = 0x10030A22;
			public const uint QA_WriteNotice = 0x10030A23;
			public const uint QA_ReadNotice = 0x10030A24;
			public const uint QA_ReadNoticeView = 0x10030A25;
			public const uint QA_ReWriteNotice = 0x10030A26;
			public const uint QA_DeleteNotice = 0x10030A27;
			public const uint QA_ReadAttendanceGuilder = 0x10030A28;
			public const uint QA_GuildAttendance = 0x10030A29;
			public const uint QA_GetAttendanceReward = 0x10030A2A;
			public const uint QA_ReadAttendanceView = 0x10030A2B;
			public const uint QA_UseBuff = 0x10030A2C;
			public const uint QA_LearnBuff = 0x10030A2D;
			public const uint QA_GuildBanquetStart = 0x10030A2E;
			public const uint QA_CheckNotConnectLeader = 0x10030A2F;
			public const uint QA_SearchNew = 0x10030A30;
			public const uint QA_BanqueView = 0x10030A31;
			public const uint CN_JoinList = 0x10030AA0;
			/// <summary>
			/// CN_InviteRefuse and SN_Empty are both 0x10030AA1. Meanwhile SN_InviteRefuse is
			/// 0x10030ABA and SN_JoinList is 0x10030AB9, not the AA0 of CN_JoinList. The matching
			/// suffixes in this group do not imply matching numbers.
			/// </summary>
			public const uint CN_InviteRefuse = 0x10030AA1;
			public const uint SN_Empty = 0x10030AA1;
			public const uint SN_Info = 0x10030AA2;
			public const uint SN_Join = 0x10030AA3;
			public const uint SN_Exit = 0x10030AA4;
			public const uint SN_Insert = 0x10030AA5;
			public const uint SN_Remove = 0x10030AA6;
			public const uint SN_Online = 0x10030AA7;
			public const uint SN_Offline = 0x10030AA8;
			public const uint SN_Invite = 0x10030AA9;
			public const uint SN_OnlineList = 0x10030AAC;
			public const uint SN_ChangeLeader = 0x10030AAD;
			public const uint SN_ChangeMark = 0x10030AAE;
			public const uint SN_ChangeDescription = 0x10030AAF;
			public const uint SN_ChangeCondition = 0x10030AB0;
			public const uint SN_ChangeGuilderLevel = 0x10030AB1;
			public const uint SN_ClearGuildJoining = 0x10030AB2;
			public const uint SN_UpdateUnSealList = 0x10030AB3;
			public const uint SN_CompleteUnSeal = 0x10030AB5;
			public const uint SN_LeaderInfo = 0x10030AB6;
			public const uint SN_BanquetCreate = 0x10030AB7;
			public const uint SN_BanquetEnter = 0x10030AB8;
			public const uint SN_JoinList = 0x10030AB9;
			public const uint SN_InviteRefuse = 0x10030ABA;
			public const uint SN_GuilderChange = 0x10030ABB;
			public const uint SN_ChangeGrade = 0x10030ABC;
			public const uint SN_PointAdd = 0x10030ABD;
			public const uint SN_GuildPointAdd = 0x10030ABE;
			public const uint SN_WriteNotice = 0x10030ABF;
			public const uint SN_ReWriteNotice = 0x10030AC0;
			public const uint SN_DeleteNotice = 0x10030AC1;
			public const uint SN_LearnBuff = 0x10030AC2;
			public const uint SN_GuildAttendance = 0x10030AC3;
			public const uint SN_GetAttendanceReward = 0x10030AC4;
			public const uint SN_GuildBuffCoolTime = 0x10030AC5;
			public const uint SN_GuildBanquetExp = 0x10030AC6;
		}
		#endregion
		#region Elite
		/// <summary>
		/// Uses feature byte 0x0C. CQ and SA share 01 to 0D suffix by suffix, and the two QA
		/// members take 0E and 0F right after them. SN_OneMoreReward stands alone at 91. CN_Refuse
		/// and SN_Refuse share AA. The other SN members run from A1 to B5.
		/// </summary>
		public class Elite
		{
			public const uint CQ_QuickEnter = 0x10030C01;
			public const uint CQ_TimeExtend = 0x10030C02;
			public const uint CQ_ReturnPosition = 0x10030C03;
			public const uint CQ_SelectReward = 0x10030C04;
			public const uint CQ_Create = 0x10030C05;
			public const uint CQ_Start = 0x10030C06;
			public const uint CQ_InviteGuilder = 0x10030C07;
			public const uint CQ_RoomChange = 0x10030C08;
			public const uint CQ_Accept = 0x10030C09;
			public const uint CQ_OpenElite = 0x10030C0A;
			public const uint CQ_CashRevive = 0x10030C0B;
			public const uint CQ_InviteFriend = 0x10030C0C;
			public const uint CQ_ItemRevive = 0x10030C0D;
			public const uint QA_OneMoreReward = 0x10030C0E;
			public const uint QA_OneMoreRewardSelect = 0x10030C0F;
			public const uint SA_QuickEnter = 0x10030C01;
			public const uint SA_TimeExtend = 0x10030C02;
			public const uint SA_ReturnPosition = 0x10030C03;
			public const uint SA_SelectReward = 0x10030C04;
			public const uint SA_Create = 0x10030C05;
			public const uint SA_Start = 0x10030C06;
			public const uint SA_InviteGuilder = 0x10030C07;
			public const uint SA_RoomChange = 0x10030C08;
			public const uint SA_Accept = 0x10030C09;
			public const uint SA_OpenElite = 0x10030C0A;
			public const uint SA_CashRevive = 0x10030C0B;
			public const uint SA_InviteFriend = 0x10030C0C;
			public const uint SA_ItemRevive = 0x10030C0D;
			public const uint CN_Refuse = 0x10030CAA;
			public const uint SN_OneMoreReward = 0x10030C91;
			public const uint SN_QuickEnter = 0x10030CA1;
			public const uint SN_TimeExtend = 0x10030CA2;
			public const uint SN_Clear = 0x10030CA3;
			public const uint SN_SelectReward = 0x10030CA4;
			public const uint SN_MapInfo = 0x10030CA5;
			public const uint SN_ChangeWarpState = 0x10030CA6;
			public const uint SN_Reward = 0x10030CA7;
			public const uint SN_Invite = 0x10030CA8;
			public const uint SN_RoomChange = 0x10030CA9;
			public const uint SN_Refuse = 0x10030CAA;
			public const uint SN_Notify = 0x10030CAB;
			public const uint SN_DeadDummyCountNotify = 0x10030CAC;
			public const uint SN_Leave = 0x10030CAD;
			public const uint SN_InitEliteTimeRecord = 0x10030CAE;
			public const uint SN_InsertEliteTimeRecord = 0x10030CB0;
			public const uint SN_UpdateEliteTimeRecord = 0x10030CB1;
			public const uint SN_Effect = 0x10030CB4;
			public const uint SN_ChatBubble = 0x10030CB5;
			/// <summary>
			/// Listed after SN_ChatBubble (B5) but numbered B2 and B3, which fills the gap left
			/// after SN_UpdateEliteTimeRecord (B1). In the SN run only AF belongs to no member
			/// here.
			/// </summary>
			public const uint SN_ZakumStart = 0x10030CB2;
			public const uint SN_ZakumFinish = 0x10030CB3;
		}
		#endregion
		#region Mail
		/// <summary>
		/// Uses feature byte 0x0B, so numerically it sits between Guild (0A) and Elite (0C) even
		/// though it is listed after Elite. QA_AcceptMail takes 00 and the SN members take 10 to
		/// 12.
		/// </summary>
		public class Mail
		{
			public const uint QA_AcceptMail = 0x10030B00;
			public const uint SN_MailList = 0x10030B10;
			public const uint SN_NewMail = 0x10030B11;
			public const uint SN_RemoveMail = 0x10030B12;
		}
		#endregion
		#region CashShop
		/// <summary>
		/// Uses feature byte 0x0E. Feature byte 0x0D belongs to no group in Game; 0x10031Dxx in
		/// ThemaDungeon is a different range.
		/// </summary>
		public class CashShop
		{
			public const uint QA_CashItemBuy = 0x10030E00;
			public const uint QA_CashItemGift = 0x10030E01;
			public const uint QA_CashBuy = 0x10030E10;
		}
		#endregion
		#region Operate
		/// <summary>
		/// Uses feature byte 0x0F. The QA values take 01 to 08 (04 unused) and 15 to 2B.
		/// CN_XignCodeCheck takes 10 between them. The SN members form an unbroken run from 70 to
		/// 7F, so the next SN number would be 0x10030F80.
		/// </summary>
		public class Operate
		{
			public const uint QA_Ping = 0x10030F01;
			public const uint QA_Coupon = 0x10030F02;
			public const uint QA_ReadPurchase = 0x10030F03;
			/// <summary>
			/// Numbered 0x20, which puts it between QA_ExpirePeriod (1F) and QA_LevelReward (21),
			/// even though it is listed near the top.
			/// </summary>
			public const uint QA_ReadEventDuty = 0x10030F20;
			public const uint QA_ReadAttendance = 0x10030F05;
			public const uint QA_Association = 0x10030F06;
			public const uint QA_ChoiceOnlineID = 0x10030F07;
			public const uint QA_ReadCristalShop = 0x10030F08;
			public const uint CN_XignCodeCheck = 0x10030F10;
			public const uint QA_ReadAttendanceDayAfterDay = 0x10030F15;
			public const uint QA_ReadAttendanceMonth = 0x10030F16;
			public const uint QA_ReadEventPackage = 0x10030F17;
			public const uint QA_AssociationClear = 0x10030F18;
			public const uint QA_ReadExpedition = 0x10030F19;
			public const uint QA_ReadAuction = 0x10030F1A;
			public const uint QA_ReadCristalShopTab = 0x10030F1B;
			public const uint QA_ReadAttendanceDayAfetDay = 0x10030F1C;
			public const uint QA_ReadAttendanceComebackUser = 0x10030F1D;
			public const uint QA_ReadComebackUser = 0x10030F1E;
			public const uint QA_ExpirePeriod = 0x10030F1F;
			public const uint QA_LevelReward = 0x10030F21;
			public const uint QA_ReadLevelReward = 0x10030F22;
			public const uint QA_ReadAttendanceNewSemester = 0x10030F23;
			public const uint QA_ReadEventRoulette = 0x10030F24;
			public const uint QA_EventRoulette = 0x10030F25;
			public const uint QA_ReadMonthlyCharge = 0x10030F26;
			public const uint QA_RingEventUpgrade = 0x10030F27;
			public const uint QA_WelcomeReward = 0x10030F2A;
			public const uint QA_ReadEventReward = 0x10030F2B;
			public const uint SN_Notice = 0x10030F70;
			public const uint SN_Shutdown = 0x10030F71;
			public const uint SN_Developer = 0x10030F72;
			public const uint SN_AttendentReward = 0x10030F73;
			public const uint SN_XignCodeSeed = 0x10030F74;
			public const uint SN_ChoiceOnlineID = 0x10030F75;
			public const uint SN_AccessBan = 0x10030F76;
			public const uint SN_CountLimit = 0x10030F77;
			public const uint SN_ChatBan = 0x10030F78;
			public const uint SN_ChatUnBan = 0x10030F79;
			public const uint SN_HotTime = 0x10030F7A;
			public const uint SN_EventCountLimit = 0x10030F7B;
			public const uint SN_LogInOutTime = 0x10030F7C;
			public const uint SN_Error = 0x10030F7D;
			public const uint SN_ResetAccountTimeRecord = 0x10030F7E;
			public const uint SN_GoldAppleNotice = 0x10030F7F;
		}
		#endregion
		#region Expedition
		/// <summary>
		/// Uses feature byte 0x10. QA takes 02 to 0D, and SN takes 50 to 5A plus 80 to 84.
		/// CN_TimeExtend, CN_RoomChange and CN_Refuse equal their SN namesakes at 80 to 82.
		/// CN_TimeLimitRefresh shares 83 with SN_TimeLimitOpen, a different suffix.
		/// </summary>
		public class Expedition
		{
			public const uint QA_Info = 0x10031002;
			public const uint QA_Revive = 0x10031003;
			public const uint QA_ReviveCash = 0x10031004;
			public const uint QA_RankingOpen = 0x10031005;
			public const uint QA_RankerInfo = 0x10031006;
			public const uint QA_ReviveItem = 0x10031007;
			public const uint QA_Create = 0x10031008;
			public const uint QA_QuickEnter = 0x10031009;
			public const uint QA_InviteFriend = 0x1003100A;
			public const uint QA_InviteGuilder = 0x1003100B;
			public const uint QA_Accept = 0x1003100C;
			public const uint QA_Start = 0x1003100D;
			public const uint CN_TimeExtend = 0x10031080;
			public const uint CN_RoomChange = 0x10031081;
			public const uint CN_Refuse = 0x10031082;
			public const uint CN_TimeLimitRefresh = 0x10031083;
			public const uint SN_DeleteExpedition = 0x10031050;
			public const uint SN_InsertExpedition = 0x10031051;
			public const uint SN_UpdateExpedition = 0x10031052;
			public const uint SN_CameraShake = 0x10031053;
			public const uint SN_TimeSlow = 0x10031054;
			public const uint SN_ExpeditionClear = 0x10031055;
			public const uint SN_ExpeditionNotify = 0x10031056;
			public const uint SN_EnterMessage = 0x10031057;
			public const uint SN_LeaveMessage = 0x10031058;
			public const uint SN_Invite = 0x10031059;
			public const uint SN_Start = 0x1003105A;
			public const uint SN_TimeExtend = 0x10031080;
			public const uint SN_RoomChange = 0x10031081;
			public const uint SN_Refuse = 0x10031082;
			public const uint SN_TimeLimitOpen = 0x10031083;
			public const uint SN_TimeOver = 0x10031084;
		}
		#endregion
		#region Auction
		/// <summary>
		/// Uses feature byte 0x11. The QA values run from 01 to 0A without gaps, and the single SN
		/// member is at 11.
		/// </summary>
		public class Auction
		{
			public const uint QA_SearchTradeItem = 0x10031101;
			public const uint QA_ItemSalesRegistration = 0x10031102;
			public const uint QA_CancelDeal = 0x10031103;
			public const uint QA_PurchaseItem = 0x10031104;
			public const uint QA_ReceiveMoney = 0x10031105;
			public const uint QA_SearchSellItemSummary = 0x10031106;
			public const uint QA_SearchSellItemDetail = 0x10031107;
			public const uint QA_TradeItemExtensionSpace = 0x10031108;
			public const uint QA_AuctionOpen = 0x10031109;
			public const uint QA_ItemSalesStandardPrice = 0x1003110A;
			public const uint SN_AuctionItemSoldOut = 0x10031111;
		}
		#endregion
		#region MiniDungeon
		/// <summary>
		/// Uses feature byte 0x12. The second hex digit of the low byte sorts the prefixes: QA at
		/// 01 to 05, SN at 11 to 17, CN at 21 and 22. No number is shared across prefixes.
		/// </summary>
		public class MiniDungeon
		{
			public const uint QA_Open = 0x10031201;
			public const uint QA_ContinueChallenge = 0x10031202;
			public const uint QA_Enter = 0x10031203;
			public const uint QA_MinidungeonRevive = 0x10031204;
			public const uint QA_InGameBuyBuff = 0x10031205;
			public const uint SN_Result = 0x10031211;
			public const uint SN_PlayTimeStart = 0x10031212;
			public const uint SN_KillMonsterCount = 0x10031213;
			public const uint SN_GainMoney = 0x10031214;
			public const uint SN_GainExp = 0x10031215;
			public const uint SN_GainDamage = 0x10031216;
			public const uint SN_StopTimer = 0x10031217;
			public const uint CN_ResultConfirm = 0x10031221;
			public const uint CN_Giveup = 0x10031222;
		}
		#endregion
		#region CristalShop
		/// <summary>
		/// Uses feature byte 0x13. Store.QA_CrystalItemBuy is 0x10031A02, a different number
		/// despite the similar name, so the two cannot be swapped for each other.
		/// </summary>
		public class CristalShop
		{
			public const uint QA_CristalItemBuy = 0x10031301;
			public const uint QA_CristalShopOpen = 0x10031302;
		}
		#endregion
		#region Purchase
		/// <summary>
		/// Uses feature byte 0x14. QA takes 21 to 23, CN takes 70 and 71, and SN takes A0 and A1.
		/// No member here uses low bytes 00 to 20.
		/// </summary>
		public class Purchase
		{
			public const uint QA_Approval = 0x10031421;
			public const uint QA_Purchase = 0x10031422;
			public const uint QA_StoreType = 0x10031423;
			public const uint CN_ReceiptOpen = 0x10031470;
			public const uint CN_ReceiptData = 0x10031471;
			public const uint SN_PurchaseCancel = 0x100314A0;
			public const uint SN_UpdateCash = 0x100314A1;
		}
		#endregion
		#region ToOnline
		/// <summary>
		/// Its values lie in 0x015000xx, outside the 0x1003 range the other groups use. They still
		/// share the uint type, so nothing in the type system keeps them apart from the others.
		/// </summary>
		public class ToOnline
		{
			public const uint QA_LoginID = 0x01500001;
			public const uint QA_LoginToy = 0x01500002;
			public const uint QA_Reward = 0x01500003;
		}
		#endregion
		#region Ranking
		/// <summary>
		/// Uses feature byte 0x15. QA takes 00 to 09 plus 20 and 40, and SN takes 10 to 17.
		/// QA_MurungRewardConfirm (40) is listed among the low QA values, and QA_ScoreInsertUpdate
		/// (20) after the SN block. Listing order again does not follow the numbers.
		/// </summary>
		public class Ranking
		{
			public const uint QA_Open = 0x10031500;
			public const uint QA_SelectRangeFromIndex = 0x10031501;
			public const uint QA_SelectRangeFromCharNo = 0x10031502;
			public const uint QA_SelectMurungFromType = 0x10031503;
			public const uint QA_SelectMurungFromIndex = 0x10031504;
			public const uint QA_SelectMurungFromCharNo = 0x10031505;
			public const uint QA_SelectMurungInfo = 0x10031506;
			public const uint QA_AcceptMurungReward = 0x10031507;
			public const uint QA_SelectMurungRewardInfo = 0x10031508;
			public const uint QA_SelectMurungReward = 0x10031509;
			public const uint QA_MurungRewardConfirm = 0x10031540;
			public const uint SN_RankCharView = 0x10031510;
			public const uint SN_RankSuitView = 0x10031511;
			public const uint SN_StartRendering = 0x10031512;
			public const uint SN_RankList = 0x10031513;
			public const uint SN_MurungRankCharView = 0x10031514;
			public const uint SN_MurungRankSuitView = 0x10031515;
			public const uint SN_MurungStartRendering = 0x10031516;
			public const uint SN_MurungRankList = 0x10031517;
			public const uint QA_ScoreInsertUpdate = 0x10031520;
		}
		#endregion
		#region ThemaDungeon
		/// <summary>
		/// These members are static fields, not const. They are read at run time, hold whatever
		/// value was last assigned, and cannot serve as switch case labels or attribute arguments;
		/// code matching against them must compare values, for example with if/else. The group
		/// spans several feature bytes: 0x17 for common and NetPyramid messages, 0x18 daily
		/// dungeon, 0x19 dojo, 0x1C quest dungeon and 0x1D quiz dungeon.
		/// </summary>
		public class ThemaDungeon
		{
			/// <summary>
			/// Within 0x17 the common members split by the second hex digit: QA at 01 to 06, CN at
			/// 21 to 25, SN at 41 to 50.
			/// </summary>
			public static uint QA_ReturnPosition = 0x10031701;
			public static uint QA_InviteFriend = 0x10031702;
			public static uint QA_InviteGuilder = 0x10031703;
			public static uint QA_Accept = 0x10031704;
			public static uint QA_ThemaDungeonItemRevive = 0x10031705;
			public static uint QA_ThemaDungeonCashRevive = 0x10031706;
			/// <summary>
			/// Unlike in Expedition, the CN and SN members with matching suffixes differ here:
			/// CN_TimeExtend is 0x21 but SN_TimeExtend is 0x46, and CN_Refuse is 0x23 but SN_Refuse
			/// is 0x44.
			/// </summary>
			public static uint CN_TimeExtend = 0x10031721;
			public static uint CN_RoomChange = 0x10031722;
			public static uint CN_Refuse = 0x10031723;
			public static uint CN_ChangeAutoHunt = 0x10031724;
			public static uint CN_DungeonSerialize = 0x10031725;
			public static uint SN_EnterMessage = 0x10031741;
			public static uint SN_LeaveMessage = 0x10031742;
			public static uint SN_Invite = 0x10031743;
			public static uint SN_Refuse = 0x10031744;
			public static uint SN_RoomChange = 0x10031745;
			public static uint SN_TimeExtend = 0x10031746;
			public static uint SN_InsertThemaDungeon = 0x10031747;
			public static uint SN_UpdateThemaDungeon = 0x10031748;
			public static uint SN_ChangeAutoHunt = 0x10031749;
			public static uint SN_DungeonUISetting = 0x1003174A;
			public static uint SN_MainUISetting = 0x1003174B;
			public static uint SN_DungeonSerialize = 0x1003174C;
			public static uint SN_KillNotify = 0x1003174D;
			public static uint SN_ShowDialog = 0x1003174E;
			public static uint SN_ThemaDungeonTimeLimitOpen = 0x1003174F;
			public static uint SN_ThemaDungeonTimeWarning = 0x10031750;
			/// <summary>
			/// Moves to feature byte 0x1C, above Event's 0x1B, even though it is listed within
			/// ThemaDungeon. QA takes 00 to 03 and the clear message takes 50.
			/// </summary>
			public static uint QA_QuestDungeonOpen = 0x10031C00;
			public static uint QA_QuestDungeonCreate = 0x10031C01;
			public static uint QA_QuestDungeonQuickEnter = 0x10031C02;
			public static uint QA_QuestDungeonStart = 0x10031C03;
			public static uint SN_QuestDungeonClear = 0x10031C50;
			/// <summary>
			/// The NetPyramid members go back to feature byte 0x17 and sit above the common ones:
			/// QA at 60 to 64, SN at 80 to 85.
			/// </summary>
			public static uint QA_NetPyramidOpen = 0x10031760;
			public static uint QA_NetPyramidCreate = 0x10031761;
			public static uint QA_NetPyramidQuickEnter = 0x10031762;
			public static uint QA_NetPyramidStart = 0x10031763;
			public static uint QA_UseEyeItem = 0x10031764;
			public static uint SN_NetPyramidClear = 0x10031780;
			public static uint SN_NetPyramidDecrementLife = 0x10031781;
			public static uint SN_NetPyramidAddPoint = 0x10031782;
			public static uint SN_NetPyramidSystemNotify = 0x10031783;
			public static uint SN_NetPyramidWaveInfo = 0x10031784;
			public static uint SN_UseEyeItem = 0x10031785;
			/// <summary>
			/// Uses feature byte 0x18 for the daily dungeon, with QA at 00 and 01 and SN at 50 to
			/// 53.
			/// </summary>
			public static uint QA_DailyDungeonOpen = 0x10031800;
			public static uint QA_DailyDungeonStart = 0x10031801;
			public static uint SN_DailyDungeonStart = 0x10031850;
			public static uint SN_DailyDungeonEnterBoss = 0x10031851;
			public static uint SN_DailyDungeonClear = 0x10031852;
			public static uint SN_DailyDungeonFail = 0x10031853;
			/// <summary>
			/// Uses feature byte 0x19. SN_TimeLimitOpen through SN_PotionCoolTime (51 to 56) follow
			/// SN_MulungDojoClear (50) in that byte. They are distinct from
			/// SN_ThemaDungeonTimeLimitOpen, which is 0x1003174F.
			/// </summary>
			public static uint QA_MulungDojoOpen = 0x10031900;
			public static uint QA_MulungDojoStart = 0x10031901;
			public static uint SN_MulungDojoClear = 0x10031950;
			public static uint SN_TimeLimitOpen = 0x10031951;
			public static uint SN_TimeOver = 0x10031952;
			public static uint SN_Effect = 0x10031953;
			public static uint SN_Clear = 0x10031954;
			public static uint SN_ChangedFloor = 0x10031955;
			public static uint SN_PotionCoolTime = 0x10031956;
			/// <summary>
			/// Uses feature byte 0x1D. QA takes 00 and 01, and the SN run follows straight on from
			/// 02 to 0A, so QA and SN share one unbroken sequence.
			/// </summary>
			public static uint QA_QuizDungeonQuickEnter = 0x10031D00;
			public static uint QA_QuizDungeonLeave = 0x10031D01;
			public static uint SN_QuizDungeonStart = 0x10031D02;
			public static uint SN_QuizDungeonFinish = 0x10031D03;
			public static uint SN_QuizDungeonQuestion = 0x10031D04;
			public static uint SN_QuizDungeonAnswer = 0x10031D05;
			public static uint SN_QuizDungeonMessage = 0x10031D06;
			public static uint SN_QuizDungeonCounting = 0x10031D07;
			public static uint SN_QuizDungeonReward = 0x10031D08;
			public static uint SN_QuizDungeonWaitLeave = 0x10031D09;
			public static uint SN_QuizDungeonLeave = 0x10031D0A;
		}
		#endregion
		#region Store
		/// <summary>
		/// Uses feature byte 0x1A. Like ThemaDungeon it declares static fields, so these values are
		/// read at run time and cannot be used as switch case labels.
		/// </summary>
		public class Store
		{
			public static uint QA_StoreOpen = 0x10031A00;
			public static uint QA_ProductListItemBuy = 0x10031A01;
			public static uint QA_CrystalItemBuy = 0x10031A02;
		}
		#endregion
		#region Event
		/// <summary>
		/// Uses feature byte 0x1B and declares static fields as well. QA runs from 01 to 08 without
		/// gaps, and the single SN member sits at A0.
		/// </summary>
		public class Event
		{
			public static uint QA_DiceRewardInfo = 0x10031B01;
			public static uint QA_DiceRun = 0x10031B02;
			public static uint QA_DiceCycleReward = 0x10031B03;
			public static uint QA_RockPaperScissorsInfo = 0x10031B04;
			public static uint QA_RockPaperScissorsRun = 0x10031B05;
			public static uint QA_MaeSaengOpen = 0x10031B06;
			public static uint QA_PlayTimeEventInfo = 0x10031B07;
			public static uint QA_PlayTimeEventReward = 0x10031B08;
			public static uint SN_MaeSaengLotto = 0x10031BA0;
		}
		#endregion
	}
	#endregion
}
