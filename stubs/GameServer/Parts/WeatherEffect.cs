// Stands in for the game server's weather effects (NItem's QA_UseWeatherEffect, NWorld's SN_UseWeatherEffect):
// a weather item of the bag (an Item sheet row with WeatherEffect columns) is used up by one, and its
// effect, with the user's name and line, plays for its EffectTimeLength seconds for every character
// in the field of the user's channel.
using System;
using System.Collections.Generic;
using Code = Logic.NProtocol.NCode.Game.Item;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class WeatherEffect : IPart
    {
        private Server server;
        /// <summary>
        /// The Item sheet's weather items: each row's WeatherEffect.EffectTimeLength (seconds).
        /// </summary>
        private Dictionary<ushort, int> lengthTree = new Dictionary<ushort, int>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Item"))
            {
                string length;
                if (row.TryGetValue("WeatherEffect.EffectTimeLength", out length) && 0 < length.Length)
                {
                    lengthTree[ushort.Parse(row["Index"])] = int.Parse(length);
                }
            }
            server.Game(Code.QA_UseWeatherEffect, QA_UseWeatherEffect);
        }

        /// <summary>
        /// Takes one of the item off the bag (an item transaction), answers, then SN_UseWeatherEffect to
        /// each character in the field of the channel: the item's row, the user's name, the server
        /// tick at which the effect ends, the line.
        /// </summary>
        private string QA_UseWeatherEffect(Session session, Swift.Infra.Network.Packet.Reader reader)
        {
            ulong itemNo;
            string message;
            reader.Read(out itemNo);
            reader.Read(out message);
            Character character = session.Character;
            Item item = (null != character) ? Items.Search(character.Bag, itemNo) : null;
            int length;
            if (null == item || false == lengthTree.TryGetValue(item.Index, out length))
            {
                return session.Refuse(Code.QA_UseWeatherEffect, World.ErrorUnknown, "no weather item " + itemNo + " in the bag");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Take(character, item, 1, transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_UseWeatherEffect));
            ulong end = (ulong)Environment.TickCount64 + (ulong)length * 1000;
            List<Session> seers = server.Sessions(EKind.Game).FindAll(other => null != other.Character && other.Character.InField && other.Channel == session.Channel);
            foreach (Session seer in seers)
            {
                Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(WorldCode.SN_UseWeatherEffect);
                writer.Write((int)item.Index);
                writer.Write(character.Name);
                writer.Write(end);
                writer.Write(message);
                seer.Send(writer);
            }
            return string.Format("{0} lets weather {1} fall for {2}s with \"{3}\", seen by {4}, {5} left", character.Name, item.Index, length, message, seers.Count, Items.Total(character, item.Index));
        }
    }
}
