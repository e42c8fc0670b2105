/*
 * Has the player walk through the arrival world until the x position of a named start place is
 * reached, while task Tutorial06, sub 1, is started. OnEntry shows the movement UI, including the
 * ride button, and places three arrows. OnUpdate keeps quest icons and warps hidden. Once the
 * position check passes or the PC is no longer in the world, it sends CQ_Self for the task one
 * time, then stops the character, clears held input, hides the UI and locks input. The state
 * completes when the task is passed, and OnExit unlocks input, removes the arrows and shows the
 * warps again.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using UIBase.NComponent;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap04
{
    public class N01_Move : State
    {
        /// <summary>
        /// Guards the one-time send; once it is set, OnUpdate only refreshes the hides and arrows.
        /// </summary>
        bool trigger;

        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

        public N01_Move()
        {
        }

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial06", 1);
            if (null == this.task)
            {
                return false;
            }
            this.world = Common.FindWorld("Mapleroad_03snailhill_3");
            if (null == this.world)
            {
                return false;
            }
            this.place = Common.FindPlace("Mapleroad_03snailhill_3_Start1");
            if (null == this.place)
            {
                return false;
            }
            return true;
        }

        public override bool IsActive()
        {
            if (false == Common.CheckWorld(this.world))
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
            if (false == Common.CheckRaceType(Common.Adventurer))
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
            Common.HideMainUI();
            Common.ShowMainUIStatus();
            Common.ShowMainUIController();
            Common.ShowMainUIJump();
            Common.ShowMainUIAttack();
            Common.ShowMainUISkill();
            Common.ShowMainUIMenuBag();
            Common.ShowMainUIMenuSkill();
            Common.ShowMainUIPotion();
            Common.ShowMainUIRide();
            Common.CreateArrow(648, 550, 240);
            Common.CreateArrow(920, 500, 270);
            Common.CreateArrow(1300, 500, 270);
        }

        public override void OnExit()
        {
            // Input locked at the trigger is unlocked here on exit, not when the request is
            // answered.
            Common.UnlockInput();
            Common.DeleteAllArrow();
            Common.ShowAllWarp();
        }

        public override void OnUpdate()
        {
            Common.HideAllQuestIcon();
            Common.HideAllWarp();
            Common.HideSelfQuestIcon();
            Common.UpdateArrowVisible(true);

            if (true == this.trigger)
            {
                return;
            }
            // Leaving the world counts the same as reaching the place's x, so the request is still
            // sent if the PC is no longer in the world.
            if ((true == Common.CheckPositionX(this.place.X.Value)) || (false == Common.CheckWorld(this.world)))
            {
                this.trigger = true;
                Common.CQ_Self(this.task);
                // The character is set to standing and pressed input is cleared before input is
                // locked, so no movement carries over from the last press.
                Common.SetStand();
                Common.ClearPressed();
                Common.HideMainUI();
                Common.LockInput();
            }
        }
    }
}
