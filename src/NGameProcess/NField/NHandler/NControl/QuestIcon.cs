/*
 * Opens the quest dialog for the agent whose quest icon was released, after telling the tutorial
 * that an NPC was contacted. It does nothing while the player's Battler is not enabled.
 */
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NItem;
using Logic.NPerform.NGame.NUser;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl
{
    class QuestIcon : NBase.NObject.IHandler
    {
        public QuestIcon()
        {
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                return;
            }
            NGameProcess.NField.NFunction.Tutorial.OnContactNPC();

            // Temp.Key must hold the field Agent, because the as-cast yields null for anything
            // else.
            NGameObject.NObject.NField.Agent agent = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NObject.NField.Agent;
            NGameProcess.NField.NFunction.QuestDialog.Open(agent.LogicAgent, true);
        }
    }
}
