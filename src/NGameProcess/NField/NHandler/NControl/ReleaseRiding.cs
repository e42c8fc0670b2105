/*
 * On press, asks the server to dismount the player's character when it is riding. Nothing is sent
 * while attack control is locked or quest navigation is playing.
 */
using NGameObject.NControl;
using NGameObject.NObject.NField.NControl;
using Logic.NPerform.NGame.NUser;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl
{
    class ReleaseRiding : NBase.NObject.IHandler
    {
        public ReleaseRiding()
        {
        }

        public void OnDown() 
        {
            if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Attack))
            {
                return;
            }
            if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
            {
                return;
            }            
            // CN_EnableControl is sent before the horizontal and ride checks, so it goes out even
            // when no dismount request follows.
            CN_EnableControl.Send(false, false);
            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            // QA_RideLeave is sent only when the current base action is horizontal and IsRide
            // holds.
            if (false == agent.ActionNew.Stock.Base.IsHorizontal)
            {
                return;
            }
            if (agent.ActionNew.IsRide)
            {
                Logic.NPerform.NGame.NSkill.QA_RideLeave.Send();
            }
        }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { }
    }
}
