/*
 * Pet command bar "talk" action. It follows the same steps as Love and Punch with EType.Talk: pet
 * check, command bar timer reset, PetTalk lookup by dummy flyweight, then a localized bubble over
 * the agent and CN_PetChat to the server when a talk entry exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetCommand
{

    /// <summary>

    /// 말하기

    /// </summary>

    class Talk : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.NField.Agent agent = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NObject.NField.Agent;

            Logic.NFeature.IAgent logic_agent = agent.LogicAgent;

            // Non-pet agents get no timer reset and no talk.
            if(logic_agent.Property.Dummy.Flyweight.Pet.Null)
            {
                return;
            }



            // The timer is reset whether or not a Talk entry is found.
            agent.Pet.CommandBar.ResetTime();


            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweightBinary = logic_agent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            // GetTalk picks an entry for this dummy and EType.Talk, or returns null, which skips
            // the rest.
            ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight petTalkFlyweightBinary = ClientLogic.Table.NFlyweight.NMessage.PetTalk.Static.Instance.Dictionary.GetTalk(dummyFlyweightBinary, ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight.EType.Talk);
            
            if (petTalkFlyweightBinary != null)
            {
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(petTalkFlyweightBinary.Message);

                // The message is resolved through the Language table, and the duration is ShowTime
                // / 1000; for example, 4000 gives 4.
                NGameProcess.NField.NFunction.NChat.Chat.ShowBubble(agent, message, petTalkFlyweightBinary.ShowTime / 1000);

                // The packet sends the talk index so the server receives which line was used.
                Logic.NPerform.NGame.NWorld.CN_PetChat.Send(logic_agent.Handle, petTalkFlyweightBinary.Index);
            }
        }

        #endregion

    }
}
