/*
 * Teaches the right button. It is active in its world while the task is in process, which is the
 * same test that ends N01_Self. It finishes when the task is passed or its next task is complete.
 * Entry shows the status, controller and jump UI, puts focus on the right button and shows a
 * movement hint. Exit releases all focus and clears the hint.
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
using Static = NGameObject.NObject.Static;
public class N02_Right : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight fromWorld;
    private bool trigger;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial01", 1);
        if (null == task) { return false; }
        fromWorld = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == fromWorld) { return false; }
        return true;
    }
    public override bool IsActive()
    {
        if (!Common.CheckWorld(fromWorld)) { return false; }
        if (Common.CheckQuestProcess(task)) { return true; }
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

        Field scene = Static.Instance.Field;
        Common.CaptureFocus2(scene.MainInterface.Control.ControlContainer.RightButton, false, false);
        Common.NotifySimpleText("UITutorialUI_MoveToMai");
    }
    public override void OnExit()
    {
        Common.ReleaseAllFocus2(false);
        Common.ClearNotify();
    }
    public override void OnUpdate()
    {
        Common.HideAllWarp();
        Common.HideSelfQuestIcon();

        // trigger keeps QA_Tutorial from being sent more than once. After the first frame with
        // scene.Toggle.Right set, each update only hides the warps and the quest icon.
        if (trigger) { return; }
        Field scene = Static.Instance.Field;
        if (scene.Toggle.Right)
        {
            trigger = true;
            Common.QA_Tutorial(task, 0);
        }
    }
}
}
}
}
}
}
}
