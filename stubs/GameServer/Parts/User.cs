// Stands in for the game server's user part (Logic.NProtocol.NState.NRun.NUser) for the pet tab's
// settings: the rate of the character's HP and MP auto potions, an AutoPotion row, kept with the
// character and sent back at its next field join.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class User : IPart
    {
        /// <summary>
        /// The AutoPotion sheet's rows by index: their rate.
        /// </summary>
        private Dictionary<ushort, string> rateTree = new Dictionary<ushort, string>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("AutoPotion"))
            {
                rateTree[ushort.Parse(row["Index"])] = row["Rate"];
            }
            server.Game(Code.QA_HpPotionUseRate, QA_HpPotionUseRate);
            server.Game(Code.QA_MpPotionUseRate, QA_MpPotionUseRate);
        }

        private string QA_HpPotionUseRate(Session session, Reader reader)
        {
            return potionUseRate(session, reader, Code.QA_HpPotionUseRate, "HP");
        }

        private string QA_MpPotionUseRate(Session session, Reader reader)
        {
            return potionUseRate(session, reader, Code.QA_MpPotionUseRate, "MP");
        }

        /// <summary>
        /// The HP or MP auto potion of the character is used at the rate of an AutoPotion row; a
        /// row the sheet lacks is refused. The answer names the row.
        /// </summary>
        private string potionUseRate(Session session, Reader reader, uint code, string kind)
        {
            ushort index;
            reader.Read(out index);
            Character character = session.Character;
            if (null == character || false == rateTree.ContainsKey(index))
            {
                return session.Refuse(code, World.ErrorUnknown, "no auto potion rate " + index);
            }
            if (Code.QA_HpPotionUseRate == code)
            {
                character.HpAutoPotion = index;
            }
            else
            {
                character.MpAutoPotion = index;
            }
            Writer writer = Session.Ack(code);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} uses its {1} auto potion at {2}% (row {3})", character.Name, kind, rateTree[index], index);
        }
    }
}
