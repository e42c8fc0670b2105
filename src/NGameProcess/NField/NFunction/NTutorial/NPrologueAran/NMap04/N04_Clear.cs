/*
 * Last step of the Aran prologue, for sub-task 1 of "TutorialAran10". It has no world check: it is
 * active once that task has started, unless sub-task 1 of "TutorialAran09" is in process. OnEntry
 * locks input and starts Warp. Warp equips wearable items, waits half a second, fills empty quick
 * slots with two tutorial potions and one skill when a channel exists, and then calls
 * Common.CQ_Self on the task. When the task passes, or the race check fails, OnExit undoes the
 * tutorial presentation: it clears the fake outfit, sets the fake level to 3, shows the values,
 * main UI, quest icons and alarms again, unlocks input, opens the attendance popups, updates the
 * package popups and closes the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using static Logic.Static;
using NGameProcess.NStatic.NFunction;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NPerform.NGame.NSkill;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap04
{
	class N04_Clear : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight skipTask;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld;
		Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		/// <summary>
		/// Found by code in the item table's binary container. Warp sends their Index values to
		/// quick slots 0 and 1.
		/// </summary>
		Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionHP;
		Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potionMP;

		bool triggerEffect;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialAran10", 1 );
			if( task==null ) return false;
			skipTask = Common.FindTask( "TutorialAran09", 1 );
			if( skipTask==null ) return false;
			skipWorld = Common.FindWorld( "Rien_01IceCave_0" );
			if( skipWorld==null ) return false;
			place = Common.FindPlace( "Rien_01IceCave_0_Start1" );
			if( place==null ) return false;
			potionHP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode( "Tutorial_Potion" );
			if( potionHP==null ) return false;
			potionMP = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode( "Tutorial_ManaPotion" );
			if( potionMP==null ) return false;
			return true;
		}
		
		public override bool IsActive ()
		{
			// Checked first, so while skipTask is in process the state stays inactive whatever the
			// state of task.
			if( Common.CheckQuestProcess( skipTask ) ) return false;
			if( !Common.CheckQuestStart( task ) ) return false;
			return true;
		}

		public override bool IsComplete ()
		{
			if( !Common.CheckRaceType( Common.Aran ) ) return true;
			if( Common.CheckQuestPass( task ) ) return true;
			return false;
		}

		//Entry
		//------------------------------------------------------------------

		public override void OnEntry ()
		{			
			Common.FakeSuitItemAranCapeChange();
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.LockInput();
	
			Common.StartCoroutine( this.Warp() );
		}

		public override void OnExit ()
		{
			Common.FakeSuitItemClear();
			// Replaces the FakeLevel(250) that the earlier Aran steps apply every frame. This
			// class's OnUpdate sets no fake level.
			Common.FakeLevel( 3 );
			Common.ShowHpValue( true );
			Common.ShowMpValue( true );
			Common.ShowExpValue( true );
			Common.ShowCombatObject( true );
			
			Common.UnlockInput();
			
			Common.ShowMainUI();
			
			Common.RefreshAllQuestIcon();
			Common.SetActiveQuestAlarm();
			Common.DeleteAllEffect();
			
			Common.ShowSystemMessage();
			AttendentMonth.NewOpen(false);
			AttendanceNewSemester.Open(false);
			AttendentNew.Open(false);

			EventPackage.Update();
			FirstPackagePopup.Update( true );

			Tutorial.Close();
		}

		public override void OnUpdate ()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectRefuse( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectComplete( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSkipTutorial( Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight )
		{
		}

		public override void OnContactNPC ()
		{
		}
		
		private IEnumerator Warp()
		{
			Common.EquipWearableItems();
			
			// The wait comes after equipping and before the quick slot checks, so CQ_Self is sent
			// at least 0.5 s after entry.
			yield return new WaitForSeconds(0.5f);

			// 스킬/물약 퀵슬롯에 아무것도 등록되어 있지 않으면 등록 시켜준다.
			if (null != Entity.Channel)
			{
				// Runs only when Entity.Channel is non-null; without a channel no quick slot
				// request is sent, but CQ_Self below still runs. Slot keys 0 and 1 are checked
				// separately. For example, a user with only slot 0 filled receives just the MP
				// potion, in slot 1.
				if (false == Entity.User.QuickSlot.ItemTree.ContainsKey(0))
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, potionHP.Index);

				if (false == Entity.User.QuickSlot.ItemTree.ContainsKey(1))
					Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, potionMP.Index);

				// The loop takes the first skill, in SkillDeck enumeration order, whose Active is
				// not Null, sends it and breaks, so at most one skill is sent. If no skill
				// qualifies, nothing is sent.
				if (0 == Entity.User.QuickSlot.SkillTree.Count)
				{
					// 등록할 수 있는 스킬을 하나 찾아 등록 시켜준다.
					foreach( var skillPair in Entity.User.SkillDeck.SkillTree )
					{
						if ( skillPair.Value.Active.Null)
							continue;
						Logic.NPerform.NGame.NSkill.CQ_SetQuickSlot.Send(1, skillPair.Value.Index);
						break;
					}
				}
			}

			// Runs in the same step as the quick slot requests, after them.
			Common.CQ_Self( task );
			yield break;
		}
	}
}
