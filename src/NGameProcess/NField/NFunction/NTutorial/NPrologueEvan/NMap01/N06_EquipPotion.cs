/*
 * Fills the first two quick slots with tutorial potions and plays a short highlight over them
 * before the step may end. It activates in the front yard once TutorialEvan03 step 2 is complete.
 * OnEntry requests any missing slot registrations, starts the PotionEffect coroutine and sends
 * CQ_Self for the task. effectPending links the two: IsComplete refuses to finish until the
 * coroutine clears it, except for non-Evan characters.
 */
using System.Collections;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01
{
	internal class N06_EquipPotion : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Dummy.BinaryFlyweight npcUtah;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hpPotion;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight mpPotion;
		/// <summary>
		/// True from OnEntry until PotionEffect finishes its wait; completion is blocked during
		/// that time.
		/// </summary>
		private bool effectPending;

		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan03", 2);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (world == null)
			{
				return false;
			}
			npcUtah = Common.FindDummy("Tuto_Utah_01");
			if (npcUtah == null)
			{
				return false;
			}
			// Both potion items are looked up by code, and Build fails if either is absent, since
			// OnEntry sends their indexes.
			hpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if (hpPotion == null)
			{
				return false;
			}
			mpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if (mpPotion == null)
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
			if (!Common.CheckQuestComplete(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			// Checked after the race check, so a non-Evan character still completes at once even
			// while the effect is playing.
			if (effectPending)
			{
				return false;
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
			Common.LockInput();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIPotion();
			// A slot request is sent only when the user's quick slot tree has no entry for that
			// key and a channel exists; key 0 gets the HP potion and key 1 the MP potion.
			if (!Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && Logic.Static.Entity.Channel != null)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, hpPotion.Index);
			}
			if (!Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1) && Logic.Static.Entity.Channel != null)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, mpPotion.Index);
			}
			// Set before the coroutine starts, so IsComplete already sees the effect as pending on
			// its next check.
			effectPending = true;
			Common.StartCoroutine(PotionEffect());
			Common.CQ_Self(task);
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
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

		private IEnumerator PotionEffect()
		{
			Field scene = NGameObject.NObject.Static.Instance.Field;
			scene.TutorialUI.Control.HPPotionEffect.SetActive(true);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(true);
			// Both effects stay on for 2.1 seconds of scaled time; then the flag is cleared and
			// IsComplete can pass.
			yield return new WaitForSeconds(2.1f);
			scene.TutorialUI.Control.HPPotionEffect.SetActive(false);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(false);
			effectPending = false;
			yield break;
		}
	}
}
