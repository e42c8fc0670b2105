/*
 * Handles the third task's monologue, where refusing the dialog can request a tutorial skip. It is
 * active in its world once the task is complete. Entry hides the main UI, locks input and starts
 * SelfTalk, and exit unlocks input. A refusal either replays SelfTalk or sends QA_TutorialSkip.
 * skipPending then holds IsComplete at false until OnSkipTutorial reports the reply.
 */
using System.Collections;
using ClientLogic;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Swift.Infra;
using UnityEngine;
using N = Logic.NTable.NFlyweight;
using S = Logic.Static;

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
public class N04_Self : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private N.NStatic.TutorialSkip.Flyweight skip;
    /// <summary>
    /// Set when a skip request is sent and cleared by OnSkipTutorial. While it is set, IsComplete
    /// returns false even if the quest checks would pass.
    /// </summary>
    private bool skipPending;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial01", 3);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
        skip = Common.FindSkip("Skip_Prologue");
        if (null == skip) { return false; }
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
        if (!Common.CheckRaceType(Common.Adventurer)) { return true; }
        // The race check comes first, so a character failing it finishes even while a skip is
        // outstanding.
        if (skipPending) { return false; }
        if (Common.CheckQuestPass(task)) { return true; }
        if (Common.CheckQuestComplete(task.NextTask)) { return true; }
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
    public override void OnSelectRefuse(Page page)
    {
        if (task.Quest.QuestIndex != page.Task.QuestIndex) { return; }
        if (task.SubIndex != page.Task.SubIndex) { return; }

        // When S.Entity.Channel is null, no request is sent and the monologue restarts after one
        // second instead.
        if (null == S.Entity.Channel) { Common.StartCoroutine(SelfTalk()); return; }

        skipPending = true;
        Common.QA_TutorialSkip(skip.Index.Value);
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_03_01_SKIP);
    }
    public override void OnSelectAccept(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_01_ACCEPT);
    }
    public override void OnSkipTutorial(N.NStatic.TutorialSkip.Flyweight flyweight)
    {
        // Trace.Assert checks that the reply refers to the skip entry found in Build.
        Trace.Assert(skip == flyweight);
        skipPending = false;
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
