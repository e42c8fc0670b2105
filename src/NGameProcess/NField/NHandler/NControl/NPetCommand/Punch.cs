/*
 * Pet command bar "punch" action. It follows the same steps as Love with EType.Punch: pet check,
 * command bar timer reset, PetTalk lookup for the pet's dummy flyweight, then a speech bubble over
 * the agent and a CN_PetChat packet when an entry exists.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetCommand
{

    /// <summary>

    /// 펀치하기

    /// </summary>

    class Punch : NBase.NObject.IHandler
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



            // The reset happens before the lookup, so it applies even if no Punch talk exists.
            agent.Pet.CommandBar.ResetTime();



            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweightBinary = logic_agent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            // A null result from GetTalk means this dummy has no Punch line, and nothing is shown
            // or sent.
            ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight petTalkFlyweightBinary = ClientLogic.Table.NFlyweight.NMessage.PetTalk.Static.Instance.Dictionary.GetTalk(dummyFlyweightBinary, ClientLogic.Table.NFlyweight.NMessage.PetTalk.BinaryFlyweight.EType.Punch);

            if (petTalkFlyweightBinary != null)
            {
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(petTalkFlyweightBinary.Message);

                // The bubble duration is ShowTime / 1000; for example, 2000 gives 2.
                NGameProcess.NField.NFunction.NChat.Chat.ShowBubble(agent, message, petTalkFlyweightBinary.ShowTime / 1000);

                // The packet carries the agent handle and the talk index.
                Logic.NPerform.NGame.NWorld.CN_PetChat.Send(logic_agent.Handle, petTalkFlyweightBinary.Index);
            }
        }

        #endregion

    }
}
