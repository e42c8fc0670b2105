/*
 * Prompts the player to talk to the NPC for its task. It is active in its world while that task is
 * started, and it finishes when the task is passed or its next task is complete. Entry shows the
 * status, controller and jump UI with a hint. Each update places a quest effect on the NPC the
 * first time its agent exists and keeps warps, ropes and quest elements hidden. It also removes
 * all effects while the quest dialog is present.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField;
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
using Agent = NGameObject.NObject.NField.Agent;
using Static = NGameObject.NObject.Static;
public class N06_Quest : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private N.NDummy.Dummy.BinaryFlyweight dummy;
    private bool triggerEffect;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial02", 1);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
        dummy = Common.FindDummy("Mapleroad_Mai");
        if (null == dummy) { return false; }
        return true;
    }
    public override bool IsActive()
    {
        if (!Common.CheckWorld(world)) { return false; }
        if (!Common.CheckQuestStart(task)) { return false; }
        return true;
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
        Common.NotifySimpleText("UITutorialUI_TalkToMai");
    }
    public override void OnExit()
    {
        Common.DeleteAllArrow();
        Common.ClearNotify();
    }
    public override void OnSelectAccept(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_02_ACCEPT);
    }
    public override void OnUpdate()
    {
        // triggerEffect is never reset, so the effect is created only once. Once DeleteAllEffect
        // removes it, it is not recreated while this instance runs.
        if (false == triggerEffect)
        {
            Agent npc = Common.GetAgent(dummy);
            if (null != npc)
            {
                triggerEffect = true;
                Common.CreateQuestEffect2(npc.LogicAgent, false);
            }
        }
        Common.UpdateArrowVisible(true);
        Common.HideAllWarp();
        Common.HideAllRope();
        Common.HideSelfQuestIcon();
        Common.HideQuestDialogCloseButton();
        // Both the dialog and its Control must be non-null. While they are, DeleteAllEffect runs
        // on every frame.
        if (null != Static.Instance.Field.QuestDialog && null != Static.Instance.Field.QuestDialog.Control)
        { Common.DeleteAllEffect(); }
    }
}
}
}
}
}
}
}
