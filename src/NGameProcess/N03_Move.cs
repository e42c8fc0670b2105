/*
 * Guides the walk toward the NPC. It is active in its world once the second task is complete, and
 * it finishes when that task is passed or its next task is complete. Entry places four arrows
 * along the path and shows a hint. Each update keeps warps, ropes and the quest icon hidden and
 * watches the player's x position.
 */
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NObject;
using UnityEngine;
using N = Logic.NTable.NFlyweight;

namespace NGameProcess
{
namespace NField
{
namespace NFunction
{
namespace NTutorial
{
namespace NPrologue
{
namespace NMap01
{
public class N03_Move : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private bool triggerFocus;
    private bool triggerQuest;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial01", 2);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
        return true;
    }
    public override bool IsActive()
    {
        if (!Common.CheckWorld(world)) { return false; }
        if (Common.CheckQuestComplete(task)) { return true; }
        return false;
    }
    public override bool IsComplete()
    {
        if (!Common.CheckRaceType(Common.Adventurer)) { return true; }
        if (Common.CheckQuestPass(task)) { return true; }
        if (Common.CheckQuestComplete(task.NextTask)) { return true; }
        return false;
    }
    public override void OnEntry()
    {
        Common.HideMainUI();
        Common.ShowMainUIStatus();
        Common.ShowMainUIController();
        Common.ShowMainUIJump();

        // The last arrow is at x 1570, the same value OnUpdate passes to CheckPositionX.
        Common.CreateArrow(928, 750, 270);
        Common.CreateArrow(1200, 650, 240);
        Common.CreateArrow(1400, 530, 240);
        Common.CreateArrow(1570, 450, 270);
        Common.NotifySimpleText("UITutorialUI_MoveToMai");
    }
    public override void OnExit()
    {
        Common.DeleteAllArrow();
        Common.UnlockInput();
        Common.ClearNotify();
    }
    public override void OnUpdate()
    {
        Common.HideAllWarp();
        Common.HideAllRope();
        Common.HideSelfQuestIcon();
        Common.UpdateArrowVisible(true);

        if (triggerQuest) { return; }
        // On the first frame CheckPositionX(1570) holds, input is locked and the main UI hidden,
        // then SetStand and ClearPressed run before CQ_Self. triggerQuest stops this from
        // repeating.
        if (Common.CheckPositionX(1570.0f))
        {
            triggerQuest = true;
            // This lock is undone only by OnExit, so input stays locked until the state ends.
            Common.LockInput();
            Common.HideMainUI();
            Common.SetStand();
            Common.ClearPressed();
            Common.CQ_Self(task);
        }
    }
}
}
}
}
}
}
}
