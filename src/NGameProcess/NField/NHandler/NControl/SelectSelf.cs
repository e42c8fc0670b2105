/*
 * Toggles the player's buff HUD on release. It calls ShowBuffHud when the PC's BuffDeck is
 * inactive and HideBuffHud when it is active, and does nothing when the PC has no BuffDeck.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl
{
    public class SelectSelf : NBase.NObject.IHandler
    {

        public SelectSelf()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            UIBase.NHud.BuffDeck buffDeck = agent.BuffDeck;
            if (null == buffDeck)
            {
                return;
            }

            // The branch follows IsActive at the moment of the tap, so repeated taps alternate
            // between show and hide.
            if (false == buffDeck.IsActive)
            {
                NGameProcess.NField.NFunction.Skill.ShowBuffHud();
            }
            else
            {
                NGameProcess.NField.NFunction.Skill.HideBuffHud();
            }
        }

    }
}
