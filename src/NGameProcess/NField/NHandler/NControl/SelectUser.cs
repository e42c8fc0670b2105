/*
 * Sends QA_UserMiniView with the character number of the field agent held in the UI's Temp.Key
 * when released.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl
{
    public class SelectUser : NBase.NObject.IHandler
    {

        public SelectUser()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // Temp.Key must hold a field Agent whose LogicAgent has a Player property.
            NGameObject.NObject.NField.Agent agent = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NObject.NField.Agent;

            QA_UserMiniView.Send(agent.LogicAgent.Property.Player.CharNo);
        }

    }
}
