/*
 * Teaches rope movement while the same task as N08_Self is in process. Entry shows the status,
 * controller and jump UI, hides the ropes and places five arrows. When the NPC agent appears,
 * RopeEffect moves it to the place found in Build and reveals the ropes; after that, updates keep
 * warping it back there. Updates also show a jump prompt on terrain 2 and an up-arrow prompt on
 * terrain 3. On terrain 1 they send QA_Tutorial once.
 */
using System.Collections;
using NBase.NProcess.NPerform;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NObject;
using NGameObject.NObject.NField;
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
using Agent = NGameObject.NObject.NField.Agent;
using Static = NGameObject.NObject.Static;
public class N09_Rope : State
{
    private N.NQuest.Task.BinaryFlyweight task;
    private N.NWorld.World.BinaryFlyweight world;
    private N.NWorld.Place.Flyweight place;
    private N.NDummy.Dummy.BinaryFlyweight dummy;
    private bool triggerFocus;
    private bool triggerVertical;
    private bool triggerRopeEffectBegin;
    private bool triggerRopeEffectEnd;
    private bool triggerTerrain;
    /// <summary>
    /// Holds the arrow made on entering terrain 3, so exactly that arrow can be deleted on leaving
    /// it; it is null otherwise.
    /// </summary>
    private UnityEngine.GameObject verticalArrow;

    public override bool Build()
    {
        task = Common.FindTask("Tutorial03", 1);
        if (null == task) { return false; }
        world = Common.FindWorld("Mapleroad_11Tmapletreehill_0");
        if (null == world) { return false; }
        place = Common.FindPlace("Tmapleroad_11_Mai01");
        if (null == place) { return false; }
        dummy = Common.FindDummy("Mapleroad_Mai");
        if (null == dummy) { return false; }
        return true;
    }
    public override bool IsActive()
    {
        if (!Common.CheckWorld(world)) { return false; }
        if (!Common.CheckQuestProcess(task)) { return false; }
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
        Common.HideAllRope();

        Common.CreateArrow(928, 750, 270);
        Common.CreateArrow(1200, 650, 240);
        Common.CreateArrow(1400, 530, 240);
        Common.CreateArrow(1695, 462, 270);
        Common.CreateArrow(2100, 462, 90);
        Common.NotifySimpleText("UITutorialUI_MoveToRope");
    }
    public override void OnExit()
    {
        Common.DeleteAllEffect();
        Common.DeleteAllArrow();
        Common.ReleaseAllFocus2(false);
        Common.ClearNotify();
    }
    public override void OnUpdate()
    {
        Agent npcAgent = Common.GetAgent(dummy);
        if (null != npcAgent)
        {
            if (false == triggerRopeEffectBegin)
            {
                triggerRopeEffectBegin = true;
                Common.StartCoroutine(RopeEffect());
            }
            // Once RopeEffect has finished, the NPC is warped back whenever CheckPlace reports it
            // away from the place.
            if (true == triggerRopeEffectEnd)
            {
                if (false == Common.CheckPlace(npcAgent, place))
                { Common.WarpAgent(npcAgent.LogicAgent, place); }
            }
        }
        Common.HideAllWarp();
        Common.UpdateArrowVisible(true);
        Common.HideSelfQuestIcon();
        Common.HideQuestDialogCloseButton();

        Field scene = Static.Instance.Field;
        MainInterface mainInterface = scene.MainInterface.Control;
        // After QA_Tutorial has been sent, every later update returns here. The terrain 1 test
        // below also returns, so neither the jump focus nor the vertical arrow changes again.
        if (true == triggerTerrain) { return; }
        if (true == Common.CheckTerrain(1))
        {
            triggerTerrain = true;
            Common.QA_Tutorial(task, 0);
            return;
        }
        else if (true == Common.CheckTerrain(2))
        {
            if (false == triggerFocus)
            {
                // Focus is captured only where CheckPositionX is true for 1816 but false for 1832.
                // Outside that band on terrain 2, nothing changes.
                if (true == Common.CheckPositionX(1816))
                {
                    if (false == Common.CheckPositionX(1832))
                    {
                        triggerFocus = true;
                        Common.CaptureFocus2(mainInterface.ControlContainer.JumpButton, false, false);
                        Common.SetStand();
                        // The only UnlockInput in this state is in the branch below, which runs
                        // when neither terrain 1 nor terrain 2 holds.
                        Common.LockInput();
                        Common.ClearPressed();
                        Common.NotifySimpleText("UITutorialUI_MoveToRopeJump");
                    }
                }
            }
        }
        else
        {
            // Resetting triggerFocus lets the jump focus be captured again on a later return to
            // terrain 2.
            if (true == triggerFocus)
            {
                triggerFocus = false;
                Common.ReleaseAllFocus2(false);
                Common.UnlockInput();
            }
        }
        // This is tested apart from the terrain 1 and 2 branch, so it can run on the same frame as
        // the release above.
        if (true == Common.CheckTerrain(3))
        {
            if (false == triggerVertical)
            {
                triggerVertical = true;
                verticalArrow = Common.CreateArrow(1695, 462, 0);
                Common.NotifySimpleText("UITutorialUI_MoveToRopeUp");
                Common.CaptureFocus2(mainInterface.ControlContainer.UpButton, false, true);
            }
        }
        else
        {
            // Leaving terrain 3 deletes only the vertical arrow and restores the rope hint.
            // Resetting triggerVertical lets re-entry show them again.
            if (true == triggerVertical)
            {
                triggerVertical = false;
                Common.DeleteArrow(verticalArrow);
                verticalArrow = null;
                Common.NotifySimpleText("UITutorialUI_MoveToRope");
            }
        }
    }
    /// <summary>
    /// Takes 2.3 seconds in total: 0.7 of fade-out, 0.1 after the warp, 0.5 after the fade-in, then
    /// two 0.5 steps for the effects. The agent is looked up again after each wait, so a missing
    /// agent skips only that step.
    /// </summary>
    private IEnumerator RopeEffect()
    {
        Agent npcAgent = Common.GetAgent(dummy);
        if (null != npcAgent) { Common.HideAgent(npcAgent.LogicAgent, 0.7f); }
        yield return new WaitForSeconds(0.7f);
        npcAgent = Common.GetAgent(dummy);
        if (null != npcAgent) { Common.WarpAgent(npcAgent.LogicAgent, place); }
        yield return new WaitForSeconds(0.1f);
        npcAgent = Common.GetAgent(dummy);
        if (null != npcAgent) { Common.ShowAgent(npcAgent.LogicAgent, 0.3f); }
        yield return new WaitForSeconds(0.5f);
        Common.ShowAllRope();
        // These effects sit at x 1824, inside the 1816 to 1832 band used for the jump prompt.
        Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", 1824, 470);
        Common.PlaySound("Sound/UI/Eff_T_RopeStart");
        yield return new WaitForSeconds(0.5f);
        Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1824, 477);
        Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 1824, 408);
        Common.PlaySound("Sound/UI/Eff_T_RopeShine");
        yield return new WaitForSeconds(0.5f);
        // Setting this only at the end keeps OnUpdate from warping the NPC while the sequence is
        // still moving it.
        triggerRopeEffectEnd = true;
    }
}
}
}
}
}
}
}
