// Stands in for the game server's star force field warp (Logic.NProtocol.NState.NRun.NWorld's
// QA_StarForceFieldTeleport): a character standing in a field (a MultiField world of the World sheet)
// is taken to the first place (Place sheet) of a world that needs star force (its StarForce.Count),
// through the same SN_WarpPlace as a portal's warp; another world, or a character outside a field,
// is refused.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class StarForceField : IPart
    {
        // The star force needed in each star force field, and the first place of each world.
        private readonly Dictionary<ushort, int> needTree = new Dictionary<ushort, int>();
        private readonly Dictionary<string, Dictionary<string, string>> placeTree = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<ushort, string> codeTree = new Dictionary<ushort, string>();
        private readonly HashSet<ushort> fieldSet = new HashSet<ushort>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                ushort index = ushort.Parse(row["Index"]);
                codeTree[index] = row["Code"];
                if ("MultiField" == row["Emigrater.Type"])
                {
                    fieldSet.Add(index);
                }
                string count;
                if (row.TryGetValue("StarForce.Count", out count) && 0 < count.Length && 0 < int.Parse(count))
                {
                    needTree[index] = int.Parse(count);
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                if (!placeTree.ContainsKey(row["World"]))
                {
                    placeTree[row["World"]] = row;
                }
            }
            server.Game(WorldCode.QA_StarForceFieldTeleport, QA_StarForceFieldTeleport);
        }

        private string QA_StarForceFieldTeleport(Session session, Reader reader)
        {
            ushort worldIndex;
            reader.Read(out worldIndex);
            Character character = session.Character;
            Dictionary<string, string> place;
            if (null == character || !character.InField || !fieldSet.Contains(character.World))
            {
                return session.Refuse(WorldCode.QA_StarForceFieldTeleport, World.ErrorUnknown, "no character in a field");
            }
            if (!needTree.ContainsKey(worldIndex) || !placeTree.TryGetValue(codeTree[worldIndex], out place))
            {
                return session.Refuse(WorldCode.QA_StarForceFieldTeleport, World.ErrorUnknown, string.Format("world {0} is no star force field", worldIndex));
            }
            session.Send(Session.Ack(WorldCode.QA_StarForceFieldTeleport));
            Field.MoveTo(session, place);
            return string.Format("{0} warps to star force field {1} (star force {2}) at place {3}", character.Name, worldIndex, needTree[worldIndex], place["Index"]);
        }
    }
}
