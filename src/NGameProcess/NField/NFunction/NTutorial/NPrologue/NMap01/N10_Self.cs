/*
 * Tutorial states for the Mapleroad_11Tmapletreehill_0 world of the prologue, driven by the
 * "Tutorial03" task's steps 2 and 3. Each state's Build looks up the task, world, place and dummy
 * it needs, and the other methods read those fields, so Build must succeed first. IsActive gates
 * each state on the current world plus one quest status, and IsComplete ends it. OnUpdate starts a
 * coroutine once the NPC agent for the dummy exists, and uses bool flags so each scripted step
 * runs only once per state. Every IsComplete returns true at once when the race check against
 * Common.Adventurer fails.
 */
using System.Collections.Generic;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using UIBase;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap01
{
	/// <summary>
	/// First self-talk scene. It moves the NPC to the Mai01 place, waits, then opens the self-talk
	/// dialog. After that it keeps the NPC pinned at that place.
	/// </summary>
	public class N10_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
        /// <summary>
        /// Set on the first update that finds the NPC agent, so SelfTalk is started only once.
        /// </summary>
        private bool triggerSelfTalk = false;
        /// <summary>
        /// Set by SelfTalk after the dialog opens; from then on OnUpdate warps the NPC back
        /// whenever it is away from the place.
        /// </summary>
        private bool triggerWarp = false;

		public N10_Self ()
			: base()
		{
		}

        /// <summary>
        /// Returns false on the first lookup that fails. The fields after that lookup stay null, so
        /// the state must not run when Build fails.
        /// </summary>
        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial03", 2);
            if ( this.task == null )
                return false;

            this.world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
            if (this.world == null)
                return false;

            this.place = Common.FindPlace("Tmapleroad_11_Mai01");
            if ( this.place == null )
                return false;

            this.dummy = Common.FindDummy("Mapleroad_Mai");
            if (this.dummy == null)
                return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
            // Runs only while step 2 is in the quest-complete status, i.e. before the player has
            // confirmed it in the dialog.
            if (!Common.CheckQuestComplete(this.task)) return false;

			return true;
		}

		public override bool IsComplete()
		{
			// Finishes when the task is passed or has moved on to the process status, for example
			// after the player confirms the dialog.
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			if (Common.CheckQuestPass(this.task)) return true;
			if (Common.CheckQuestProcess(this.task)) return true;

			return false;
		}

		public override void OnEntry()
		{
			// Input stays locked for the whole scene and is released only in OnExit.
			Common.HideMainUI();
			Common.LockInput();
			Common.SetStand();
		}

		public override void OnExit()
		{
			Common.UnlockInput();
		}

		// QuestDialog	
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_03_01_COMPLETE);
		}

		public override void OnUpdate()
		{
			// The agent is fetched every frame because it can be absent, for example before the
			// NPC has spawned. Nothing here runs until it is present.
			NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
			if (npcAgent != null)
			{
				if (this.triggerSelfTalk == false)
				{
					this.triggerSelfTalk = true;
                    Common.StartCoroutine(SelfTalk());
				}

				if (this.triggerWarp == true)
				{
					if (Common.CheckPlace(npcAgent, this.place) == false)
					{
						Common.WarpAgent(npcAgent.LogicAgent, this.place);
					}
				}
			}

			// The quest icon, the dialog close button and the warps are hidden on every frame, not
			// just once, so they stay hidden if something else shows them again.
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

            Common.HideAllWarp();
		}

        /// <summary>
        /// Warps the NPC first, so the one-second pause shows it already in place before
        /// Common.TalkSelf opens the dialog.
        /// </summary>
        private System.Collections.IEnumerator SelfTalk()
        {
            NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
            if (npcAgent != null)
            {
                Common.WarpAgent(npcAgent.LogicAgent, this.place);	
            }

            yield return new UnityEngine.WaitForSeconds(1.0f);

            Common.TalkSelf(true);

            this.triggerWarp = true;

            yield break;
        } // End of SelfTalk
	} // End of class N10_Self

	/// <summary>
	/// Down-jump practice while step 2 is in progress. Only the status, controller and jump parts
	/// of the main UI are shown, the down and jump buttons get focus, and the NPC is faded out and
	/// back in at the Mai02 place.
	/// </summary>
	public class N11_Down : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
        /// <summary>
        /// Set on the first frame that finds the NPC agent, so the WarpNpc coroutine starts only
        /// once.
        /// </summary>
        private bool triggerWarpBegin = false;
        private bool triggerWarpEnd = false;
        /// <summary>
        /// Set the first time CheckTerrain(2) holds, so QA_Tutorial is sent only once.
        /// </summary>
        private bool triggerTerrain = false;

		public N11_Down ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial03", 2);
            if ( this.task == null )
                return false;

            this.world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
            if ( this.world == null )
                return false;

            this.place = Common.FindPlace("Tmapleroad_11_Mai02");
			if ( this.place == null )
				return false;			

            this.dummy = Common.FindDummy("Mapleroad_Mai");
            if (this.dummy == null)
                return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
            if (!Common.CheckQuestProcess(this.task)) return false; 
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			if (Common.CheckQuestPass(this.task)) return true;
            // Besides a pass, the state also ends once the next task reaches the complete status,
            // so a player who is already further along does not get stuck here.
            if ( Common.CheckQuestComplete(this.task.NextTask) ) return true; 
            return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.MainInterface main = field.MainInterface.Control;

			// The down button gets focus first and the jump button second, because the lesson
			// needs both buttons pressed together. OnExit releases both of them.
			Common.CaptureFocus2(main.ControlContainer.DownButton, false, true);
            Common.CaptureFocus2(main.ControlContainer.JumpButton, false, false);
            Common.NotifyDownJump("UITutorialUI_DownJump");
        }

		public override void OnExit()
		{
            Common.ReleaseAllFocus2(false);
            Common.ClearNotify();    
        }

		public override void OnUpdate()
		{
			NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
			if (npcAgent != null)
			{
				if (this.triggerWarpBegin == false)
				{
                    this.triggerWarpBegin = true;
                    Common.StartCoroutine(WarpNpc());
                }

				if (this.triggerWarpEnd == true)
				{
					if (Common.CheckPlace(npcAgent, this.place) == false)
					{
						Common.WarpAgent(npcAgent.LogicAgent, this.place);
					}
				}
			}

            Common.HideAllWarp();
            Common.HideAllRope();
            Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

            // After the terrain step has fired, the rest of the update is skipped.
            if (this.triggerTerrain == true) return;
            if (Common.CheckTerrain(2) == true)
            {
                this.triggerTerrain = true;
                Common.QA_Tutorial(this.task, 0);
            }
        }

        /// <summary>
        /// Hides the NPC over 0.7 s and waits the same 0.7 s, so the warp happens while it is
        /// invisible. Then, 0.1 s later, it shows the NPC again over 0.3 s.
        /// </summary>
        private System.Collections.IEnumerator WarpNpc()
        {
            NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
            if (npcAgent != null)
            {
                Common.HideAgent(npcAgent.LogicAgent, 0.7f);
            }

            yield return new UnityEngine.WaitForSeconds(0.7f);

            // The agent is looked up again after each wait, because it may have been removed while
            // the coroutine was suspended.
            npcAgent = Common.GetAgent(this.dummy);
            if (npcAgent != null)
            {
                Common.WarpAgent(npcAgent.LogicAgent, this.place);
            }


            yield return new UnityEngine.WaitForSeconds(0.1f);

            npcAgent = Common.GetAgent(this.dummy);
            if (npcAgent != null)
            {
                Common.ShowAgent(npcAgent.LogicAgent, 0.3f);
            }

            yield break;
        } // End of WarpNpc
    } // End of class N11_Down

	/// <summary>
	/// Closing self-talk for step 3, at the Mai02 place. When it exits it unlocks input and shows
	/// the success display.
	/// </summary>
	public class N12_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
        private bool triggerSelfTalk = false;

		public N12_Self ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial03", 3);
            if ( this.task == null )
                return false;

            this.world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
            if ( this.world == null )
                return false;

            this.place = Common.FindPlace("Tmapleroad_11_Mai02");
            if ( this.place == null )
                return false;

            this.dummy = Common.FindDummy("Mapleroad_Mai");
            if (this.dummy == null)
                return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
            if (!Common.CheckQuestComplete(this.task)) return false;

			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			// This check comes before the pass check, so the state stays alive while the reward
			// popup is open even if the task is already passed.
			if (Common.CheckActiveQuestRewardPopup()) return false;
            if (Common.CheckQuestPass(this.task)) return true;
			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.LockInput();
			Common.SetStand();
		}

		public override void OnExit()
		{
			Common.UnlockInput();
            Common.ShowSuccess();
        }

		// QuestDialog
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_03_02_COMPLETE);
		}

		public override void OnUpdate()
		{
			// Unlike N10_Self, nothing re-warps the NPC here. Once the coroutine has started, the
			// flag stops any further work.
			if (this.triggerSelfTalk == false)
			{
				NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
				if (npcAgent != null)
				{
					this.triggerSelfTalk = true;
                    Common.StartCoroutine(SelfTalk());
                }
			}

			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

            Common.HideAllWarp();
		}

        private System.Collections.IEnumerator SelfTalk()
        {
			NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
			if (npcAgent != null)
			{
                Common.WarpAgent(npcAgent.LogicAgent, this.place);
			}

            yield return new UnityEngine.WaitForSeconds(1.0f);

            Common.TalkSelf(true);

            yield break;
        } // End of SelfTalk
	} // End of class N12_Self

	/// <summary>
	/// Leads the player to the warp gate after step 3 passes. It draws guide arrows, shows the
	/// warps and ropes, and swaps the hint text depending on whether the player is standing at a
	/// gate. The state ends once the player has left fromWorld.
	/// </summary>
	public class N13_Warp : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
        private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
        private bool triggerHide = false;
        private bool triggerWarpNotify = false;

		public N13_Warp ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial03", 3);
            if ( this.task == null )
                return false;

            this.fromWorld = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
            if ( this.fromWorld == null )
                return false;

            this.toWorld = Common.FindWorld("Mapleroad_12Tsnailpark_0");
            if (this.toWorld == null)
                return false;

            this.place = Common.FindPlace("Tmapleroad_11_Mai02");
			if ( this.place == null )
				return false;			

            this.dummy = Common.FindDummy("Mapleroad_Mai");
            if (this.dummy == null)
                return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.fromWorld) ) return false;
            if (!Common.CheckQuestPass(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			// Both conditions must hold: the task is passed and the current world is no longer
			// fromWorld, which means the warp was taken.
			if (Common.CheckQuestPass(this.task) && Common.CheckWorld(this.fromWorld) == false ) return true;
            return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();

			// The arrows created here are removed together by DeleteAllArrow in OnExit.
			Common.CreateArrow(928, 750, 270);
			Common.CreateArrow(1200, 650, 240);
			Common.CreateArrow(1400, 530, 240);
			Common.CreateArrow(1570, 450, 270);
			Common.CreateArrow(1932, 450, 270);
			Common.CreateArrow(2232, 450, 90);

			Common.ShowAllWarp();
			Common.ShowAllRope();

			Common.NotifySimpleText("UITutorialUI_MoveToWarp");
		}

		public override void OnExit()
		{
			Common.DeleteAllArrow();
            Common.ClearNotify();
			// Lifts the input lock that OnUpdate applies once the player reaches the gate
			// position.
			Common.UnlockInput();
            Common.ReleaseAllFocus2(false);
        }

        public override void OnUpdate()
        {
            if (this.triggerHide == false)
            {
                NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
                if ( npcAgent != null )
                {
                    this.triggerHide = true;
                    Common.StartCoroutine(HideNpc());
                }
            }

			Common.UpdateArrowVisible(true);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A non-null warpgate on the player character means the player is at a gate. Hint text
			// is sent only on a change, through triggerWarpNotify.
			if (null != field.PC.warpgate)
			{
				if (this.triggerWarpNotify == false)
				{
					this.triggerWarpNotify = true;
					Common.NotifySimpleText("UITutorialUI_UseWarp");
				}

				// Once the player is past x = 2120 at a gate, the up button gets focus and
				// movement is frozen, so only the warp action is left.
				if (Common.CheckPositionX(2120f))
				{
					NGameObject.NControl.MainInterface control = field.MainInterface.Control;
					
					Common.CaptureFocus2(control.ControlContainer.UpButton, false, false);
					Common.SetStand();
					Common.LockInput();
				}
			} 
			else
			{
				// Leaving the gate resets the flag and brings back the move-to-warp hint.
				// Returning to a gate later shows the use-warp hint again.
				if (this.triggerWarpNotify == true)
				{
					this.triggerWarpNotify = false;
					Common.NotifySimpleText("UITutorialUI_MoveToWarp");
				}
			}
           
        }

		/// <summary>
		/// Moves the NPC to the place and starts a 0.7 s hide right away, so it fades out without
		/// visibly walking away. Nothing here waits.
		/// </summary>
		private System.Collections.IEnumerator HideNpc()
		{
			NGameObject.NObject.NField.Agent npcAgent = Common.GetAgent(this.dummy);
			if ( npcAgent!=null )
			{
                Common.WarpAgent(npcAgent.LogicAgent, this.place);
				Common.HideAgent(npcAgent.LogicAgent, 0.7f);
			}			
			yield break;
		}
	} // End of class N13_Warp
}
