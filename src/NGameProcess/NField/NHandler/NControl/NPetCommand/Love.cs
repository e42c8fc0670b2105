/*
 * Pet command bar "love" action. For the agent in Temp.Key whose dummy is a pet, it resets the
 * command bar timer and looks up a Love-type PetTalk entry for the pet's dummy flyweight. If one
 * exists, it shows the localized message as a bubble over the agent and sends CN_PetChat with the
 * agent handle and talk index.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetCommand
{

    /// <summary>

    /// 애정표현하기

    /// </summary>

    class Love : NBase.NObject.IHandler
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
            if (logic_agent.Property.Dummy.Flyweight.Pet.Null)
            {
                return;
            }



            // The timer is reset even when no talk entry is found below.
            agent.Pet.CommandBar.ResetTime();



            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweightBinary = logic_agent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            // GetTalk selects an entry by the dummy flyweight and EType.Love. A null result skips
            // both the bubble and the packet.
            ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight petTalkFlyweightBinary = ClientLogic.Table.NFlyweight.NMessage.PetTalk.Static.Instance.Dictionary.GetTalk(dummyFlyweightBinary, ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight.EType.Love);

            if (petTalkFlyweightBinary != null)
            {
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(petTalkFlyweightBinary.Message);

                // ShowTime is divided by 1000 before use as the bubble duration; for example, 3000
                // becomes 3.
                NGameProcess.NField.NFunction.NChat.Chat.ShowBubble(agent, message, petTalkFlyweightBinary.ShowTime / 1000);

                // Only the talk index is sent, not the message text.
                Logic.NPerform.NGame.NWorld.CN_PetChat.Send(logic_agent.Handle, petTalkFlyweightBinary.Index);
            }
        }

        #endregion

    }
}
