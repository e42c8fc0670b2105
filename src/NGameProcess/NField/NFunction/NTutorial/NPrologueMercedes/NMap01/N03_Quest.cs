/*
 * Guides a Mercedes character from the black road toward the frozen flowery forest while task 1 of
 * TutorialMercedes02 has started. OnEntry shows only the status and controller UI and places seven
 * arrows. OnUpdate keeps the arrows visible, puts a quest effect on the Afrien_01 agent once that
 * agent exists, and clears effects while a quest dialog is open. OnExit removes the arrows and
 * clears notices.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap01
{
	internal class N03_Quest : State
	{
		private Task.BinaryFlyweight task;
		
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
		
		private Dummy.BinaryFlyweight dummy = null;
		private bool triggerEffect;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialMercedes02", 1);
			if (null == this.task)
			{
				return false;
			}
			
			this.fromWorld = Common.FindWorld("Fairyforest_00blackroad_0");
			if (null == this.fromWorld)
			{
				return false;
			}
			
			this.toWorld = Common.FindWorld("Fairyforest_01FrozenFloweryForest_0");
			if (null == this.toWorld)
			{
				return false;
			}

			this.dummy = Common.FindDummy("Afrien_01");
			if (this.dummy == null)
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsActive()
		{
			if (false == Common.CheckWorld(this.fromWorld))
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
			if (false == Common.CheckRaceType(Common.Mercedes))
			{
				return true;
			}
			
			if (true == Common.CheckQuestPass(this.task))
			{
				return true;
			}	
			
			// Completing the next task is not enough on its own: the player must also have left
			// fromWorld, so the state lasts as long as they stay on the start map.
			if (true == Common.CheckQuestComplete(this.task.NextTask) && false == Common.CheckWorld(this.fromWorld))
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
			// Seven arrows sit at x = 1300 down to 100 in steps of 200. All are at 400 and all
			// take 270 as the last argument.
			Common.CreateArrow( 1300, 400, 270); 
			Common.CreateArrow( 1100, 400, 270); 
			Common.CreateArrow( 900, 400, 270); 
			Common.CreateArrow( 700, 400, 270); 
			Common.CreateArrow( 500, 400, 270); 
			Common.CreateArrow( 300, 400, 270); 
			Common.CreateArrow( 100, 400, 270); 
		}
		
		public override void OnExit()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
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
			
			Common.UpdateArrowVisible(true);
			
			// Tries GetAgent on every frame until the agent exists, then creates the effect once
			// and sets the flag.
			if( false == this.triggerEffect )
			{
				var Agent = Common.GetAgent(this.dummy);
				if (Agent != null)
				{
					this.triggerEffect = true;
					Common.CreateQuestEffect2( Agent.LogicAgent );
				}				
			}
			
			{
				var field = NGameObject.NObject.Static.Instance.Field;
				// While a quest dialog control exists, all effects are deleted on every frame,
				// including the one made above. Because triggerEffect stays true, that effect is
				// not created again after the dialog closes.
				if (field.QuestDialog != null && null != field.QuestDialog.Control)
				{
					Common.DeleteAllEffect();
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
	}
}
