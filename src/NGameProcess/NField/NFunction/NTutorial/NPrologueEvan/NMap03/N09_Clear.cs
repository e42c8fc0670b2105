/*
 * Ends the Evan prologue. It activates once task 1 of TutorialEvan10 has started, as long as task
 * 1 of TutorialEvan09 is not in process. OnEntry locks input and starts Warp, which waits 0.5
 * seconds, fills empty quick slots with the tutorial potions and a skill, and then reports the
 * task. OnExit turns the gauges, main UI, quest icons and system message back on, runs the
 * attendance and package popup calls, and closes the tutorial last.
 */
using System.Collections;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;
using NGameProcess.NStatic.NFunction;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N09_Clear : State
	{
		private Task.BinaryFlyweight task;
		private Task.BinaryFlyweight skipTask;
		
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld = null;
		private Place.Flyweight place = null;
		/// <summary>
		/// Tutorial potion entries. Warp sends their Index values to item quick slots 0 and 1.
		/// </summary>
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan10", 1);
			if (null == this.task)
			{
				return false;
			}
			
			this.skipTask = Common.FindTask("TutorialEvan09", 1);
			if (null == this.skipTask)
			{
				return false;
			}
			
			this.skipWorld = Common.FindWorld("Farmstreet_02SmallAttic_0");
			if (null == this.skipWorld)
			{
				return false;
			}
			
			this.place = Common.FindPlace("Farmstreet_02SmallAttic_0_Start1");
			if (this.place == null)
			{
				return false;
			}
			
			this.potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if (null == this.potionHP)
			{
				return false;
			}
			
			this.potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if (null == this.potionMP)
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsActive()
		{
			// The skip task is checked first, so while it is in process this state never
			// activates, whatever the state of the main task.
			if (true == Common.CheckQuestProcess(this.skipTask))
			{
				return false;
			}
			
			if (false == Common.CheckQuestStart(this.task))
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			
			if (true == Common.CheckQuestPass(this.task))
			{
				return true;
			}
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.LockInput();
			Common.StartCoroutine(Warp());
		}
		
		public override void OnExit()
		{
			// These turn back on the gauges that earlier steps hid on every frame.
			Common.ShowHpValue(true);
			Common.ShowMpValue(true);
			Common.ShowExpValue(true);
			Common.ShowCombatObject(true);
			Common.UnlockInput();
			Common.ShowMainUI();
			Common.RefreshAllQuestIcon();
			Common.SetActiveQuestAlarm();
			Common.DeleteAllEffect();
			Common.ShowSystemMessage();
			
			AttendentMonth.NewOpen(false);
			AttendanceNewSemester.Open(false);
			AttendentNew.Open(false);
			NGameProcess.NStatic.NFunction.EventPackage.Update();
			NGameProcess.NStatic.NFunction.FirstPackagePopup.Update(true);
			
			Tutorial.Close();
		}
		
		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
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
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
		
		private IEnumerator Warp()
		{
			yield return new WaitForSeconds(0.5f);
			
			// Quick slots are set only when a channel entity exists; CQ_Self runs in either case.
			if (null != Logic.Static.Entity.Channel)
			{
				// Slot 0 gets the HP potion and slot 1 the MP potion, each only when that key is
				// absent, so an item the player has already placed there is kept.
				if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0))
				{
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.potionHP.Index);
				}
				if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1))
				{
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.potionMP.Index);
				}
				// A skill is placed only when no skill quick slot is filled. The first deck entry,
				// in the tree's order, whose Active is not flagged Null goes to skill slot 1 and
				// ends the loop, and entries flagged Null are passed over.
				if (Logic.Static.Entity.User.QuickSlot.SkillTree.Count == 0)
				{
					foreach (var skillPair in Logic.Static.Entity.User.SkillDeck.SkillTree)
					{
						if (skillPair.Value.Active.Null == true)
						{
						}
						else
						{
							Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send(1, skillPair.Value.Index);
							break;
						}
					}
				}
			}
			
			Common.CQ_Self(this.task);
		}
	}
}
