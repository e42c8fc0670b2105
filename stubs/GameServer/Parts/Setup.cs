// Stands in for the game server's character settings (the setup code of
// Logic.NProtocol.NState.NRun.NUser): the option window's community switches, kept with the
// character and sent again with it when it joins the field.
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;
using EFlag = Logic.NFeature.NProperty.Setup.EFlag.Enum;

namespace GameServer.Parts
{
    public class Setup : IPart
    {
        public void Register(Server server)
        {
            server.Game(Code.QA_SetupCharacter, QA_SetupCharacter);
        }

        /// <summary>
        /// NUser.QA_SetupCharacter reads the flag and value back after the ack.
        /// </summary>
        private string QA_SetupCharacter(Session session, Reader reader)
        {
            int flag;
            bool value;
            reader.Read(out flag);
            reader.Read(out value);
            Character character = session.Character;
            if (null == character)
            {
                return "no character in the field";
            }
            character.Setup[flag] = value;
            Writer writer = Session.Ack(Code.QA_SetupCharacter);
            writer.Write(flag);
            writer.Write(value);
            session.Send(writer);
            return string.Format("{0} sets {1} to {2}", character.Name, (EFlag)flag, value);
        }
    }
}
