/*
 * Opens its task with a monologue. It is active in its world while the task is started, and it
 * finishes once the task is passed or in process. Entry hides the main UI, locks input and starts
 * SelfTalk, and exit unlocks input. Each update hides warps, ropes and quest elements.
 */
using System.Collections;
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
public class N08_Self : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial03", 1);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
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
        // CheckQuestProcess on this same task is the test N09_Rope.IsActive uses, so ending here
        // and starting there share one condition.
        if (Common.CheckQuestProcess(task)) { return true; }
        return false;
    }
    public override void OnEntry()
    {
        Common.HideMainUI();
        Common.LockInput();
        Common.StartCoroutine(SelfTalk());
    }
    public override void OnExit()
    {
        Common.UnlockInput();
    }
    public override void OnSelectAccept(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_03_ACCEPT);
    }
    public override void OnUpdate()
    {
        Common.HideAllWarp();
        Common.HideAllRope();
        Common.HideSelfQuestIcon();
        Common.HideQuestDialogCloseButton();
    }
    private IEnumerator SelfTalk()
    {
        // Waits two seconds, twice the delay of the other SelfTalk coroutines, before
        // TalkSelf(true).
        yield return new WaitForSeconds(2.0f);
        Common.TalkSelf(true);
    }
}
}
}
}
}
}
}
