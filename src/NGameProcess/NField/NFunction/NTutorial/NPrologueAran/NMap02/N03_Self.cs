/*
 * Shows two chat balloons from an NPC and then the player's self-talk while step 1 of
 * TutorialAran04 has started in Rien_22ReadytoLeave1_0. OnUpdate polls GetAgent for the
 * 3Refugees_01 dummy until it returns an agent, stores the agent and starts SelfTalk once.
 * SelfTalk shows the AranTutorial1 message for 2 seconds and AranTutorial2 for 3 seconds on that
 * agent, then calls TalkSelf. The step ends for non-Aran characters, when the task passes, or when
 * the task is in process, which is the condition N04_OpenBag checks in its IsActive.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject.NField;
using System.Collections;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap02
{
	internal class N03_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Kept in a field because SelfTalk still reads it after its waits.
		/// </summary>
		private NGameObject.NObject.NField.Agent dummyNpcAgent;

		/// <summary>
		/// Stops SelfTalk from starting twice. Until it is set, the agent lookup repeats on every
		/// frame.
		/// </summary>
		private bool triggerChatBalloon;

		public override bool Build()
		{
			task = Common.FindTask("TutorialAran04", 1);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Rien_22ReadytoLeave1_0");
			if (world == null)
			{
				return false;
			}
			dummy = Common.FindDummy("3Refugees_01");
			if (dummy == null)
			{
				return false;
			}
			return true;
		}

		public override bool IsActive()
		{
			if (!Common.CheckWorld(world))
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
			if (!Common.CheckRaceType(Common.Aran))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			if (Common.CheckQuestProcess(task))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.FakeSuitItemAran();
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();
		}

		public override void OnExit()
		{
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			Common.FakeLevel(250);
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();

			// preparing for retrieving NPC agent
			if (!triggerChatBalloon)
			{
				dummyNpcAgent = Common.GetAgent(dummy);
				if (dummyNpcAgent != null)
				{
					triggerChatBalloon = true;
					Common.StartCoroutine(SelfTalk());
				}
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

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}


		private IEnumerator SelfTalk()
		{
			// Each balloon's display time equals the wait after it, so the second balloon appears
			// when the first one's time ends. TalkSelf runs 2 + 3 = 5 seconds after the coroutine
			// starts.
			float chatWaitSecond = 2;
			string msg = Language.Static.Instance.GetMessage("AranTutorial1");
			ChatBalloon.Load(dummyNpcAgent, msg, chatWaitSecond);
			yield return new WaitForSeconds(chatWaitSecond);
			chatWaitSecond = 3;
			msg = Language.Static.Instance.GetMessage("AranTutorial2");
			ChatBalloon.Load(dummyNpcAgent, msg, chatWaitSecond);
			yield return new WaitForSeconds(chatWaitSecond);

			Common.TalkSelf();
			yield break;
		}
	}
}
