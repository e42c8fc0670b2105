/*
 * Gives tutorial stages the static helpers they call to read and steer the field. It looks up
 * table records by code, tests quest progress and the player's position, starts navigation, and
 * toggles interface widgets, warps, ropes and agents. It also spawns focus highlights, arrows and
 * effects. Most methods read the field again on each call from
 * NGameObject.NObject.Static.Instance.Field. Arrows, effects and focus clones are kept in the
 * tutorial Static instance (ArrowList, EffectList, EffectList2, Focus.DataTree), which the
 * matching Delete and Release methods and SetFinish use to tear them down.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NPerform.NGame.NUser;
using Logic.NPerform.NGame.NQuest;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NCustomize;
using Logic.NFeature;

namespace NGameProcess.NField.NFunction.NTutorial
{
	using World = Logic.NTable.NFlyweight.NWorld.World;
	/// <summary>
	/// Holds no mutable state of its own; tutorial data lives in Static.Instance and in
	/// field.TutorialManager, so each helper works against whatever field is loaded at the moment
	/// of the call.
	/// </summary>
	public static class Common
	{
		#region 스테이지 등록 직업명

		/// <summary>
		/// Each job-name constant holds a string equal to its own identifier; they are readonly
		/// static fields, not const, so they are read at run time rather than baked into callers.
		/// </summary>
		public static readonly string Adventurer = "Adventurer";
		public static readonly string Cygnus = "Cygnus";
		public static readonly string Aran = "Aran";
		public static readonly string Mercedes = "Mercedes";
		public static readonly string Evan = "Evan";
		
		#endregion
		
		/* ----- Coroutine ----- */
		
		public static void StartCoroutine(IEnumerator routine)
		{
			// Coroutines are hosted on the tutorial manager's MonoBehaviour, so under Unity's
			// rules they stop when that behaviour's GameObject is deactivated or destroyed, not
			// when the calling tutorial state ends.
			var field = NGameObject.NObject.Static.Instance.Field;
			field.TutorialManager.MonoBehaviour.StartCoroutine(routine);
		}
		
		/* ----- Object Binding ----- */
		
		public static bool BindAgent(Dummy.BinaryFlyweight dummyFlyweight, ref IAgent agent)
		{
			// Binding is one-shot: a reference that is already bound is left alone and reported as
			// false, so a state can call this repeatedly until it returns true and then keep the
			// result.
			if(agent != null)
				return false;
			
			// Takes the first logic agent whose dummy flyweight is the requested one and that
			// already has a field view (Pair); agents without a dummy are skipped before their
			// flyweight is read.
			foreach(var pair in Logic.NFeature.NAgent.Static.Container)
			{
				if(null == pair.Value.Property.Dummy)
					continue;
				
				if(dummyFlyweight != pair.Value.Property.Dummy.Flyweight)
					continue;
				
				if(null == pair.Value.Pair)
					continue;
				
				// Stores the logic agent (IAgent), not its field view; GetAgent is the variant
				// that returns the field-side Agent.
				agent = pair.Value;
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Same match as BindAgent, but it returns the field-side Agent and also waits for
		/// readiness: Creature.PendingCount must be zero and ActionNew.IsEnter true. Until then it
		/// returns null, so callers polling for an NPC simply retry later.
		/// </summary>
		public static NGameObject.NObject.NField.Agent GetAgent(Dummy.BinaryFlyweight dummyFlyweight)
		{
			foreach(var pair in Logic.NFeature.NAgent.Static.Container)
			{
				if(null == pair.Value.Property.Dummy)
					continue;
				
				if(dummyFlyweight != pair.Value.Property.Dummy.Flyweight)
					continue;
				
				if(null == pair.Value.Pair)
					continue;
				
				var agent = pair.Value.Pair as NGameObject.NObject.NField.Agent;
				
				if(0 < agent.Creature.PendingCount)
					continue;
				
				if(agent.ActionNew.IsEnter == false)
					continue;
				
				return agent;
			}
			
			return null;
		}
		
		/* ----- Logic Search ----- */
		
		public static Task.BinaryFlyweight FindTask(string questCode, byte subIndex)
		{
			// Two-level lookup: the quest code selects a parent task record, then subIndex selects
			// one of its children in TaskTree. Either step failing yields null; for example, a
			// valid code with subIndex 9 missing from TaskTree returns null.
			var parent = Task.Static.Instance.BinaryParentContainer.SearchCode(questCode);
			
			if(null == parent)
				return null;
			
			var task = parent as Task.BinaryFlyweight;
			Task.BinaryFlyweight ret = null;
			
			task.TaskTree.TryGetValue(subIndex, out ret);
			return ret;
		}
		
		/// <summary>
		/// FindWorld, FindPlace, FindDummy and FindSkip are each a single SearchCode lookup in
		/// their table container, with no added checks.
		/// </summary>
		public static Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight FindWorld(string worldCode)
		{
			return World.Static.Instance.BinaryContainer.SearchCode(worldCode);
		}
		
		public static Place.Flyweight FindPlace(string placeCode)
		{
			return Place.Static.Instance.Container.SearchCode(placeCode);
		}
		
		public static Dummy.BinaryFlyweight FindDummy(string dummyCode)
		{
			return Dummy.Static.Instance.BinaryContainer.SearchCode(dummyCode);
		}
		
		public static TutorialSkip.Flyweight FindSkip(string skipCode)
		{
			return TutorialSkip.Static.Instance.Container.SearchCode(skipCode);
		}
		
		/* ----- Check ----- */
		
		public static bool CheckQuestHistory(Task.BinaryFlyweight taskFlyweight)
		{
			// Quest Index
			var q = taskFlyweight.Quest.QuestIndex;
			// True once the quest index is in the user's history tree; the task's sub index plays
			// no part, so every task of a finished quest gives the same answer.
			return Logic.Static.Entity.User.Property.Quest.HistoryTree.ContainsKey(q);
		}

		/// <summary>
		/// CheckQuestStart, CheckQuestProcess and CheckQuestComplete test whether this exact task
		/// flyweight is in the field's start, process or complete list, so unlike the history check
		/// they tell sub tasks of one quest apart.
		/// </summary>
		public static bool CheckQuestStart(Task.BinaryFlyweight taskFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.Quest.StartList.Contains(taskFlyweight))
				return true;

			return false;
		}				
		
		public static bool CheckQuestProcess(Task.BinaryFlyweight taskFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.Quest.ProcessList.Contains(taskFlyweight))
				return true;
			
			return false;
		}
		
		public static bool CheckQuestComplete(Task.BinaryFlyweight taskFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.Quest.CompleteList.Contains(taskFlyweight))
				return true;
			
			return false;
		}
		
		/// <summary>
		/// A task counts as passed when its quest is in history, or when the user's current task
		/// for that quest has a strictly higher sub index. Example: a current sub index of 3 makes
		/// tasks 0 to 2 passed but not 3; a quest the user has not started returns false.
		/// </summary>
		public static bool CheckQuestPass(Task.BinaryFlyweight taskFlyweight)
		{
			var user = Logic.Static.Entity.User;

			// Quest Index
			var q = taskFlyweight.Quest.QuestIndex;
			
			if(user.Property.Quest.HistoryTree.ContainsKey(q))
				return true;
			
			Logic.NFeature.NProperty.Quest.Task task = null;
			user.Property.Quest.TaskTree.TryGetValue(q, out task);
			
			// null 일 경우 Skip.
			if(task == null)
				return false;
			
			// Sub Index
			if(task.TaskFlyweight.SubIndex > taskFlyweight.SubIndex)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Compares against the Logic record behind the currently loaded field world; before a
		/// world is loaded (Flyweight null) it returns false instead of reading through null.
		/// </summary>
		public static bool CheckWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field.World.Flyweight)
				return false;
			
			if(worldFlyweight != field.World.Flyweight.Logic)
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Compares the index of the terrain segment the player's walker is on, which identifies a
		/// segment within the map rather than the map itself.
		/// </summary>
		public static bool CheckTerrain(ushort terrainIndex)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Terrain에 있는지 체크
			if(field.PC.ActionNew.Walker.Terrain.Index == terrainIndex)
				return true;
			
			return false;
		}

		/// <summary>
		/// Both position checks are inclusive thresholds on the player's world transform:
		/// CheckPositionX(500) is true at x = 500 and anywhere to the right, and CheckPositionY is
		/// true at or above the given y.
		/// </summary>
		public static bool CheckPositionX(float x)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.PC.gameObject.transform.position.x >= x)
				return true;
			
			return false;
		}
		
		public static bool CheckPositionY(float y)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.PC.gameObject.transform.position.y >= y)
				return true;
			
			return false;
		}
		
		/* ----- Start Navigation ----- */
		
		public static void StartNavigationWorld(string worldCode)
		{
			// Resolves the code first and returns silently for an unknown world; otherwise it
			// builds a warp route starting from the user's current world.
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// World 검색!!
			var goal = World.Static.Instance.BinaryContainer.SearchCode(worldCode);
			
			if(null == goal)
				return;
			
			// Navigation Data를 만들어준다.
			var user = Logic.Static.Entity.User;
			
			var path = new List<Warp.Flyweight>();
			
			// WorldGroup.SearchPath fills the list of warps to take; when it reports no route,
			// navigation is not started and no error is raised.
			if(WorldGroup.SearchPath(user.Property.World.Flyweight, goal, path, 100) == false)
				return;
			
			// NavigationManager에게 시작 알려준다.
			field.Navigation.Start(path);
		}
		
		/// <summary>
		/// Same as the code overload but skips the lookup, so the caller supplies the world
		/// flyweight directly.
		/// </summary>
		public static void StartNavigationWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Navigation Data를 만들어준다.
			var user = Logic.Static.Entity.User;
			
			var path = new List<Warp.Flyweight>();
			
			if(WorldGroup.SearchPath(user.Property.World.Flyweight, worldFlyweight, path, 100) == false)
				return;
			
			// NavigationManager에게 시작 알려준다.
			field.Navigation.Start(path);
		}
		
		/// <summary>
		/// No path search is done for an NPC; the navigation component receives the dummy itself.
		/// </summary>
		public static void StartNavigationNpc(Dummy.BinaryFlyweight dummyFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// NavigationManager에게 시작 알려준다.
			field.Navigation.Start(dummyFlyweight);
		}
		
		/* ----- Hide UI ----- */
		
		public static void HideQuestDialogCloseButton()
		{
			// Returns quietly when no quest dialog or control exists; otherwise each close button
			// that is currently active is deactivated, and inactive ones are left as they are.
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field.QuestDialog)
				return;
			
			if(null == field.QuestDialog.Control)
				return;
			
			foreach(var t in field.QuestDialog.Control.CloseButtons)
			{
				if(t.gameObject.activeInHierarchy == false)
					continue;
				
				t.gameObject.SetActive(false);
			}
		}
		
		// Quest Icon 셋하기
		public static void RefreshAllQuestIcon()
		{
			// Refreshes the NPC quest icon of every logic agent, passing the view cast with as
			// (null for agents without a field Agent), and then refreshes the player's own icon
			// last.
			foreach(var pair in Logic.NFeature.NAgent.Static.Container)
			{
				var tAgent = pair.Value;
				var tAgentEx = tAgent.Pair as NGameObject.NObject.NField.Agent;
				Quest.RefreshNpcQuestIcon(tAgentEx);
			}
			
			Quest.RefreshSelfQuestIcon();
		}
		
		/// <summary>
		/// Hides the quest balloons of every agent and of the user; HideQuestIcon copes with agents
		/// that have no view or no balloon.
		/// </summary>
		public static void HideAllQuestIcon()
		{
			foreach(var pair in Logic.NFeature.NAgent.Static.Container)
			{
				var tAgent = pair.Value;
				HideQuestIcon(tAgent);
			}
			
			HideQuestIcon(Logic.Static.Entity.User);
		}
		
		public static void HideSelfQuestIcon()
		{
			HideQuestIcon(Logic.Static.Entity.User);
		}
		
		/// <summary>
		/// Every guard returns quietly: a null agent, no Pair, no QuestBalloon, or a balloon
		/// already inactive. Only an active balloon is switched off.
		/// </summary>
		public static void HideQuestIcon(IAgent agent)
		{
			if(agent == null)
				return;
			
			if(null == agent.Pair)
				return;
			
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;
			
			if(null == agentEx.QuestBalloon)
				return;
			
			if(agentEx.QuestBalloon.gameObject.activeInHierarchy == false)
				return;
			
			agentEx.QuestBalloon.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Deactivates the player's NavigationArrow when one exists; nothing in this class turns it
		/// back on.
		/// </summary>
		public static void HideNavigationCloseButton()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field.PC.NavigationArrow)
				return;

			field.PC.NavigationArrow.SetActive(false);
		}

		/* ----- Cheat Quest ----- */
		
		// Quest CheatComplete Self
		public static void CQ_Self(Task.BinaryFlyweight taskFlyweight)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// The cache records the task, that the request was a Self completion, and the tutorial
			// state at request time. It is stored on the manager before sending, and it is set
			// even when there is no channel and nothing is sent.
			var cache = new NGameObject.NObject.NField.TutorialManager.TQuestCache();
			
			cache.type = NGameObject.NObject.NField.TutorialManager.TQuestCache.eType.Self;
			cache.taskFlyweight = taskFlyweight;
			cache.state = field.TutorialManager.State;
			
			field.TutorialManager.QuestCache = cache;
			
			if(Logic.Static.Entity.Channel != null)
				Logic.NPerform.NGame.NQuest.CQ_Self.Send(taskFlyweight.Quest.QuestIndex, (byte)taskFlyweight.SubIndex);
		}
		
		// Quest All Active
		public static void QA_Tutorial(Task.BinaryFlyweight taskFlyweight, byte passiveOffset = 0)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Follows the same caching pattern as CQ_Self, but marks the request Passive, carries
			// the passive offset, and snapshots the passive's current count before sending.
			var cache = new NGameObject.NObject.NField.TutorialManager.TQuestCache();
			
			cache.type = NGameObject.NObject.NField.TutorialManager.TQuestCache.eType.Passive;
			cache.taskFlyweight = taskFlyweight;
			cache.state = field.TutorialManager.State;
			cache.passiveOffset = passiveOffset;
						
			// The previous count is captured only when the user already holds the task and has a
			// passive at passiveOffset; otherwise passivePrevCount keeps its default value.
			Logic.NFeature.NProperty.Quest.Task task = null;
			Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(taskFlyweight.QuestIndex, out task);
						
			if(null != task)
			{
				Logic.NFeature.NProperty.Quest.Passive passive = null;
				task.PassiveTree.TryGetValue(passiveOffset, out passive);

                if (null != passive)
                {
                    cache.passivePrevCount = passive.Count;
                }
			}
			
			field.TutorialManager.QuestCache = cache;
			
			if(Logic.Static.Entity.Channel != null)
				Logic.NPerform.NGame.NQuest.QA_Tutorial.Send(taskFlyweight.Quest.QuestIndex, passiveOffset);
		}
		
		/* ----- Cheat Tutorial SKip ----- */

		// Tutorial Skip		
		public static void QA_TutorialSkip(ushort index)
		{
			// Sent whether or not a channel exists, unlike the quest cheat requests above, which
			// check first.
			Logic.NPerform.NGame.NUser.QA_TutorialSkip.Send(index);
		}

		/* ----- Show/Hide MainUI ----- */
		private static void SetMainUI(bool flag)
		{
			// Shared body of HideMainUI and ShowMainUI. It sets each main interface element to the
			// same flag, records the flag in TutorialManager.MainInterfaceShow, and treats a few
			// elements whose visibility also depends on other state separately.
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// 멀티필드 제외
			if(field.World.Flyweight.Logic.Emigrater.eType != Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField)
				return;
			
			// Reached only when the world's emigrater type is MultiField; in any other world the
			// call returns before MainInterfaceShow or any widget is touched.
			field.TutorialManager.MainInterfaceShow = flag;
			
			var control = field.MainInterface.Control;
			// 메뉴
			control.MenuContainer.StartNewNotify = flag;
			// Each menu button is switched individually, so a menu entry not listed here keeps its
			// state through hide and show.
			control.MenuContainer.MenuButton.gameObject.SetActive(flag);
			control.MenuContainer.NewMenuObject.SetActive(flag);
			control.MenuContainer.CombinedDutyMenu.gameObject.SetActive(flag);
			control.MenuContainer.QuestMenu.gameObject.SetActive(flag);
			control.MenuContainer.SkillMenu.gameObject.SetActive(flag);
			control.MenuContainer.InvenMenu.gameObject.SetActive(flag);
			control.MenuContainer.GuildMenu.gameObject.SetActive(flag);
			control.MenuContainer.ShopMenu.gameObject.SetActive(flag);
			control.MenuContainer.FriendMenu.gameObject.SetActive(flag);
			control.MenuContainer.MailMenu.gameObject.SetActive(flag);
			control.MenuContainer.PackageMenu.gameObject.SetActive(flag);
			control.MenuContainer.OptionMenu.gameObject.SetActive(flag);
			control.MenuContainer.ChatMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.ExpeditionMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.EliteDungeonMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.MiniDungeonMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.QuickShopMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.QuickContentsMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.BuffInfoPopupMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.LevelRewardPopupMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.NormalPopupMenu.gameObject.SetActive(flag);
			control.MenuContainer.FirstBuyPopupMenu.gameObject.SetActive(flag);
			control.MenuContainer.GrowupPopupMenu.gameObject.SetActive(flag);
			control.MenuContainer.RoyalPackagePopupMenu.gameObject.SetActive(flag);
			control.MenuContainer.MonthlyPopupMenu.gameObject.SetActive(flag);
			control.MenuContainer.RankingMenu.gameObject.SetActive(flag);			
			control.MenuContainer.MonthlyChargePopupMenu.Button.gameObject.SetActive(flag);
			control.MenuContainer.MonthlyBattlePopupMenu.Button.gameObject.SetActive(flag);
			
			// SortMenu runs only when showing, after all menu buttons are active, so the layout
			// reflects the final set of visible buttons.
			if(flag == true)
				NGameProcess.NField.NFunction.NUI.MainInterface.SortMenu();
			
			// 월드맵
			control.MapButton.gameObject.SetActive(flag);
			control.MapName.gameObject.SetActive(flag);
			control.Channel.gameObject.SetActive(flag);
			
			// 컨트롤러			
			control.ControlContainer.AutoHuntButton.gameObject.SetActive(flag);
			control.ControlContainer.DisableAutoHuntButton.gameObject.SetActive(flag);
			control.ControlContainer.JumpButton.gameObject.SetActive(flag);
			control.ControlContainer.RideSlot.gameObject.SetActive(flag);
			control.ControlContainer.LeftButton.gameObject.SetActive(flag);
			control.ControlContainer.RightButton.gameObject.SetActive(flag);
			control.ControlContainer.UpButton.gameObject.SetActive(flag);
			control.ControlContainer.DownButton.gameObject.SetActive(flag);
			control.ControlContainer.DirectionDeco.SetActive(flag);
			
			// 포션 슬롯
			control.ControlContainer.SwipeQuickSlot.SetActive(flag);
			
			// Quick Stat
			control.BtnQuickStat.gameObject.SetActive(flag);
			
			// 스킬 슬롯
			control.ControlContainer.AttackTalkSet.SetActive(flag);
			control.ControlContainer.AttackTalkSet2.SetActive(flag);
			control.ControlContainer.AttackTalkSet3.SetActive(flag);
			// 슬롯 set 활성화
			control.ControlContainer.AttackButton.gameObject.SetActive(flag);
			control.ControlContainer.AttackButton2.gameObject.SetActive(flag);
			control.ControlContainer.AttackButton3.gameObject.SetActive(flag);
			
			
			if(flag == true)
			{
				// When showing, the active skill set (0, 1 or 2) selects which of ControlSet,
				// ControlSet2 or ControlSet3 to read, and TypeA shows SwapButtonA while TypeB
				// shows SwapButtonB. Example: skill set 1 with ControlSet2 TypeB shows B and hides
				// A. Any other skill set value leaves both buttons unchanged.
				switch(Logic.Static.Entity.User.QuickSlot.ActiveSkillSet)
				{
				case 0:
					if(control.ControlContainer.ControlSet == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeA)
					{
						control.ControlContainer.SwapButtonA.SetActive(true);
						control.ControlContainer.SwapButtonB.SetActive(false);
					}
					else if(control.ControlContainer.ControlSet == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeB)
					{
						control.ControlContainer.SwapButtonA.SetActive(false);
						control.ControlContainer.SwapButtonB.SetActive(true);
					}
					break;
				case 1:
					if(control.ControlContainer.ControlSet2 == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeA)
					{
						control.ControlContainer.SwapButtonA.SetActive(true);
						control.ControlContainer.SwapButtonB.SetActive(false);
					}
					else if(control.ControlContainer.ControlSet2 == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeB)
					{
						control.ControlContainer.SwapButtonA.SetActive(false);
						control.ControlContainer.SwapButtonB.SetActive(true);
					}
					break;
				case 2:
					if(control.ControlContainer.ControlSet3 == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeA)
					{
						control.ControlContainer.SwapButtonA.SetActive(true);
						control.ControlContainer.SwapButtonB.SetActive(false);
					}
					else if(control.ControlContainer.ControlSet3 == NGameObject.NControl.NMainInterface.ControlContainer.EControlSet.TypeB)
					{
						control.ControlContainer.SwapButtonA.SetActive(false);
						control.ControlContainer.SwapButtonB.SetActive(true);
					}
					break;
				}
			}
			else
			{
				// When hiding, both swap buttons go off regardless of the skill set.
				control.ControlContainer.SwapButtonA.gameObject.SetActive(false);
				control.ControlContainer.SwapButtonB.gameObject.SetActive(false);
			}
			
			// 핫타임 분기처리
			if(flag == true)
			{
				// Showing brings back the hot-time alarm only if its list has at least one entry;
				// with an empty list it stays hidden.
				if(control.HotTimeAlarm.List.Count > 0)
					control.HotTimeAlarm.gameObject.SetActive(true);
				else
					control.HotTimeAlarm.gameObject.SetActive(false);
			}
			else
			{
				control.HotTimeAlarm.gameObject.SetActive(flag);
			}
			
			// 채팅
			control.ChattingPanel.gameObject.SetActive(flag);
			control.Support.gameObject.SetActive(flag);
			control.FeverBuff.FerveBuff.gameObject.SetActive(flag);
			control.FeverBuff.BtnFerveBuffInfo.gameObject.SetActive(flag);
			
			// 상태 정보 컨테이너 
			control.StatusContainer.Level.gameObject.SetActive(flag);
			control.StatusContainer.Name.gameObject.SetActive(flag);
			control.StatusContainer.LevelExpPercent.gameObject.SetActive(flag);
			control.StatusContainer.HP.SetActive(flag);
			control.StatusContainer.MP.SetActive(flag);
			control.StatusContainer.CombatObject.SetActive(flag);
			control.StatusContainer.Container.SetActive(flag);
			
			// 이벤트 알림 보이기
			control.DutyAlarm.gameObject.SetActive(flag);
			
			// 옆 출력.
			control.SidePanelContainer.gameObject.SetActive(flag);
			
			// 핑
			control.PingIconSprite.gameObject.SetActive(flag);
			control.TextPing.gameObject.SetActive(flag);
			
			// 펫 슬롯
			foreach(var slot in control.ControlContainer.ListPetSlot)
			{
				// Pet slots and skill slots are switched as lists, so every slot present at call
				// time follows the flag, and slots added later are not affected.
				slot.gameObject.SetActive(flag);
			}
			
			// 스킬 슬롯
			foreach(var slot in control.ControlContainer.SkillList)
			{
				slot.Button.gameObject.SetActive(flag);
				slot.Icon.gameObject.SetActive(flag);
			}
			
			// 버프 리스트 체크
			control.BuffPanel.gameObject.SetActive(flag);
			
		}
		
		public static void HideMainUI()
		{
			SetMainUI(false);
			
			var field = NGameObject.NObject.Static.Instance.Field;
            var control = field.MainInterface.Control;
			
			// After hiding, the direction, jump and attack buttons are reset to their initial
			// state and pressed input is cleared, so no input captured before hiding stays
			// registered while the controls are gone.
			control.ControlContainer.JumpButton.InitState();
			control.ControlContainer.LeftButton.InitState();
			control.ControlContainer.RightButton.InitState();
			control.ControlContainer.UpButton.InitState();
			control.ControlContainer.DownButton.InitState();
			control.ControlContainer.SetAttackTalkButtonInitState();
			
			ClearPressed();
		}
		
		public static void ShowMainUI()
		{
			SetMainUI(true);
			
			var field = NGameObject.NObject.Static.Instance.Field;
			var user = Logic.Static.Entity.User;
			var control = field.MainInterface.Control;
			
			// Item 이 2개 이상 장착 되어 있을 때 처리 해야 함.
			var isRide = false;
			var isChair = false;
			
			// Scans the equipped slots. Any item with non-null Vehicle data that is not a chair
			// sets isRide, and a chair sets isChair. Example: with a mount and a chair both
			// equipped, isRide is still true.
			foreach(var pair in user.Property.Suit.SlotTree)
			{
				if(false == pair.Value.Item.Base.Flyweight.Vehicle.Null)
				{
					if(false == pair.Value.Item.Base.Flyweight.Vehicle.Chair)
					{
						isRide = true;
					}
					// 의자에 해당하면 의자
					else
					{
						isChair = true;
					}
				}
			}
			
			// SetMainUI only toggles the ride slot object itself; this step picks its active set
			// when a riding vehicle is equipped and its inactive set otherwise.
			if(isRide)
			{
				control.ControlContainer.RideSlot.ActiveSet.SetActive(true);
				control.ControlContainer.RideSlot.InActiveSet.SetActive(false);
			}
			else
			{
				control.ControlContainer.RideSlot.ActiveSet.SetActive(false);
				control.ControlContainer.RideSlot.InActiveSet.SetActive(true);
			}
			
			// EventPackage.Update is called last, after every widget is visible again.
			NGameProcess.NStatic.NFunction.EventPackage.Update();
		}
		
		/// <summary>
		/// Shows only the status block and the ping indicator; this and the ShowMainUI methods that
		/// follow only switch elements on, leaving everything else as HideMainUI set it.
		/// </summary>
		public static void ShowMainUIStatus()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			// 상태 정보 컨테이너 
			control.StatusContainer.Level.gameObject.SetActive(true);
			control.StatusContainer.Name.gameObject.SetActive(true);
			control.StatusContainer.LevelExpPercent.gameObject.SetActive(true);
			control.StatusContainer.Container.SetActive(true);
			control.StatusContainer.HP.SetActive(true);
			control.StatusContainer.MP.SetActive(true);
			control.StatusContainer.CombatObject.SetActive(true);
			control.PingIconSprite.gameObject.SetActive(true);
			control.TextPing.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Covers only the direction buttons and their decoration; jump and attack have their own
		/// methods.
		/// </summary>
		public static void ShowMainUIController()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			control.ControlContainer.LeftButton.gameObject.SetActive(true);
			control.ControlContainer.RightButton.gameObject.SetActive(true);
			control.ControlContainer.UpButton.gameObject.SetActive(true);
			control.ControlContainer.DownButton.gameObject.SetActive(true);
			control.ControlContainer.DirectionDeco.SetActive(true);
		}

		// 점프 버튼만 활성화
		public static void ShowMainUIJump()
		{
			var field = NGameObject.NObject.Static.Instance.Field;		
			var control = field.MainInterface.Control;
			
			control.ControlContainer.JumpButton.gameObject.SetActive(true);
		}
		
		// 공격 버튼 활성화
		public static void ShowMainUIAttack()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;

			control.ControlContainer.AttackTalkSet.gameObject.SetActive(true);
			control.ControlContainer.AttackTalkSet2.gameObject.SetActive(true);
			control.ControlContainer.AttackTalkSet3.gameObject.SetActive(true);
		}
		
		// 스킬창 활성화
		public static void ShowMainUISkill()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			foreach(var slot in control.ControlContainer.SkillList)
			{
				slot.Button.gameObject.SetActive(true);
				slot.Icon.gameObject.SetActive(true);
			}
		}
		
		// 메뉴, 가방 버튼만 활성화
		public static void ShowMainUIMenuBag()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			
			// Key Event - Esc에 대한 예외 처리
			control.MenuContainer.MenuButton.gameObject.SetActive(true);			
			control.MenuContainer.InvenMenu.gameObject.SetActive(true);			
			// Activating NewMenuObject together with the two buttons and then calling SortMenu
			// lays out the menu with just these entries; the quick stat button is enabled through
			// Enable rather than SetActive.
			control.MenuContainer.NewMenuObject.SetActive(true);
			
			//정렬
			NGameProcess.NField.NFunction.NUI.MainInterface.SortMenu();
			
			// QuickStat 없을경우를 대비해서 Enable로
			control.BtnQuickStat.Enable();
		}
		
		// 메뉴-기술 버튼만 활성화
		public static void ShowMainUIMenuSkill()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			control.MenuContainer.SkillMenu.gameObject.SetActive(true);
			
			// SortMenu runs again so the layout includes the newly shown skill entry.
			NGameProcess.NField.NFunction.NUI.MainInterface.SortMenu();
		}
		
		// 포션 슬롯만 활성화
		public static void ShowMainUIPotion()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			control.ControlContainer.SwipeQuickSlot.SetActive(true);
		}
		
		public static void ShowMainUIRide()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;
			
			control.ControlContainer.RideSlot.gameObject.SetActive(true);
		}

		// 채팅/이벤트/상점/자동사냥 버튼 비활성화
		public static void HideMainUIMenuVertical()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.MainInterface.Control;

			// Hides the chat, friend, shop and gacha shop buttons plus both auto-hunt buttons; for
			// several menus it goes through the Button property, where SetMainUI uses the menu
			// object.
			control.MenuContainer.ChatMenu.Button.gameObject.SetActive(false);
			control.MenuContainer.FriendMenu.Button.gameObject.SetActive(false);
			control.MenuContainer.ShopMenu.Button.gameObject.SetActive(false);
			control.ControlContainer.AutoHuntButton.gameObject.SetActive(false);
			control.ControlContainer.DisableAutoHuntButton.gameObject.SetActive(false);
			control.MenuContainer.GachaShopMenu.Button.gameObject.SetActive(false);
		}
		
		/* ----- Camera ----- */
		
		public static void SetCameraFocus(Place.Flyweight place)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			NPhysics.NMatrix.Terrain terrainLogic = null;
			// The place supplies a terrain index and an X; the camera's Y is the ground height
			// FindY reports for that terrain at that X, and z is 0. If the terrain index is not in
			// the physics map, the camera is not moved.
			NPhysics.NMatrix.Static.Map.DicTerrain.TryGetValue((ushort)place.Terrain.Value, out terrainLogic);
			
			if(null == terrainLogic)
				return;
			
			var y = 0;
			NPhysics.NMatrix.Static.Command.FindY(terrainLogic, place.X.Value, out y);			
			
			// The place and agent overloads pass false and 0.5f to SetFocus; the self overload
			// passes true with the same 0.5f.
			field.Camera.SetFocus(new Vector3(place.X.Value,y,0), false, 0.5f);
		}
		
		public static void SetCameraFocus(IAgent agent)
		{
			// Uses the agent's rendered transform position rather than walker coordinates; an
			// agent without a field view is ignored.
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;
			
			if(null == agentEx)
				return;
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			float x = agentEx.gameObject.transform.position.x;
			float y = agentEx.gameObject.transform.position.y;
			field.Camera.SetFocus(new Vector3(x, y, 0), false, 0.5f);
			
		}
		
		public static void SetCameraFocusSelf()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Focuses on the walker's absolute coordinates; the two-argument Vector3 leaves z at
			// 0.
			field.Camera.SetFocus(new Vector3(field.PC.ActionNew.Walker.Absolute.x, field.PC.ActionNew.Walker.Absolute.y), true, 0.5f);
		}
		
		/* ----- Warp ----- */		
		private static void SetWarp(bool flag)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Each toggle is guarded by a state comparison, so repeated calls with the same flag
			// issue no SetActive calls. It covers the warp HUD, goal places and their portals, the
			// warp guide, the touch mark and every warpgate trigger.
			foreach(var warp in field.World.listWarpHUD)
			{
				if(flag == warp.gameObject.activeInHierarchy)
					continue;
				
				warp.gameObject.SetActive(flag);
			}
			
			foreach(var warp in field.World.listWarpGoalPlace)
			{
				if(flag != warp.GameObject.activeInHierarchy)
					warp.GameObject.SetActive(flag);
				
				if(flag != warp.PortalObject.GameObject.activeInHierarchy)
					warp.PortalObject.GameObject.SetActive(flag);
			}
			
			if(flag != field.World.WarpGuide.IsActive())
				field.World.WarpGuide.SetActive(flag);
			
			if(flag != field.MainInterface.Control.ControlContainer.TouchMark.gameObject.activeInHierarchy)
				field.MainInterface.Control.ControlContainer.TouchMark.gameObject.SetActive(flag);
			
			foreach(var trigger in WarpgateTrigger.Static.Instance.TriggerList)
			{
				if(flag != trigger.gameObject.activeInHierarchy)
					trigger.gameObject.SetActive(flag);
			}
		}
		
		public static void HideAllWarp()
		{
			SetWarp(false);
			
			var field = NGameObject.NObject.Static.Instance.Field;
			// The player's warpgate reference is cleared after hiding, so it no longer refers to a
			// gate hidden here.
			field.PC.warpgate = null;
		}
		
		public static void ShowAllWarp()
		{
			SetWarp(true);
		}		
		
		/* ----- Block User Input ----- */
		
		public static void LockInput()
		{
		}
		
		public static void UnlockInput()
		{
		}

		/* ----- Focus - CUIButton ----- */
		
		public static void CaptureFocus2(UIBase.NComponent.CUIButton button, bool needBackground = false, bool controller = false)
		{
			// Each button is captured at most once; a second call while the button is focused
			// returns before anything is created.
			if(Static.Instance.Focus.DataTree.ContainsKey(button))
				return;

			var field = NGameObject.NObject.Static.Instance.Field;
			
			// The shared tutorial background comes on with the first focus, and BackgroundImage
			// only when requested. ReleaseFocus2 turns both off when the last focus goes, and
			// ReleaseAllFocus2 turns them off unless told to keep them.
			if(field.TutorialUI.Control.Background.gameObject.activeInHierarchy == false)
				field.TutorialUI.Control.Background.gameObject.SetActive(true);
			
			if(needBackground == true && field.TutorialUI.Control.BackgroundImage.activeInHierarchy == false)
				field.TutorialUI.Control.BackgroundImage.SetActive(true);
			
			// 타겟 스타일의 SUIButton 생성
			var fakeButton = (UIBase.NComponent.CUIButton)GameObject.Instantiate(button);
			
			// The clone takes the original's world x and y, a z 0.1 below the input block's z, and
			// is parented under the background; its local scale is then reset to one under the new
			// parent.
			fakeButton.gameObject.transform.position = new Vector3(button.gameObject.transform.position.x, button.gameObject.transform.position.y, (field.TutorialUI.Control.InputBlock.transform.position.z-0.1f));
			fakeButton.gameObject.transform.parent = field.TutorialUI.Control.Background.transform;
			fakeButton.gameObject.transform.localScale = Vector3.one;
			
			// The clone takes over the original's handler and return key, so pressing it acts like
			// pressing the original, while the original stays deactivated until released.
			fakeButton.Handler = button.Handler;
			fakeButton.SetReturnKey(button.Key);
			
			// 원본 버튼 비활성화
			button.gameObject.SetActive(false);
			
			// 저장해두고 Effect 준비 되면 Clone한 버튼 Code값으로 Effect 찾아서 넣어준다.
			var focus = new Focus.Data();
			
			// Focus data ties the clone to its effects. effectTree is keyed by the load handle, so
			// LoadFocus can find each effect's settings when its asynchronous load completes.
			focus.scale = 1f;
			focus.fakeButton = fakeButton;

			// 이팩트 준비
			if(controller == false)			
			{
				// A plain button gets one short touch effect at 1.2 scale. A controller button
				// gets a long effect flagged controller at 1.1 by 1.05, plus a finger effect on
				// layer 1. LoadFocus turns layer into a negative local z, so the finger sits at z
				// -1 and the touch effect at 0.
				var asset0 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Touch_Eff_Short/Touch_Eff_Short", false);
				var resource0 = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset0, focus, LoadFocus);
				
				var effect0 = new Focus.Data.Effect();
				
				effect0.layer = 0;
				effect0.scaleX = 1.2f;
				effect0.scaleY = 1.2f;
				effect0.resource = resource0;
				
				focus.effectTree.Add(resource0, effect0);
			}
			// 컨트롤러 처리
			else
			{
				var asset0 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Touch_Eff_Long/Touch_Eff_Long", false);
				var resource0 = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset0, focus, LoadFocus);
				
				var effect0 = new Focus.Data.Effect();
				
				effect0.layer = 0;
				effect0.controller = true;
				effect0.scaleX = 1.1f;
				effect0.scaleY = 1.05f;
				effect0.resource = resource0;
				
				focus.effectTree.Add(resource0, effect0);
				
				// 손가락
				var asset1 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Finger/Finger", false);
				var resource1 = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset1, focus, LoadFocus);
				
				var effect1 = new Focus.Data.Effect();
				
				effect1.layer = 1;
				effect1.finger = true;
				effect1.scaleX = 1f;
				effect1.scaleY = 1f;
				effect1.resource = resource1;
				
				focus.effectTree.Add(resource1, effect1);
			}
			
			// Registered only after the loads are started; LoadFocus reads the focus from
			// resource.Pair, not from this tree.
			Static.Instance.Focus.DataTree.Add(button, focus);
			
			// 이전 클릭 정보 지워준다.
			ClearPressed();
		}
		
		private static void LoadFocus(NBase.NObject.Resource.GameObject resource)
		{
			// Load callback for focus effects. If the focus was released before the load finished,
			// its fakeButton is null and the resource is unloaded instead of shown; the same
			// happens when the resource is missing from effectTree.
			var focus = resource.Pair as Focus.Data;
			
			if(null == focus || null == focus.fakeButton || null == focus.fakeButton.gameObject)
			{
				NBase.NProcess.NPerform.Resource.Unload(resource);
				return;
			}
			
			var effect = (Focus.Data.Effect)null;
			
			if(false == focus.effectTree.TryGetValue(resource, out effect))
			{
				NBase.NProcess.NPerform.Resource.Unload(resource);
				return;
			}
			
			// Depth.. 굴복처리..
			var depth = (UIWidget)null;
			// Picks, among active and visible child widgets that carry a UISprite or UILabel, the
			// one with the highest depth; on a tie the first found is kept. If none qualifies, the
			// effect is unloaded.
			var widgets = focus.fakeButton.GetComponentsInChildren<UIWidget>();
			
			if(null != widgets && 0 < widgets.Length)
			{
				foreach(var widget in widgets)
				{
					if(widget.gameObject.activeInHierarchy == false)
						continue;
					
					if(widget.isVisible == false)
						continue;
					
					// UIWidget interface가 부족함..
					if(null == widget.GetComponent<UISprite>() && null == widget.GetComponent<UILabel>())
						continue;
					
					if(null == depth)
					{
						depth = widget;
					}
					else
					{
						if(depth.depth < widget.depth)
						{
							depth = widget;
						}
					}
				}
			}
			
			if(null == depth)
			{
				NBase.NProcess.NPerform.Resource.Unload(resource);
				return;
			}

			// Run
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// The effect takes the chosen widget's layer and goes under the tutorial background at
			// the clone's local x and y, with z = -layer. Its scale comes from the effect
			// settings, with a z scale of 0.
			resource.Value.layer = depth.gameObject.layer;
			resource.Value.transform.parent = field.TutorialUI.Control.Background.transform;
			resource.Value.transform.localPosition = new Vector3(focus.fakeButton.transform.localPosition.x,focus.fakeButton.transform.localPosition.y,-effect.layer);			
			resource.Value.transform.localScale = new Vector3(effect.scaleX,effect.scaleY,0);
			resource.Value.transform.localEulerAngles = Vector3.zero;
			
			if(effect.controller == true)
			{
				// Controller effects are rotated to the clone's Basic rotation plus 135 degrees
				// around z; finger effects are moved by (12, 110) from the clone's position.
				resource.Value.transform.localEulerAngles = focus.fakeButton.Basic.transform.localEulerAngles + new Vector3(0, 0, 135);	
			}
			if(effect.finger == true)
			{
				resource.Value.transform.localPosition = resource.Value.transform.localPosition + new Vector3(12, 110, 0);
			}
			
			var packedSprite = resource.Value.GetComponent<EzPackedSprite>();
			// A RenderQueueObserver on the effect's sprite object is told to observe the chosen
			// widget, with 1 as its second argument.
			var observer = packedSprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			observer.Observe(depth, 1);
		}
		
		public static void ReleaseFocus2(UIBase.NComponent.CUIButton button)
		{
			// 원본 버튼 활성화
			if(null != button.gameObject)
			{
				// The original button is reactivated before the lookup, so it comes back even if
				// it was never captured.
				button.gameObject.SetActive(true);
			}
			
			var focus = (Focus.Data)null;
			Static.Instance.Focus.DataTree.TryGetValue(button, out focus);
			
			if(null == focus)
				return;
			
			// Destroys the clone, unloads every effect resource whether loaded or still pending,
			// and removes the entry. The background and its image are hidden only when no other
			// focus remains.
			if(null != focus.fakeButton && null != focus.fakeButton.gameObject)
			{
				GameObject.Destroy(focus.fakeButton.gameObject);
				focus.fakeButton = null;
			}
			
			foreach(var pair in focus.effectTree)
			{
				NBase.NProcess.NPerform.Resource.Unload(pair.Value.resource);
			}
			
			focus.effectTree.Clear();
			Static.Instance.Focus.DataTree.Remove(button);
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(Static.Instance.Focus.DataTree.Count == 0)
			{
				field.TutorialUI.Control.Background.gameObject.SetActive(false);
				field.TutorialUI.Control.BackgroundImage.SetActive(false);
			}
		}
		
		// 스캐너 중첩을 방지하려면 추가해주는 것이 좋다..
		public static void ReleaseAllFocus2(bool keepBackground = false)
		{
			// Applies the same teardown as ReleaseFocus2 to every entry; the tree is cleared once
			// after the loop because it is being enumerated.
			foreach(var pair in Static.Instance.Focus.DataTree)
			{
				var button = pair.Key;
				
				if(null != button)
				{
					button.gameObject.SetActive(true);
				}

				var focus = pair.Value;
				
				if(null != focus.fakeButton && null != focus.fakeButton.gameObject)
				{
					GameObject.Destroy(focus.fakeButton.gameObject);
					focus.fakeButton = null;
				}
				
				foreach(var effect in focus.effectTree)
				{
					NBase.NProcess.NPerform.Resource.Unload(effect.Value.resource);
				}

				focus.effectTree.Clear();
			}
			
			Static.Instance.Focus.DataTree.Clear();
			
			// With keepBackground the background and its image stay as they are, so a following
			// capture can reuse them.
			if(keepBackground == true)
				return;
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// The image is hidden together with the background, and only when the background is
			// currently active.
			if(field.TutorialUI.Control.Background.gameObject.activeInHierarchy == true)
			{
				field.TutorialUI.Control.Background.gameObject.SetActive(false);
				field.TutorialUI.Control.BackgroundImage.SetActive(false);
			}
		}
		
		/* ----- Effect ----- */
		
		public static GameObject CreateArrow(float x, float y, float angle)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Loads the prefab from Resources on each call. The world position is set before
			// parenting under the tutorial manager, so the arrow keeps it, while the angle becomes
			// a local z rotation. The arrow is tracked in ArrowList for UpdateArrowVisible,
			// DeleteArrow and DeleteAllArrow.
			var arrowObject = GameObject.Instantiate(Resources.Load("Tutorial/Tutorial_02_ArrowUp",typeof(GameObject))) as GameObject;
			arrowObject.AddComponent<AnimPlayer>();
			
			arrowObject.transform.position = new Vector3(x,y,0);
			arrowObject.transform.parent = field.TutorialManager.GameObject.transform;
			arrowObject.transform.localEulerAngles = new Vector3(0,0,angle);
			
			Static.Instance.ArrowList.Add(arrowObject);
			
			return arrowObject;
		}
		
		/// <summary>
		/// Differs from CreateArrow only in its prefab and its integer coordinates.
		/// </summary>
		public static GameObject CreateNaviArrow(int x, int y, int angle)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var arrowObject = GameObject.Instantiate(Resources.Load("Tutorial/Navi_ArrowPotal",typeof(GameObject))) as GameObject;
			arrowObject.AddComponent<AnimPlayer>();
			
			arrowObject.transform.position = new Vector3(x,y,0);
			arrowObject.transform.parent = field.TutorialManager.GameObject.transform;
			arrowObject.transform.localEulerAngles = new Vector3(0,0,angle);
			
			Static.Instance.ArrowList.Add(arrowObject);
			
			return arrowObject;
		}
		
		public static void CreateJumpEffect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var effectObject = GameObject.Instantiate(Resources.Load("Tutorial/Tutorial_10_Jump",typeof(GameObject))) as GameObject;
			effectObject.AddComponent<AnimPlayer>();
			
			// Both objects use fixed world coordinates and go into EffectList, so DeleteAllEffect
			// destroys them.
			effectObject.transform.position = new Vector3(564, 460, 0);
			effectObject.transform.parent = field.TutorialManager.GameObject.transform;
			effectObject.transform.localScale = new Vector3(0.7f, 0.7f);
			
			Static.Instance.EffectList.Add(effectObject);
			
			// Arrow
			effectObject = GameObject.Instantiate(Resources.Load("Tutorial/Tutorial_09_Arrow",typeof(GameObject))) as GameObject;
			effectObject.AddComponent<AnimPlayer>();
			
			effectObject.transform.position = new Vector3(564, 380, 0);
			effectObject.transform.parent = field.TutorialManager.GameObject.transform;
			
			// The arrow ping-pongs 10 units, between y 380 and 370, with a 0.5 second duration.
			var tTween = effectObject.AddComponent<TweenPosition>();
			tTween.style = UITweener.Style.PingPong;
			tTween.duration = 0.5f;
			tTween.from = new Vector3(564, 380, 0);
			tTween.to = new Vector3(564, 370, 0);
			
			Static.Instance.EffectList.Add(effectObject);
		}
		
		public static void CreateEffect(string path, int x, int y)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var effectObject = GameObject.Instantiate(Resources.Load(path,typeof(GameObject))) as GameObject;
			effectObject.AddComponent<AnimPlayer>();
			
			effectObject.transform.position = new Vector3(x, y, 0);
			effectObject.transform.parent = field.TutorialManager.GameObject.transform;
			
			Static.Instance.EffectList.Add(effectObject);
		}
		
		/// <summary>
		/// Adds a z coordinate and a layer; the layer is set on the root object only, not on its
		/// children.
		/// </summary>
		public static void CreateEffect(string path, int x, int y, int z, int layer)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var effectObject = GameObject.Instantiate(Resources.Load(path,typeof(GameObject))) as GameObject;
			effectObject.AddComponent<AnimPlayer>();
			
			effectObject.transform.position = new Vector3(x, y, z);
			effectObject.transform.parent = field.TutorialManager.GameObject.transform;
			effectObject.layer = layer;

			Static.Instance.EffectList.Add(effectObject);
		}
		
		public static void DeleteAllEffect()
		{
			// Two lists are kept. EffectList holds objects instantiated here and is destroyed;
			// EffectList2 holds effects loaded asynchronously and is unloaded through the resource
			// system, including loads still pending.
			foreach(var tEffect in Static.Instance.EffectList)
			{
				GameObject.Destroy(tEffect);
			}
			
			Static.Instance.EffectList.Clear();
			
			////////////////////////////////////// 수동
			foreach(var effect in Static.Instance.EffectList2)
			{
				NBase.NProcess.NPerform.Resource.Unload(effect.resource);
			}
			
			Static.Instance.EffectList2.Clear();
		}
		
		private static void LoadEffect(NBase.NObject.Resource.GameObject resource)
		{
			// Load callback for CreateQuestEffect2. The effect record arrives as resource.Pair and
			// supplies the parent, local position and local scale.
			var effect = resource.Pair as Static.Effect;
			
			resource.Value.layer = effect.parent.layer;
			resource.Value.transform.parent = effect.parent.transform;
			resource.Value.transform.localPosition = effect.localPosition;
			resource.Value.transform.localScale = effect.localScale;
			
			var packedSprite = resource.Value.GetComponent<EzPackedSprite>();
			
			// With a positive delay, the sprite is stopped and hidden at once and the delay is
			// handed to the AnimPlayer added next; with zero delay the sprite is left as loaded.
			// The idle quest effect, for example, uses 1.56.
			if(0 < effect.delay)
			{
				if(packedSprite.IsAnimating())
				{
					packedSprite.StopAnim();
				}
				
				if(packedSprite.IsHidden() == false)
				{
					packedSprite.Hide(true);
				}					
			}
			
			var animPlayer = resource.Value.AddComponent<AnimPlayer>();
			animPlayer.Delay = effect.delay;
		}
		
		public static bool CreateQuestEffect2(IAgent agent, bool complete = false)
		{
			// Returns false without creating anything when the agent, its field view or its quest
			// balloon is missing; true means loads were started, not that they finished.
			if(null == agent)
				return false;
			
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;

			// 퀘스트가 없는 NPC의 경우 프리팹에 NPC 화살표가 있다면 노출, 없다면 return false;
			if(null == agentEx)
				return false;
			
			if(null == agentEx.QuestBalloon)
				return false;
			
			// complete selects a single shine effect at (-2, -22) with 0.7 scale. Otherwise an
			// open effect and an idle effect share (-16, -108), the idle one one unit further
			// along z and delayed by 1.56.
			if(complete)			
			{
				// 완료 물음표 반짝임
				var effect0 = new Static.Effect();
				
				effect0.parent = agentEx.QuestBalloon.gameObject;
				effect0.localPosition = new Vector3(-2,-22,-2);
				effect0.localScale = new Vector3(0.7f,0.7f);
				
				var asset0 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Tutorial_05_EffShine", false);
				
				effect0.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset0, effect0, LoadEffect);
				Static.Instance.EffectList2.Add(effect0);
			}
			else
			{
				// 퀘스트 알림 열기
				var effect0 = new Static.Effect();
				
				effect0.parent = agentEx.QuestBalloon.gameObject;
				effect0.localPosition = new Vector3(-16,-108,-2);
				effect0.localScale = Vector3.one;
				
				// 이펙트 속성을 가진 GameObject 복사
				var asset0 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Eff_Tutorial_QuestOpen", false);
				
				effect0.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset0, effect0, LoadEffect);
				Static.Instance.EffectList2.Add(effect0);
				
				// Idle
				var effect1 = new Static.Effect();
				
				effect1.parent = agentEx.QuestBalloon.gameObject;
				effect1.localPosition = new Vector3(-16,-108,-3);
				effect1.localScale = Vector3.one;
				effect1.delay = 1.56f;
				
				// 이펙트 속성을 가진 GameObject 복사
				var asset1 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Eff_Tutorial_QuestIdle", false);
				
				effect1.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset1, effect1, LoadEffect);
				Static.Instance.EffectList2.Add(effect1);
			}
			
			// 손가락
			var effect2 = new Static.Effect();
			
			// In both cases a touch effect is added at the balloon's origin with z -4; like the
			// others, it is tracked in EffectList2.
			effect2.parent = agentEx.QuestBalloon.gameObject;
			effect2.localPosition = new Vector3(0,0,-4);
			
			var asset2 = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/Tutorial/Touch_Eff_Short/Touch_Eff_Short", false);
			
			effect2.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset2, effect2, LoadEffect);
			Static.Instance.EffectList2.Add(effect2);
			
			return true;
		}
		
		/// <summary>
		/// Removes the arrow from the list before destroying it; an object that is not in the list
		/// is still destroyed.
		/// </summary>
		public static void DeleteArrow(GameObject arrowObject)
		{
			Static.Instance.ArrowList.Remove(arrowObject);
			GameObject.Destroy(arrowObject);
		}
		
		public static void DeleteAllArrow()
		{
			foreach(var tEffect in Static.Instance.ArrowList)
			{
				GameObject.Destroy(tEffect);
			}
			
			Static.Instance.ArrowList.Clear();
		}
		
		public static void UpdateArrowVisible(bool direction)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			float px = field.PC.transform.position.x;
			float py = field.PC.transform.position.y;
			
			foreach(var effect in Static.Instance.ArrowList)
			{
				// The arrow's z rotation, truncated to int, decides the test. At 0 it hides once
				// the player is above it, and at 180 once the player is below it. Angles between 0
				// and 180 hide while the player is left of it, and the rest while the player is
				// right of it. Example: an arrow at angle 90 and x 300 is hidden while the
				// player's x is 250 and shown at 300.
				var angle = (int)effect.transform.localEulerAngles.z;
				
				if(angle == 0)
				{
					if(py > effect.transform.position.y)
						effect.SetActive(false);
					else
						effect.SetActive(true);
				}
				else if(angle == 180)
				{
					if(py < effect.transform.position.y)
						effect.SetActive(false);
					else
						effect.SetActive(true);
				}
				else if(angle < 180)
				{
					if(px < effect.transform.position.x)
						effect.SetActive(false);
					else
						effect.SetActive(true);
				}
				else
				{
					if(px > effect.transform.position.x)
						effect.SetActive(false);
					else
						effect.SetActive(true);
				}
			}
		}
		
		/* ----- Hide/Show Agent ----- */
		
		public static void HideAgent(IAgent agent, float fadeTime = 0.7f)
		{
			if(null == agent)
				return;
			
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;
			
			if(null == agentEx)
				return;
			
			// Skips agents that are already inactive and agents already carrying an AgentFader, so
			// a fade in progress, in either direction, is not replaced by this fade out.
			if(agentEx.gameObject.activeInHierarchy == false)
				return;
			
			if(agentEx.Resource.activeInHierarchy == false)
				return;
			
			if(null != agentEx.gameObject.GetComponent<AgentFader>())
				return;
			
			var fader = agentEx.gameObject.AddComponent<AgentFader>();
			fader.Agent = agentEx;
			fader.Fadein = false;
			fader.FadeTime = fadeTime;
		}
		
		/// <summary>
		/// The dummy overloads go through GetAgent, so an agent still loading or not yet entered is
		/// skipped without notice.
		/// </summary>
		public static void HideAgent(Dummy.BinaryFlyweight dummy, float fadeTime = 0.7f)
		{
			var agent = GetAgent(dummy);
			
			if(null == agent)
				return;
			
			HideAgent(agent.LogicAgent, fadeTime);
		}
		
		public static void ShowAgent(IAgent agent, float fadeTime = 0.3f)
		{
			if(null == agent)
				return;
			
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;
			
			if(null == agentEx)
				return;

			// 중첩 방지
			var fader0 = agentEx.gameObject.GetComponent<AgentFader>();
			
			// Unlike HideAgent, this replaces any running fader and forces both the object and its
			// Resource active before fading in, so it also works on agents deactivated elsewhere.
			if(null != fader0)
			{
				GameObject.Destroy(fader0);
			}
			
			// 강제 활성화
			if(agentEx.gameObject.activeInHierarchy == false)
			{
				agentEx.gameObject.SetActive(true);
			}
			
			if(agentEx.Resource.activeInHierarchy == false)
			{
				agentEx.Resource.SetActive(true);
			}
			
			var fader1 = agentEx.gameObject.AddComponent<AgentFader>();
			fader1.Agent = agentEx;
			fader1.Fadein = true;
			fader1.FadeTime = fadeTime;
		}
		
		public static void ShowAgent(Dummy.BinaryFlyweight dummy, float fadeTime = 0.3f)
		{
			var agent = GetAgent(dummy);
			
			if(null == agent)
				return;
			
			ShowAgent(agent.LogicAgent, fadeTime);
		}
		
		public static void WarpAgent(IAgent agent, Place.Flyweight place)
		{
			// Does nothing when the agent already stands on the place's terrain at its exact X and
			// faces its direction. Any difference, even in direction alone, re-enters the action
			// on that terrain and sets a Stand at that X and direction, reusing the agent's last
			// update tick.
			var agentEx = agent.Pair as NGameObject.NObject.NField.Agent;
			
			// Check
			if(agentEx.ActionNew.Walker.Terrain.Index == place.Terrain.Value)
			{
				if(agentEx.ActionNew.Walker.Absolute.x == place.X.Value)
				{
					if(agentEx.ActionNew.LookDirection == place.Direction.Value)
					{
						return;
					}
				}
			}
			
			var terrain = NPhysics.NMatrix.Static.Map.Get((ushort)place.Terrain.Value);
			
			NGameProcess.NField.NFunction.Common.InitializeActionEnter(agentEx, terrain, place.X.Value, agentEx.ActionNew.LastUpdateTick);
			NGameProcess.NField.NFunction.NAction.NBase.Stand.Set(agentEx.ActionNew, agentEx.ActionNew.LastUpdateTick, place.X.Value, place.Direction.Value, 0);
		}
		
		public static void SetStand()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Puts the player into the normal stand action facing its current direction. With a
			// channel, it then reports the stand using the walker's relative x truncated to int
			// and the last update tick.
			Action.SetStand(field.PC, field.PC.ActionNew.LookDirection, (ushort)Logic.NConfig.Static.StandAction.Normal);
			
			if(Logic.Static.Entity.Channel != null)
				Logic.NPerform.NGame.NWorld.CN_Stand.Send(
					(int)field.PC.ActionNew.Walker.Relative.x,
					field.PC.ActionNew.LookDirection,
					field.PC.ActionNew.LastUpdateTick);
		}
		
		/* ----- Talk ----- */
		public static void TalkSelf(bool needBackground = true)
		{
			QuestDialog.Open(Logic.Static.Entity.User, needBackground);
		}
		
		/// <summary>
		/// A null NPC is ignored; TalkSelf opens the same dialog for the player itself.
		/// </summary>
		public static void TalkNpc(IAgent npcAgent, bool needBackground = true)
		{
			if(null == npcAgent)
				return;
			
			QuestDialog.Open(npcAgent, needBackground);
		}
		
		public static bool CheckActiveQuestRewardPopup()
		{
			// 여기서 가능한 여부를 체크하지 않는다.
			// 퀘스트 승급 완료 인터랙션에서 Check한다.
			// QuestClient에서 영역에 들어왔을 경우 퀘스트 다이얼로그와 보상 팝업 중 어떤 것이 우선인지 확인하면 된다.
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Reports only whether a reward popup object currently exists on the field.
			if(null != field.QuestRewardPopup)
				return true;
			
			return false;
		}
		
		/* ----- Effect ----- */
		
		public static void ShowSuccess()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Activates the success effect, plays its named animation and plays its sound;
			// ShowClear does the same with the clear effect. Neither method deactivates the effect
			// afterwards.
			var data = field.TutorialUI.Control.SuccessEffect;
			
			data.gameObject.SetActive(true);
			data.EffectAnim.PlayAnim(data.EffectName, null);
			
			var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(data.SoundPath, true);
			NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
		}
		
		public static void ShowClear()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var data = field.TutorialUI.Control.ClearEffect;
			
			data.gameObject.SetActive(true);
			data.EffectAnim.PlayAnim(data.EffectName, null);
			
			var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(data.SoundPath, true);
			NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
		}
		
		/* ----- UIPanel Depth - 예외 처리 ----- */
		
		// UIPanel 이 Depth를 가져가지 못한다..
		public static void RaiseTutorialPanel(GameObject targetObject)
		{
			var panel = targetObject.GetComponent<UIPanel>();
			
			if(null == panel)
				return;
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Panel 가져온다.
			var tutorialPanel = field.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
			// The tutorial panel's depth is reset to 0 first. If the target panel is deeper, the
			// tutorial UI is dropped and raised again in the depth manager and the input blocker's
			// background is disabled. If the panel is still shallower, it is set one above the
			// target. Example: a target at depth 5 with the tutorial panel still at 3 ends at 6.
			tutorialPanel.depth = 0;
			
			if(tutorialPanel.depth < panel.depth)
			{
				UIBase.UIMain.Instance.DepthManager.Drop(field.TutorialUI.Control.gameObject);
				UIBase.UIMain.Instance.DepthManager.Raise(field.TutorialUI.Control.gameObject, false);
				
				UIBase.InputBlocker.Instance.DisableBackground();
				
				if(tutorialPanel.depth < panel.depth)
				{
					tutorialPanel.depth = panel.depth + 1;
				}
			}
		}
		
		/* ----- 밧줄 ----- */
		
		public static void HideAllRope()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// FieldObject
			var transform = field.World.GameObject.transform.FindChild("_Rope");
			
			// Handles two kinds of rope: a child named "_Rope" under the world object, and every
			// VerticalTrigger, including inactive ones because GetComponentsInChildren receives
			// true. Only triggers that are currently active are switched off.
			if(null != transform && transform.gameObject.activeInHierarchy)
				transform.gameObject.SetActive(false);
			
			// BackObject
			var triggers = field.World.GameObject.transform.GetComponentsInChildren<VerticalTrigger>(true);
			
			if(null != triggers)
			{
				foreach(var trigger in triggers)
				{
					if(trigger.gameObject.activeInHierarchy == false)
						continue;
					
					trigger.gameObject.SetActive(false);
				}
			}
		}
		
		public static void ShowAllRope()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// FieldObject
			var transform = field.World.GameObject.transform.FindChild("_Rope");
			
			// Mirror of HideAllRope: the "_Rope" child and every inactive VerticalTrigger are
			// switched on.
			if(null != transform && transform.gameObject.activeInHierarchy == false)
				transform.gameObject.SetActive(true);
			
			// BackObject
			var triggers = field.World.GameObject.transform.GetComponentsInChildren<VerticalTrigger>(true);
			
			if(null != triggers)
			{
				foreach(var trigger in triggers)
				{
					if(trigger.gameObject.activeInHierarchy == true)
						continue;
					
					trigger.gameObject.SetActive(true);
				}
			}
		}

		/* ----- 핵심 ----- */
		
		public static void DisableAllRope()
		{
			// DisableAllRope and EnableAllRope do the same trigger pass as HideAllRope and
			// ShowAllRope but leave the "_Rope" object alone.
			var field = NGameObject.NObject.Static.Instance.Field;
            
			// BackObject
			var triggers = field.World.GameObject.transform.GetComponentsInChildren<VerticalTrigger>(true);
			
			if(null != triggers)
			{
				foreach(var trigger in triggers)
				{
					if(trigger.gameObject.activeInHierarchy == false)
						continue;

					trigger.gameObject.SetActive(false);
				}
			}
		}
		
		public static void EnableAllRope()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// BackObject
			var triggers = field.World.GameObject.transform.GetComponentsInChildren<VerticalTrigger>(true);
			
			if(null != triggers)
			{
				foreach(var trigger in triggers)
				{
					if(trigger.gameObject.activeInHierarchy == true)
						continue;
					
					trigger.gameObject.SetActive(true);
				}
			}
		}

		/* ----- Pressed ----- */
		
		// 이전의 Pressed 정보를 지워준다.
		public static void ClearPressed()
		{
			var button = NBase.NProcess.NUpdater.NButton.Static.Instance.Pressed;
			
			// Clears the pressed button, resets the five field toggles, sends CN_KeyDown false for
			// the four directions and recenters the stick. No key message is sent for jump, and
			// the messages go out without a channel check.
			button.ClearInput();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			field.Toggle.Left = false;
			field.Toggle.Right = false;
			field.Toggle.Up = false;
			field.Toggle.Down = false;
			field.Toggle.Jump = false;
			
			CN_KeyDown.Send(CN_KeyDown.EType.Left, false);
			CN_KeyDown.Send(CN_KeyDown.EType.Right, false);
			CN_KeyDown.Send(CN_KeyDown.EType.Up, false);
			CN_KeyDown.Send(CN_KeyDown.EType.Down, false);
			
			field.MainInterface.Control.ControlContainer.Controller.Stick.transform.localPosition = Vector3.zero;
		}

		/* ----- Sound ----- */
		public static void PlaySound(string path)
		{
			// The asset is registered with true, as the effect sounds are, and played concurrently
			// under the "Tutorial" key with 1000 as the last argument.
			var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, true);
			NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(asset, "Tutorial", 1000);
		}

		/* ----- Control ----- */
		
		public static void SkipTutorialState(System.Type nextState)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Drops states from the front of the list until the first whose exact runtime type
			// equals nextState, which is left first. A subclass of nextState does not match, and
			// if nothing matches the list ends empty. Example: [A, B, C] with nextState C leaves
			// [C].
			while(0 < field.TutorialManager.StateList.Count)
			{
				var state = field.TutorialManager.StateList.ElementAt(0);
				
				if(state.GetType() == nextState)
					break;
				
				field.TutorialManager.StateList.RemoveAt(0);
			}
		}
		
		public static void ShowLetterBox()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.TutorialUI.Control.LetterBox.activeInHierarchy == false)
				field.TutorialUI.Control.LetterBox.SetActive(true);
			
			// The top and bottom bars and the fade all play forward. HideLetterBox plays them in
			// reverse but leaves the objects active; only DisableLetterBox deactivates the letter
			// box.
			field.TutorialUI.Control.LatterBoxTop.PlayForward();
			field.TutorialUI.Control.LatterBoxBottom.PlayForward();
			
			if(field.TutorialUI.Control.FadeInOut.gameObject.activeInHierarchy == false)
				field.TutorialUI.Control.FadeInOut.gameObject.SetActive(true);
			
			field.TutorialUI.Control.FadeInOut.PlayForward();
		}
		
		public static void HideLetterBox()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(true == field.TutorialUI.Control.LetterBox.activeInHierarchy)
			{
				field.TutorialUI.Control.LatterBoxTop.PlayReverse();
				field.TutorialUI.Control.LatterBoxBottom.PlayReverse();
			}
			
			if(field.TutorialUI.Control.FadeInOut.gameObject.activeInHierarchy == true)
				field.TutorialUI.Control.FadeInOut.PlayReverse();
		}
		
		public static void DisableLetterBox()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(false == field.TutorialUI.Control.LetterBox.activeInHierarchy)
				return;
			
			field.TutorialUI.Control.LetterBox.SetActive(false);
		}
		
		/* ----- WarpGuide ----- */
		public static void HideWarpGuide()
		{
			// Hides the same warp guide and touch mark as SetWarp(false), but leaves warps and
			// triggers untouched.
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(field.World.WarpGuide.IsActive())
				field.World.WarpGuide.SetActive(false);
			
			if(field.MainInterface.Control.ControlContainer.TouchMark.activeInHierarchy)
				field.MainInterface.Control.ControlContainer.TouchMark.SetActive(false);
		}

		/* ----- SkillEffect ----- */
		public static void HideSkillEffect()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Follows PC.LevelUp down to its LevelUp HUD component and clears its skill effect;
			// any missing link returns quietly.
			if(null == field.PC.LevelUp)
				return;
			
			if(null == field.PC.LevelUp.Value)
				return;
			
			var levelup = field.PC.LevelUp.Value.GetComponentInChildren<NGameObject.NObject.NField.NHud.LevelUp>();
			
			if(null == levelup)
				return;
			
			levelup.ClearSkillEffect();
		}
		
		public static void ShowSystemMessage()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// ShowSystemMessage and HideSystemMessage both ignore a missing control and calls that
			// would not change its state.
			if(null == field.SystemMsg.Control)
				return;
			
			if(field.SystemMsg.Control.gameObject.activeInHierarchy == true)
				return;
			
			field.SystemMsg.Control.gameObject.SetActive(true);
		}
		
		public static void HideSystemMessage()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field.SystemMsg.Control)
				return;
			
			if(field.SystemMsg.Control.gameObject.activeInHierarchy == false)
				return;
			
			field.SystemMsg.Control.gameObject.SetActive(false);
		}


		/* ----- 착용가능한 모든 아이템 착용 ---- */
		
		private static bool checkBaseItem(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			// Returns true when the item is part of the player's job default suit or of any Cloth
			// entry's Suite, which is how EquipWearableItems excludes them. Example: a job's
			// default top returns true and is skipped.
			var playerJob = Logic.Static.Entity.User.Property.Player.Job;

			// 기본 옷
			foreach(var e in playerJob.Suit)
			{
				if(e.Item == itemFlyweight)
					return true; // 기본 옷은 착용 안함
			}
			
			// 스위프트 또는 나체
			foreach(var pair in Logic.NTable.NFlyweight.NCustomize.Cloth.Static.Instance.Container)
			{
				var cloth = pair as Cloth.Flyweight;
				
				foreach(var c in cloth.Suite)
				{
					if(c.Item == itemFlyweight)
						return true;//스위프트 또는 나체 착용 안함
				}
			}
			
			return false;
		}

		public static void EquipWearableItems()
		{
			// Without a channel nothing is computed or sent.
			if(Logic.Static.Entity.Channel == null)
				return;
			
			// The choice is greedy in bag order: the first acceptable item for each part wins. A
			// later item is also skipped when any part listed as incompatible with its own part
			// has already been filled.
			var eqItems = new Dictionary<Parts.Flyweight, Logic.NFeature.Item>();

			foreach(var pair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				var slot = pair.Value;

				if(NGameProcess.NField.NFunction.NTransactionSet.NBag.SuitBag.IsAvailableItem(slot) == false)
					continue;
				
				// 장비 아이템이 아님
				if(slot.Equip == null)
					continue;
				
				// 기본 복장이나 스위프트 의상은 제외
				if(checkBaseItem(slot.Base.Flyweight))
					continue;
				
				// 착용 부위
				var parts = slot.Base.Flyweight.Equip.Parts;
				
				// 예외처리
				if(eqItems.ContainsKey(parts))
					continue;
				
				// 호환처리
				var containIncompatibles = false;
				
				foreach(var incompatible in parts.IncompatiblePartsElements)
				{
					if(eqItems.ContainsKey(incompatible.CodeRef.Flyweight))
					{
						containIncompatibles = true;
						break;
					}
				}
				
				if(containIncompatibles)
					continue;
				
				eqItems.Add(parts, slot);
			}
			
			foreach(var pair in eqItems)
			{
				var item = pair.Value;
				// One move request is sent per chosen item, each with 0 as the second argument,
				// without waiting for replies between them.
				Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(item.Base.ItemNo, 0);
			}
		}
		
		/* ----- Barrier ----- */
		// 테스트를 위해
		public static void SetBackground(bool active)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			field.TutorialUI.Control.Background.gameObject.SetActive(active);
			field.TutorialUI.Control.BackgroundImage.SetActive(active);
		}
		
		/* ----- Quest ----- */
		public static void SetActiveQuestAlarm()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// The quest panel opens only when at least one quest alarm exists.
			if(field.Quest.AlarmTree.Count == 0)
				return;
			
			NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.Open(true);
		}
		
		public static void ClearNotify()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.TutorialUI.Control;
			
			// Hides the whole notify root together with whichever notification it holds.
			control.NotifyRoot.SetActive(false);
		}
		
		public static void NotifySimpleText(string languageCode)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.TutorialUI.Control;
			
			var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
			
			if(false == control.NotifyRoot.activeInHierarchy)
				control.NotifyRoot.SetActive(true);
			
			// The notify root sits at y 200 while the menu control is active and at 232 otherwise;
			// the other two notification kinds are hidden.
			if(true == field.Menu.Control.gameObject.activeInHierarchy)
				control.NotifyRoot.gameObject.transform.localPosition = new Vector3(0,200,0);
			else
				control.NotifyRoot.gameObject.transform.localPosition = new Vector3(0,232,0);
			
			control.NotifyDownJump.gameObject.SetActive(false);
			control.NotifyWarp.gameObject.SetActive(false);
			
			if(false == control.NotifySimpleText.gameObject.activeInHierarchy)
				control.NotifySimpleText.gameObject.SetActive(true);
			
			// The label is rewritten, passing through an empty string first, only when the text
			// differs, so repeating the same message leaves the label untouched.
			if(control.NotifySimpleText.Label.text != message)
			{
				control.NotifySimpleText.SetText(string.Empty);
				control.NotifySimpleText.SetText(message);
			}
		}
		
		public static void NotifyDownJump(string languageCode)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.TutorialUI.Control;
			
			var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
			
			// Unlike NotifySimpleText, this deactivates all three kinds, reactivates its own and
			// resets its text even for the same message, and it leaves the root's position alone;
			// NotifyWarp does the same for the warp notification.
			control.NotifyRoot.SetActive(true);
			
			control.NotifySimpleText.gameObject.SetActive(false);
			control.NotifyDownJump.gameObject.SetActive(false);
			control.NotifyWarp.gameObject.SetActive(false);
			
			control.NotifyDownJump.gameObject.SetActive(true);
			control.NotifyDownJump.SetText(string.Empty);
			control.NotifyDownJump.SetText(message);
		}
		
		public static void NotifyWarp(string languageCode)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.TutorialUI.Control;
			
			var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(languageCode);
			
			control.NotifyRoot.SetActive(true);
			
			control.NotifySimpleText.gameObject.SetActive(false);
			control.NotifyDownJump.gameObject.SetActive(false);
			control.NotifyWarp.gameObject.SetActive(false);
			
			control.NotifyWarp.gameObject.SetActive(true);
			control.NotifyWarp.SetText(string.Empty);
			control.NotifyWarp.SetText(message);
		}
		
		/* ----- 비교 ----- */
		
		public static bool CheckPlace(NGameObject.NObject.NField.Agent agent, Place.Flyweight place)
		{
			var terrain = agent.ActionNew.Walker.Terrain.Index;
			var x = (int)agent.ActionNew.Walker.Absolute.x;
			
			// On a vertical terrain the walker's y is the coordinate compared with place.X. Both
			// values are truncated to int before an exact comparison, so 120.9 matches a place X
			// of 120 but not 121.
			if(agent.ActionNew.Walker.Terrain.IsVertical)
			{
				x = (int)agent.ActionNew.Walker.Absolute.y;
			}
			
			if(place.Terrain.Value != terrain)
				return false;
			
			if(place.X.Value != x)
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Returns false for a button never captured or already released; otherwise it reports the
		/// clone's pressed state, since the original is inactive while focused.
		/// </summary>
		public static bool IsFocusPressed(UIBase.NComponent.CUIButton originalButton)
		{
			var focus = (Focus.Data)null;
			Static.Instance.Focus.DataTree.TryGetValue(originalButton, out focus);
			
			if(null == focus)
				return false;
			
			return focus.fakeButton.Pressed;
		}
		
		public static void SetFinish()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			// Closes the tutorial manager, marks it finished, then clears the tutorial Static
			// data.
			field.TutorialManager.Close();
			field.TutorialManager.SetFinish();
			
			Static.Instance.Clear();
		}
		
		/// <summary>
		/// Exact, case-sensitive comparison of the player's race code with the given string.
		/// </summary>
		public static bool CheckRaceType(string raceCode)
		{
			var race = Logic.Static.Entity.User.Property.Player.Job.Race.Flyweight;
			
			if(race.Code.Value == raceCode)
				return true;
			
			return false;
		}
		
		public static void FakeLevel(int value)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field)
				return;
			
			// Writes the given number as the level text on the status container; only the label
			// changes, not the player's level data.
			var level = value.ToString();
			
			if(level == field.MainInterface.Control.StatusContainer.Level.ToString())
				return;

			// level변경시 스텟창 갱신
			field.MainInterface.Control.StatusContainer.Level.SetText(value);
		}

		public static void FakeSuitControlLevel(int value)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field || null == field.Suit || null == field.Suit.Control)
				return;
			
			// Writes the level text into the suit window and empties its Starforce text; it
			// returns quietly when the field, the suit window or its control is missing.
			var level = value.ToString();
			
			if(level == field.Suit.Control.suit.Level.ToString())
				return;
			
			// level변경시 스텟창 갱신
			field.Suit.Control.suit.Level.SetText(level);
			field.Suit.Control.suit.Starforce.SetText(string.Empty);//별 개수 제거
		}
		
		public static void ShowHpValue(bool show)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field)
				return;
			
			// The HP, MP, EXP and combat display toggles each return early when the requested
			// state already holds, so repeated calls issue no SetActive.
			if(show == field.MainInterface.Control.StatusContainer.HPValue.gameObject.activeInHierarchy) // 동일값을 무시
				return;

			field.MainInterface.Control.StatusContainer.HPValue.gameObject.SetActive(show);
		}
		
		public static void ShowMpValue(bool show)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field)
				return;
			
			if(show == field.MainInterface.Control.StatusContainer.MPValue.gameObject.activeInHierarchy) // 동일값을 무시
				return;
			
			field.MainInterface.Control.StatusContainer.MPValue.gameObject.SetActive(show);
		}	

		public static void ShowExpValue(bool show)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field)
				return;
			
			if(show == field.MainInterface.Control.StatusContainer.LevelExpPercent.Label.gameObject.activeInHierarchy) // 동일값을 무시
				return;

			field.MainInterface.Control.StatusContainer.LevelExpPercent.Label.gameObject.SetActive(show);
		}

		public static void ShowCombatObject(bool show)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if(null == field)
				return;
			
			if(null == field.MainInterface.Control.StatusContainer.CombatObject)
				return;
			
			if(show == field.MainInterface.Control.StatusContainer.CombatObject.activeInHierarchy) // 동일값을 무시
				return;
			
			field.MainInterface.Control.StatusContainer.CombatObject.SetActive(show);
		}

        /// <summary>
        /// Adds a display-only equipment slot to the player's FakeViewList; real suit slots and the
        /// bag are untouched. It does not refresh the character, so callers follow it with
        /// UpdateCreatureResourceFake.
        /// </summary>
        private static void FakeSuitItemAdd(ushort itemIndex)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            if (null == field)
                return;

            // Nothing is added when the index has no item record, the new item has no flyweight,
            // the item has no equip data, or its gender restriction differs from the player's
            // gender; items with no gender restriction pass.
            var targetItem = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);

            if (null == targetItem)
                return;

            var newItem = new Logic.NFeature.Item(itemIndex);

            if (null == newItem.Base || null == newItem.Base.Flyweight)
                return;

            var itemEquip = newItem.Base.Flyweight.Equip;

            if (itemEquip.Null)
                return;

            if (itemEquip.GenderRef != null
                && false == itemEquip.GenderRef.Equals(field.PC.LogicAgent.Property.Player.Gender))
                return;

            // 중복체크
            for (int index = 0; index < field.PC.LogicAgent.Property.Suit.FakeViewList.Count; index++)
            {
                // Duplicates are detected by item index, so adding the same index twice keeps a
                // single slot.
                var fakeItemSlot = field.PC.LogicAgent.Property.Suit.FakeViewList[index];
                if (newItem.Base.Flyweight.Index == fakeItemSlot.Item.Base.Flyweight.Index)
                {
                    return;
                }
            }
            
            var itemSlot = new Logic.NFeature.NProperty.Suit.Slot();

            // Equip
            itemSlot.Item = newItem;

            field.PC.LogicAgent.Property.Suit.FakeViewList.Add(itemSlot);
        }

        /// <summary>
        /// Empties the fake list and rebuilds the creature's fake resources from the now empty
        /// list.
        /// </summary>
        public static void FakeSuitItemClear()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            if (null == field)
                return;

            field.PC.LogicAgent.Property.Suit.FakeViewList.Clear();

            NGameProcess.NCreature.Character.UpdateCreatureResourceFake(field.PC.Creature, field.PC.LogicAgent);
            
        }

        public static void FakeSuitItemAran()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            if (null == field)
                return;

            // Applies only while the fake list is empty, so a second call does nothing, and
            // switching to the other preset needs FakeSuitItemClear first. Each index passes
            // through FakeSuitItemAdd's checks, and a single refresh follows all the adds.
            if (0 < field.PC.LogicAgent.Property.Suit.FakeViewList.Count)
                return;

            FakeSuitItemAdd(395);   // 귀걸이
            FakeSuitItemAdd(396);   // 귀걸이

            FakeSuitItemAdd(703);   // 한손무기 파라젤
            FakeSuitItemAdd(704);   // 한손무기 파라젤

            FakeSuitItemAdd(11640); // 프릴 캡
            FakeSuitItemAdd(11641); // 눈부신 재킷 노 스타포스 아란
            FakeSuitItemAdd(11642); // 닌자바지 노 스타포스 아란
            FakeSuitItemAdd(11643); // 가죽 장갑
            FakeSuitItemAdd(11644); // 가죽 신발
            FakeSuitItemAdd(11646); // 아란의 망토

            NGameProcess.NCreature.Character.UpdateCreatureResourceFake(field.PC.Creature, field.PC.LogicAgent);
        }

        /// <summary>
        /// Same preset as FakeSuitItemAran except that 11645 replaces 11644, with the same
        /// empty-list guard.
        /// </summary>
        public static void FakeSuitItemAranCapeChange()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            if (null == field)
                return;

            if (0 < field.PC.LogicAgent.Property.Suit.FakeViewList.Count)
                return;

            FakeSuitItemAdd(395);   // 귀걸이
            FakeSuitItemAdd(396);   // 귀걸이

            FakeSuitItemAdd(703);   // 한손무기 파라젤
            FakeSuitItemAdd(704);   // 한손무기 파라젤

            FakeSuitItemAdd(11640); // 프릴 캡
            FakeSuitItemAdd(11641); // 눈부신 재킷 노 스타포스 아란
            FakeSuitItemAdd(11642); // 닌자바지 노 스타포스 아란
            FakeSuitItemAdd(11643); // 가죽 장갑
            FakeSuitItemAdd(11645); // 포이즌 워리어 부츠
            FakeSuitItemAdd(11646); // 아란의 포이즌 워리어 숄
            
            NGameProcess.NCreature.Character.UpdateCreatureResourceFake(field.PC.Creature, field.PC.LogicAgent);
        }
    }
}
