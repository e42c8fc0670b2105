// Stands in for the game server's NPC transfers (Logic.NProtocol.NState.NRun.NWorld's CQ_Transfer): a
// character in a field, by an NPC of its world (the Quest part's NPCs, of the Arrange sheet), is taken
// by a Transfer row of that NPC to the row's place (Place sheet) in another world group (WorldGroup
// sheet), for the money of its Metho, Gold or Cash conditions once its Level conditions and the
// world's RequiredLevel are met: the money taken (an item transaction), the answer, then the place it
// arrives at (NWorld.SN_WarpPlace) as a portal's warp; a row of an NPC not there, a world of the
// character's own group, too little money or level is refused.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using WorldCode = Logic.NProtocol.NCode.Game.World;

namespace GameServer.Parts
{
    public class Transfer : IPart
    {
        private Server server;
        // The Transfer rows, the places and worlds by code, each world's group, where NPCs stand.
        private readonly Dictionary<ushort, Dictionary<string, string>> transferTree = new Dictionary<ushort, Dictionary<string, string>>();
        private readonly Dictionary<string, Dictionary<string, string>> placeTree = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, Dictionary<string, string>> worldTree = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<ushort, string> groupTree = new Dictionary<ushort, string>();
        private readonly HashSet<string> arrangeSet = new HashSet<string>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("Transfer"))
            {
                transferTree[ushort.Parse(row["Index"])] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Place"))
            {
                placeTree[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("World"))
            {
                worldTree[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Sheet.Read("WorldGroup"))
            {
                for (int i = 0; row.ContainsKey("World[" + i + "].World"); i++)
                {
                    if (worldTree.ContainsKey(row["World[" + i + "].World"]))
                    {
                        groupTree[ushort.Parse(worldTree[row["World[" + i + "].World"]]["Index"])] = row["Code"];
                    }
                }
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Arrange"))
            {
                arrangeSet.Add(worldTree[row["World"]]["Index"] + "/" + row["Dummy"]);
            }
            server.Game(WorldCode.CQ_Transfer, CQ_Transfer);
        }

        private static string groupOf(Dictionary<ushort, string> tree, ushort world)
        {
            string group;
            return tree.TryGetValue(world, out group) ? group : null;
        }

        /// <summary>
        /// Reads the tick, x, facing, transfer and NPC handle; takes the money, answers (SA_Transfer),
        /// then NWorld.SN_WarpPlace to the row's place.
        /// </summary>
        private string CQ_Transfer(Session session, Reader reader)
        {
            ulong tick;
            int x;
            bool right;
            ushort index;
            uint npc;
            reader.Read(out tick);
            reader.Read(out x);
            reader.Read(out right);
            reader.Read(out index);
            reader.Read(out npc);
            Character character = session.Character;
            Dictionary<string, string> row;
            if (null == character || !character.InField)
            {
                return session.Refuse(WorldCode.SA_Transfer, World.ErrorUnknown, "no character in the field");
            }
            if (!transferTree.TryGetValue(index, out row) || !server.Part<Quest>().Handles(character.World).Contains(npc) || !arrangeSet.Contains(character.World + "/" + row["FromNPC"]))
            {
                return session.Refuse(WorldCode.SA_Transfer, World.ErrorUnknown, string.Format("no transfer {0} by NPC {1} in world {2}", index, npc, character.World));
            }
            Dictionary<string, string> place = placeTree[row["ToPlace"]];
            Dictionary<string, string> world = worldTree[place["World"]];
            ushort worldIndex = ushort.Parse(world["Index"]);
            string group = groupOf(groupTree, worldIndex);
            if (null != group && group == groupOf(groupTree, character.World))
            {
                return session.Refuse(WorldCode.SA_Transfer, World.ErrorUnknown, string.Format("{0} is in group {1} already", character.Name, group));
            }
            long money = 0;
            int level = int.Parse(world["RequiredLevel"]);
            for (int i = 0; row.ContainsKey("Condition[" + i + "].Type"); i++)
            {
                string type = row["Condition[" + i + "].Type"];
                if ("Level" == type)
                {
                    level = System.Math.Max(level, int.Parse(row["Condition[" + i + "].Value"]));
                }
                else if ("Metho" == type || "Gold" == type || "Cash" == type)
                {
                    money += long.Parse(row["Condition[" + i + "].Value"]);
                }
            }
            if (character.Level < level)
            {
                return session.Refuse(WorldCode.SA_Transfer, World.ErrorUnknown, string.Format("{0} is below level {1}", character.Name, level));
            }
            if (character.Money < money)
            {
                return session.Refuse(WorldCode.SA_Transfer, World.ErrorUnknown, string.Format("{0} has no {1} money", character.Name, money));
            }
            if (0 < money)
            {
                character.Money -= money;
                Items.Transaction transaction = new Items.Transaction(character);
                transaction.SetMoney(character.Money);
                transaction.Send(session);
            }
            session.Send(Session.Ack(WorldCode.SA_Transfer));
            character.PositionTick = tick;
            Field.MoveTo(session, place);
            return string.Format("{0} transfers by {1} to place {2} of world {3} for {4}, money {5}", character.Name, index, place["Index"], worldIndex, money, character.Money);
        }
    }
}
