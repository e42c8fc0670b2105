/*
 * Plays the fourth task's monologue. It is active in its world once the task is complete. The main
 * UI is hidden and input locked from entry to exit, and SelfTalk calls TalkSelf(true) one second
 * after entry. Each update keeps warps, ropes, the quest icon and the dialog close button hidden.
 */
using System.Collections;
using ClientLogic;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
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
using Static = NGameObject.NObject.Static;
public class N05_Self : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial01", 4);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
        return true;
    }
    public override bool IsActive()
    {
        if (!Common.CheckWorld(world)) { return false; }
        if (!Common.CheckQuestComplete(task)) { return false; }
        return true;
    }
    public override bool IsComplete()
    {
        // Unlike the neighbouring states, task.NextTask is not checked, so only CheckQuestPass or
        // a failed race check ends this state.
        if (!Common.CheckRaceType(Common.Adventurer)) { return true; }
        if (Common.CheckQuestPass(task)) { return true; }
        return false;
    }
    public override void OnEntry()
    {
        Common.HideMainUI();
        // Input stays locked until OnExit, since nothing else in this state unlocks it.
        Common.LockInput();
        Common.StartCoroutine(SelfTalk());
    }
    public override void OnExit()
    {
        Common.UnlockInput();
    }
    public override void OnSelectComplete(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_01_COMPLETE);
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
        Field scene = Static.Instance.Field;
        yield return new WaitForSeconds(1.0f);
        Common.TalkSelf(true);
    }
}
}
}
}
}
}
}
