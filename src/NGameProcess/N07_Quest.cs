/*
 * Works on the second task of the quest that N06_Quest uses. It is active in its world once that
 * task is complete, and it shows the same UI, hint and NPC effect, with the effect created with
 * true rather than false. It finishes only once the task is passed and no quest reward popup is
 * active. Exit shows the success display, deletes the arrows and clears the hint.
 */
using ClientLogic;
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
public class N07_Quest : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private N.NDummy.Dummy.BinaryFlyweight dummy;
    private bool triggerEffect;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial02", 2);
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
        if (!Common.CheckQuestComplete(task)) { return false; }
        return true;
    }
    public override bool IsComplete()
    {
        if (!Common.CheckRaceType(Common.Adventurer)) { return true; }
        // The popup check comes after the race check and before CheckQuestPass. A passed task
        // therefore still waits until CheckActiveQuestRewardPopup turns false.
        if (Common.CheckActiveQuestRewardPopup()) { return false; }
        if (Common.CheckQuestPass(task)) { return true; }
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
        Common.ShowSuccess();
        Common.DeleteAllArrow();
        Common.ClearNotify();
    }
    public override void OnSelectComplete(Page page)
    {
        // Tapjoy
        NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_02_COMPLETE);
    }
    public override void OnUpdate()
    {
        // As in N06_Quest, the effect is created once per instance. It is removed on any frame
        // where the quest dialog and its Control exist.
        if (false == triggerEffect)
        {
            Agent npc = Common.GetAgent(dummy);
            if (null != npc)
            {
                triggerEffect = true;
                Common.CreateQuestEffect2(npc.LogicAgent, true);
            }
        }
        Common.UpdateArrowVisible(true);
        Common.HideAllWarp();
        Common.HideAllRope();
        Common.HideSelfQuestIcon();
        Common.HideQuestDialogCloseButton();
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
