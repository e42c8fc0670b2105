/*
 * Runs the opening tutorial step. It is active in its world while its task is started, and it
 * finishes once the task is passed or in process, or at once when CheckRaceType(Common.Adventurer)
 * fails. Entry hides the main UI and locks input. Each update keeps quest, system and warp
 * elements hidden, and starts SelfTalk once the NPC agent exists. Choosing Next on the task's
 * first page runs CameraFocus, which pans to the NPC and back.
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
using Agent = NGameObject.NObject.NField.Agent;
using Static = NGameObject.NObject.Static;
public class N01_Self : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private N.NDummy.Dummy.BinaryFlyweight dummy;
    private bool triggerSelfTalk;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial01", 1);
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
        if (Common.CheckQuestProcess(task)) { return true; }
        return false;
    }
    public override void OnEntry()
    {
        Common.HideMainUI();
        Common.LockInput();
    }
    public override void OnExit()
    {
        Common.UnlockInput();
        Common.SetBackground(false);
        Common.ShowSystemMessage();
    }
    public override void OnSelectNext(Page page)
    {
        if (page.Task.QuestIndex != task.Quest.QuestIndex) { return; }
        if (page.Task.SubIndex != task.SubIndex) { return; }
        if (0 != page.Offset) { return; }
        Common.StartCoroutine(CameraFocus());
    }
    public override void OnSelectAccept(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_01_ACCEPT);
    }
    public override void OnUpdate()
    {
        // The flag is never cleared, so the monologue starts only once per instance, on the first
        // update after the NPC agent becomes available.
        if (false == triggerSelfTalk)
        {
            Agent npcAgent = Common.GetAgent(dummy);
            if (null != npcAgent)
            {
                triggerSelfTalk = true;
                Common.StartCoroutine(SelfTalk());
            }
        }
        // These calls run on every update, so the elements stay hidden for the whole state even if
        // something shows them again.
        Common.HideSelfQuestIcon();
        Common.HideQuestDialogCloseButton();
        Common.HideSystemMessage();
        Common.HideAllWarp();
    }
    private IEnumerator SelfTalk()
    {
        Field scene = Static.Instance.Field;
        // The monologue begins two seconds after the agent appears: one second before the letter
        // box, and one more before TalkSelf.
        yield return new WaitForSeconds(1.0f);
        Common.ShowLetterBox();
        yield return new WaitForSeconds(1.0f);
        Common.TalkSelf(false);
    }
    private IEnumerator CameraFocus()
    {
        Field scene = Static.Instance.Field;
        scene.QuestDialog.Control.gameObject.SetActive(false);
        Common.HideLetterBox();
        // The dialog stays hidden for 1.0 + 2.0 + 0.8 = 3.8 seconds of camera movement and is
        // reactivated only at the end.
        yield return new WaitForSeconds(1.0f);
        Common.DisableLetterBox();

        Agent npcAgent = Common.GetAgent(dummy);
        // If the agent is gone, the pan is skipped but the waits still run.
        if (null != npcAgent) { Common.SetCameraFocus(npcAgent.LogicAgent); }
        yield return new WaitForSeconds(2.0f);
        Common.SetCameraFocusSelf();
        yield return new WaitForSeconds(0.8f);
        Common.SetBackground(true);
        scene.QuestDialog.Control.gameObject.SetActive(true);
    }
}
}
}
}
}
}
}
