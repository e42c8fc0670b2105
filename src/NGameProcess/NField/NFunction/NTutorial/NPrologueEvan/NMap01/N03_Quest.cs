/*
 * Runs one tutorial step in the Farmstreet front-yard world. The step becomes active once the
 * TutorialEvan02 step-1 quest has started there. It ends when the player is not an Evan, the quest
 * is passed, or its next task is complete. OnEntry trims the main UI down to status and controller
 * and lays out a row of guide arrows. OnUpdate strips the HUD on every update and marks the Utah
 * NPC once. OnExit removes the arrows and shows system messages again.
 */
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01
{
	internal class N03_Quest : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		private Dummy.BinaryFlyweight npcUtah;
		/// <summary>
		/// Set once the quest effect has been placed on the Utah NPC, so OnUpdate creates it at
		/// most once; it stays false until the NPC's agent exists.
		/// </summary>
		private bool triggerEffect;

		/// <summary>
		/// Resolves the task, start world and NPC by code, stopping at the first missing lookup and
		/// leaving the later fields unset.
		/// </summary>
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan02", 1);
			if (task == null)
			{
				return false;
			}
			fromWorld = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (fromWorld == null)
			{
				return false;
			}
			npcUtah = Common.FindDummy("Tuto_Utah_01");
			if (npcUtah == null)
			{
				return false;
			}
			return true;
		}

		public override bool IsActive()
		{
			if (!Common.CheckWorld(fromWorld))
			{
				return false;
			}
			if (!Common.CheckQuestStart(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			// A non-Evan character finishes this step at once, before any quest check runs.
			if (!Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			if (Common.CheckQuestComplete(task.NextTask))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			// Thirteen arrows at y 350: seven at angle 270 from x 300 to 1500 in steps of 200,
			// then six at angle 90 from x 1800 to 2800, which leaves a gap of 300 between 1500 and
			// 1800.
			Common.CreateArrow(300f, 350f, 270f);
			Common.CreateArrow(500f, 350f, 270f);
			Common.CreateArrow(700f, 350f, 270f);
			Common.CreateArrow(900f, 350f, 270f);
			Common.CreateArrow(1100f, 350f, 270f);
			Common.CreateArrow(1300f, 350f, 270f);
			Common.CreateArrow(1500f, 350f, 270f);
			Common.CreateArrow(1800f, 350f, 90f);
			Common.CreateArrow(2000f, 350f, 90f);
			Common.CreateArrow(2200f, 350f, 90f);
			Common.CreateArrow(2400f, 350f, 90f);
			Common.CreateArrow(2600f, 350f, 90f);
			Common.CreateArrow(2800f, 350f, 90f);
		}

		public override void OnExit()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
			Common.UpdateArrowVisible(true);
			if (!triggerEffect)
			{
				// The agent may not exist yet; the flag is set only once it does, so the effect is
				// retried on later updates.
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(npcUtah);
				if (agent != null)
				{
					triggerEffect = true;
					Common.CreateQuestEffect2(agent.LogicAgent, false);
				}
			}
			Field field = NGameObject.NObject.Static.Instance.Field;
			// While the quest dialog's control exists, all effects are deleted on every update,
			// including the one created above.
			if (field.QuestDialog != null && null != field.QuestDialog.Control)
			{
				Common.DeleteAllEffect();
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(Page page)
		{
		}

		public override void OnSelectRefuse(Page page)
		{
		}

		public override void OnSelectAccept(Page page)
		{
		}

		public override void OnSelectComplete(Page page)
		{
		}

		public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
