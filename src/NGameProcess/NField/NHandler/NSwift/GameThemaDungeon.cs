/*
 * Receives thema dungeon event callbacks and forwards each one to the client-side dungeon UI and
 * functions. Most handlers resolve a per-dungeon strategy with ThemaDungeon.GetStrategy from the
 * local user's ThemaDungeon.Flyweight and delegate to it, so they read whatever flyweight is
 * currently stored on the user. OnAcceptAway sets that flyweight and the mode index from the
 * pending invite before the accept request is sent. Other handlers go straight to the daily
 * dungeon, NetPyramid, MulungDojo, quest dungeon or OX quiz functions. Some choose a branch by
 * comparing the flyweight's DungeonType text with "QuestDungeon".
 */
using System.Collections.Generic;
using Swift.Infra;

namespace NGameProcess.NField.NHandler.NSwift
{
	class GameThemaDungeon : Logic.NEvent.IGameThemaDungeon
	{
		/// <summary>
		/// Reads the pending invite, which OnAccept later releases, so this must run while the
		/// invite is still held. It stores the invited dungeon's flyweight and mode on the user
		/// before sending QA_Accept, so later GetStrategy calls that read
		/// User.ThemaDungeon.Flyweight resolve to the invited dungeon.
		/// </summary>
		public void OnAcceptAway()
		{
			var user = Logic.Static.Entity.User;
			var inviteData = user.ThemaDungeon.GetInviteData();
			user.ThemaDungeon.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(inviteData.ThemaDungeonIndex);
			user.ThemaDungeon.ModeIndex = inviteData.ModeIndex;
			Logic.NPerform.NGame.NThemaDungeon.QA_Accept.Send(inviteData.ToInfraIndex, inviteData.DungeonNo);
		}

		/// <summary>
		/// Closes the keyboard and drops the stored invite data that OnAcceptAway read.
		/// </summary>
		public void OnAccept()
		{
			NGameProcess.NStatic.Keyboard.Close();
			Logic.Static.Entity.User.ThemaDungeon.ReleaseInvite();
		}

		/// <summary>
		/// Each handler of this shape resolves the strategy from the user's current flyweight on
		/// every call, so it follows whichever dungeon OnAcceptAway or a later change last stored.
		/// </summary>
		public void OnWaitRoomOpen(bool privateRoom, ulong masterCharNo, int userCount, bool autoHunt)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.OpenWaitRoom(privateRoom, masterCharNo, userCount, autoHunt);
		}
		public void OnRoomChange()
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ChangeRoom();
		}

		public void OnTimeExtend(uint startCountdownSec)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ExtendTime(startCountdownSec);
		}

		public void OnEnterMessage(string charName, int userCount)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.EnterMessage(charName, userCount);
		}

		public void OnLeaveMessage(long nextMasterCharNo, string charName, int userCount)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.LeaveMessage(nextMasterCharNo, charName, userCount);
		}

		/// <summary>
		/// Forwards the new auto-hunt state to the strategy and, only while the current world's
		/// emigrater type is ThemaWaitRoom, shows an on/off system message. The message key comes
		/// from the dungeon type: "QuestDungeon" uses the QuestDungeon keys and any other type uses
		/// the NetPyramid keys.
		/// </summary>
		public void OnChangeAutoHunt(bool autoHunt)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ChangeAutoHunt(autoHunt);

			var field = NGameObject.NObject.Static.Instance.Field;
			if (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaWaitRoom == field.World.Flyweight.Logic.Emigrater.eType)
			{
				if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.DungeonType.Text.Equals("QuestDungeon"))
				{
					if (autoHunt) NField.NFunction.NUI.SystemMessage.Notify("QuestDungeon_AutoHuntOn");
					else NField.NFunction.NUI.SystemMessage.Notify("QuestDungeon_AutoHuntOff");
				}
				else
				{
					if (autoHunt) NField.NFunction.NUI.SystemMessage.Notify("NetPyramid_AutoHuntOn");
					else NField.NFunction.NUI.SystemMessage.Notify("NetPyramid_AutoHuntOff");
				}
			}
		}

		public void OnReturnPosition()
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ReturnPosition();
		}

		public void OnInvite(uint error, string charName)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.Invite(error, charName);
		}

		/// <summary>
		/// Looks up the flyweight from the invite's own dungeon index rather than the user's
		/// current flyweight. An index not found in the table drops the invite without any message.
		/// </summary>
		public void OnInvited(ulong charNo, string charName, long themaDungeonNo, int themaDungeonIndex, int modeIndex, ushort localInfraIndex)
		{
			var themaDungeon = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.Container.SearchIndex(themaDungeonIndex);
			if (null == themaDungeon) return;

			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(themaDungeon);
			dungeon.Invited(charNo, charName, themaDungeonNo, themaDungeonIndex, modeIndex, localInfraIndex);
		}

		public void OnRefuse(string charName)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.Refuse(charName);
		}

		public void OnDungeonUISetting(bool visible)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ChangeDungeonUI(visible);
		}

		/// <summary>
		/// Negates the flag before passing it on, so visible true reaches ChangeMainUI as false.
		/// </summary>
		public void OnMainUISetting(bool visible)
		{
			bool invisible = visible ? false : true;
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ChangeMainUI(invisible);
		}

		/// <summary>
		/// Deserializes with the strategy for the flyweight passed in, not the one stored on the
		/// user. The reader is handed to DungeonDeserialize before the control check runs.
		/// </summary>
		public void OnDungeonSerialize(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight, int modeIndex, Swift.Infra.Network.Packet.Reader reader)
		{
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(flyweight);
			dungeon.DungeonDeserialize(reader);

			//해당던전 입장 시, 자동사냥이 꺼져있으며 로컬유저가 컨트롤 가능상태라면 컨트롤 불가상태로 만들어준다
			if(false == Logic.Static.Entity.User.ThemaDungeon.AutoHunt && true == Logic.Static.Entity.User.Property.Control.Enable)
			{
				Logic.NPerform.NGame.NUser.CN_EnableControl.Send(false, false);
			}
		}

		/// <summary>
		/// Builds "count / max" text, for example count 3 and maxCount 10 give "3 / 10". A quest
		/// dungeon shows it in its panel's kill count; every other type shows it as a system
		/// message using the "Notify" message type.
		/// </summary>
		public void OnKillNotify(int count, int maxCount)
		{
			string notifyMessage = "{0} / {1}";
			string param = string.Format(notifyMessage, count, maxCount);
			if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.DungeonType.Text.Equals("QuestDungeon"))
			{
				NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.SetKillCountInfo(param);
			}
			else
			{
				var messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Notify");
				NField.NFunction.NUI.SystemMessage.Notify(param, messageFlyweight);
			}
		}

		/// <summary>
		/// Only quest dungeons react. For any other dungeon type, the dialog index is ignored.
		/// </summary>
		public void OnShowDialog(int index)
		{
			if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.DungeonType.Text.Equals("QuestDungeon"))
			{
				NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.ShowDialogHelpMsg(index);
			}
		}

		public void OnDailyDungeonOpen()
		{
			NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.Open();
		}

		public void OnDailyDungeonStart()
		{
			NField.NFunction.NThemaDungeon.NDailyDungeon.DailyDungeon.Close();
		}

		/// <summary>
		/// If the daily dungeon panel already exists, only its active timer is refreshed from the
		/// user's DailyDungeon state. Otherwise the panel is opened.
		/// </summary>
		public void OnDailyDungeonStart(System.DateTime startTime, System.DateTime endTime)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			if (field.DailyDungeonPanel != null)
			{
				var activeTimer = Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.ActiveTimer;
				NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.SetActiveTimer(activeTimer);
			}
			else
			{
				NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.Open();
			}

		}

		public void OnDailyDungeonEnterBoss()
		{
			NField.NFunction.NUI.MainInterface.ShowBossFrameEffect();
		}

		/// <summary>
		/// Clears the boss frame and stops the panel timer before showing rewards. Each reward is
		/// shown at its list position. With three rewards the indexes are 0, 1 and 2, and only 2 is
		/// flagged as last. An empty list shows nothing.
		/// </summary>
		public void OnDailyDungeonClear(List<Logic.NFeature.NProperty.NThemaDungeon.DailyDungeon.Reward> rewardList)
		{
			NField.NFunction.NUI.MainInterface.HideBossFrameEffect();
			NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.SetActiveTimer(false);

			int idx = 0;
			foreach (Logic.NFeature.NProperty.NThemaDungeon.DailyDungeon.Reward eachReward in rewardList)
			{
				//마지막 index의 보상아이템을 설정할때는 팝업을 닫지않도록 한다
				bool lastIndex = (idx == rewardList.Count - 1) ? true : false;
				NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.ShowReward(idx, eachReward.rewardType, eachReward.rewardItemIndex, eachReward.rewardValue, eachReward.rewardItemPeriodIndex, lastIndex);
				idx++;
			}
		}

		public void OnDailyDungeonFail()
		{
			NField.NFunction.NUI.MainInterface.HideBossFrameEffect();
			NField.NFunction.NThemaDungeon.NDailyDungeon.Panel.Close();
		}

		/// <summary>
		/// Looks up the "NetPyramid" entry in DungeonTree and asserts that it exists and holds
		/// exactly one flyweight. The Open call takes flyweight[0] on that basis.
		/// </summary>
		public void OnNetPyramidOpen()
		{
			const string ui = "NetPyramid";
			List<Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight> flyweight;
			var result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue(ui, out flyweight);
			Trace.Assert(true == result);
			Trace.Assert(1 == flyweight.Count);
			NField.NFunction.NThemaDungeon.NNetPyramid.NetPyramid.Open(flyweight[0]);
		}

		/// <summary>
		/// Follows the same lookup as OnNetPyramidOpen, using the "QuestDungeon" key.
		/// </summary>
		public void OnQuestDungeonOpen()
		{
			const string ui = "QuestDungeon";
			List<Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight> flyweight;
			var result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue(ui, out flyweight);
			Trace.Assert(true == result);
			Trace.Assert(1 == flyweight.Count);
			NField.NFunction.NThemaDungeon.NQuestDungeon.QuestDungeon.Open(flyweight[0]);
		}

		/// <summary>
		/// Refreshes the eye item panel first. It then resolves the user who used the item: the
		/// local user if the handle matches, otherwise a search in the agent container. The use
		/// message is shown with that character's name only when the agent is found, has a player
		/// property, and the flyweight's message is non-empty.
		/// </summary>
		public void OnNetPyramidUseEyeItem(Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight flyweight, uint userHandle)
		{
			NField.NFunction.NThemaDungeon.NNetPyramid.Panel.RefreshEyeItem(flyweight);

			Logic.NFeature.IAgent agent = null;
			if (userHandle == Logic.Static.Entity.User.Handle) agent = Logic.Static.Entity.User;
			else agent = Logic.NFeature.NAgent.Static.Container.Search(userHandle);
			if (agent != null && agent.Property.Player != null && !string.IsNullOrEmpty(flyweight.UseMessage.Value))
			{
				NField.NFunction.NUI.SystemMessage.Notify(flyweight.UseMessage.Value, agent.Property.Player.CharName);
			}
		}

		/// <summary>
		/// Only the resulting point total is displayed. The panel's eye items are refreshed
		/// afterwards.
		/// </summary>
		public void OnNetPyramidAddPoint(int origin, int add, int result)
		{
			NField.NFunction.NUI.NMainInterface.NetPyramidPanel.SetPoint(result);
			NField.NFunction.NThemaDungeon.NNetPyramid.Panel.RefreshEyeItems(true);
		}

		public void OnNetPyramidChangePoint(int point)
		{
			NField.NFunction.NUI.NMainInterface.NetPyramidPanel.SetPoint(point);
			NField.NFunction.NThemaDungeon.NNetPyramid.Panel.RefreshEyeItems(true);
		}

		/// <summary>
		/// Closes the eye item popup before opening the result popup with the clear values.
		/// </summary>
		public void OnNetPyramidClear(int wave, int life, int point, int totalExp, int rewardType, int rewardGoldLeaf, int rewardItemIndex, int rewardItemStackCount, int rewardItemPeriodIndex)
		{
			NField.NFunction.NThemaDungeon.NNetPyramid.EyeItemPopup.Close();
			NField.NFunction.NThemaDungeon.NNetPyramid.ResultPopup.Open(wave, life, point, totalExp, rewardType, rewardGoldLeaf, rewardItemIndex, rewardItemStackCount, rewardItemPeriodIndex);
		}

		public void OnNetPyramidDecrementLife(int origin, int decrement, int result)
		{
			NField.NFunction.NUI.NMainInterface.NetPyramidPanel.SetLife(result);
		}

		public void OnNetPyramidSystemNotify(string languageCode)
		{
			NField.NFunction.NUI.SystemMessage.Notify(languageCode);
		}

		/// <summary>
		/// A duration of 0 shows the wave state as "FINAL"; otherwise the wave number is shown as
		/// text. The remaining time is set to duration in both cases.
		/// </summary>
		public void OnNetPyramidWaveInfo(int wave, int duration)
		{
			if (0 == duration) NField.NFunction.NThemaDungeon.NNetPyramid.Panel.SetWaveState("FINAL");
			else NField.NFunction.NThemaDungeon.NNetPyramid.Panel.SetWaveState(wave.ToString());
			NField.NFunction.NThemaDungeon.NNetPyramid.Panel.SetWaveRemainTime(duration);
		}

		/// <summary>
		/// Uses the same single-entry DungeonTree lookup as the NetPyramid and QuestDungeon
		/// openers, with the "MulungDojo" key.
		/// </summary>
		public void OnMulungDojoOpen()
		{
			const string ui = "MulungDojo";
			List<Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight> flyweight;
			var result = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue(ui, out flyweight);
			Trace.Assert(true == result);
			Trace.Assert(1 == flyweight.Count);
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.Open(flyweight[0]);

			// 내 레벨에 맞는 초기 층 정보를 서버로부터 받아온다.
			Logic.NPerform.NGame.NWeeklyRanking.QA_SelectMurungInfo.Send(0);
		}

		public void OnMulungDojoStart()
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.OpenPanel();
		}

		public void OnMulungDojoClear(int clearSeconds, int clearFloor, int rankingOrder)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.OpenResultPopup(clearSeconds, clearFloor, rankingOrder);
		}

		public void OnMulungDojoSystemNotify(string languageCode)
		{
		}

		/// <summary>
		/// Only quest dungeons react. The end time is stored on the user's QuestDungeon state, and
		/// the remaining seconds are computed against server time converted to local time. An end
		/// time 90.7 seconds ahead gives 90, because the cast truncates. An end time already passed
		/// gives a negative value.
		/// </summary>
		public void OnTimeLimitOpen(System.DateTime endTime)
		{
			if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.DungeonType.Text.Equals("QuestDungeon"))
			{
				int remainTime = 0;
				Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.QuestEndTime = endTime;
				remainTime = (int)(Logic.Static.Entity.User.ThemaDungeon.QuestDungeon.QuestEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime()).TotalSeconds;
				NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.SetRemainTime(remainTime);
			}
		}

		/// <summary>
		/// As with OnTimeLimitOpen, the warning applies only when the current dungeon type is
		/// "QuestDungeon".
		/// </summary>
		public void OnTimeWarning()
		{
			if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.DungeonType.Text.Equals("QuestDungeon"))
			{
				NField.NFunction.NThemaDungeon.NQuestDungeon.Panel.SetTimeWarning(true);
			}
		}

		/// <summary>
		/// Unlike the time limit and warning handlers, this one has no dungeon-type check and
		/// always forwards to MulungDojo.
		/// </summary>
		public void OnTimeOver(int clearSeconds, int clearFloor, int rankingOrder)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.TimeOver(clearSeconds, clearFloor, rankingOrder);
		}

		public void OnMulungDojoRoundEffect(byte index, int stageIndex)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.ShowRoundEffect(index, stageIndex);
		}

		public void OnMulungDojoEffect(byte index)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.ShowEffect(index);
		}

		public void OnMulungDojoTimeLimitOpen(System.DateTime endTime)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.OpenTimer(endTime);
		}

		public void OnMulungDojoChangedFloor()
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.ChangeEffectFloor();
		}

		public void OnMulungDojoPotionCoolTime(System.DateTime StartTime, System.DateTime endTime)
		{
			NField.NFunction.NThemaDungeon.NMulungDojo.MulungDojo.StartCoolTime(StartTime, endTime);
		}

		public void OnQuizDungeonStart()
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizStart();
		}

		public void OnQuizDungeonFinish()
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizFinish();
		}

		/// <summary>
		/// Resolves the language code to text through the language container before showing it in
		/// the quiz.
		/// </summary>
		public void OnQuizDungeonMessage(string languageCode)
		{
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.GetMessage(languageCode);
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizText(message);
		}

		/// <summary>
		/// Prefixes the question text with the "OxQuiz_TEXT_2" rule text formatted with 20 minus
		/// remainCount. For example, remainCount 15 formats the rule text with 5, and the question
		/// message is appended after it.
		/// </summary>
		public void OnQuizDungeonQuestion(string languageCode, int remainCount)
		{
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.GetMessage(languageCode);
			string ruleMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("OxQuiz_TEXT_2");
			string tempString = string.Format(ruleMessage, 20 - remainCount) + message;
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizText(tempString);
		}

		/// <summary>
		/// Updates the quiz in this order: answer text, then the answer result, then the user
		/// counts. setUserState takes totalUser first and remainUser second, the reverse of this
		/// handler's parameter order.
		/// </summary>
		public void OnQuizDungeonAnswer(string languageCode, bool answer, int remainUser, int totalUser)
		{
			string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.GetMessage(languageCode);
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizText(message);
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_QuizResult(answer);
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_setUserState(totalUser, remainUser);
		}

		public void OnQuizDungeonCounting(int value)
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_CountDown(value);
		}

		public void OnQuizDungeonReward(Logic.NFeature.EventReward.Reward reward)
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_Open_Reward(reward);
		}

		/// <summary>
		/// Closes the quiz interface, then calls ChangeMainUI on the current strategy with false.
		/// OnMainUISetting sends that same value when asked to make the main UI visible.
		/// </summary>
		public void OnQuizDungeonLeave()
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_Close();
			var dungeon = NField.NFunction.NThemaDungeon.ThemaDungeon.GetStrategy(Logic.Static.Entity.User.ThemaDungeon.Flyweight);
			dungeon.ChangeMainUI(false);
		}

		/// <summary>
		/// Closes only the quiz waiting room interface. It does not touch the main UI.
		/// </summary>
		public void OnQuizDungeonWaitLeave()
		{
			NField.NFunction.NOxQuiz.OxQuizFunc.oxQuiz_Interface_Close_WaitingRoom();
		}
	}
}
