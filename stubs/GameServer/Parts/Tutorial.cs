// Stands in for the game server's system tutorial part (Logic.NProtocol.NState.NRun.NUser's
// QA_StartSystemTutorial): a character starts a system tutorial of the Client.SystemTutorial sheet
// that its level reaches, once; the tutorials it started stay with it for the server's run.
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;

namespace GameServer.Parts
{
    public class Tutorial : IPart
    {
        // The level each system tutorial needs, by its index.
        private readonly Dictionary<ushort, int> levelTree = new Dictionary<ushort, int>();
        // The system tutorials each character started, by character number.
        private readonly Dictionary<long, HashSet<ushort>> startedTree = new Dictionary<long, HashSet<ushort>>();

        public void Register(Server server)
        {
            foreach (Dictionary<string, string> row in Sheet.Read("Client.SystemTutorial"))
            {
                levelTree[ushort.Parse(row["Index"])] = int.Parse(row["Condition.Level"]);
            }
            server.Game(Code.QA_StartSystemTutorial, QA_StartSystemTutorial);
        }

        /// <summary>
        /// A tutorial the character's level reaches and that it has not started yet starts; another
        /// is refused. Either answer names the tutorial.
        /// </summary>
        private string QA_StartSystemTutorial(Session session, Reader reader)
        {
            ushort index;
            reader.Read(out index);
            Character character = session.Character;
            HashSet<ushort> started = null;
            int level;
            string why = null;
            if (null == character || !levelTree.TryGetValue(index, out level))
            {
                why = "no system tutorial " + index;
            }
            else if (character.Level < level)
            {
                why = string.Format("{0} is level {1}, system tutorial {2} needs {3}", character.Name, character.Level, index, level);
            }
            else if (startedTree.TryGetValue(character.No, out started) && started.Contains(index))
            {
                why = string.Format("{0} already took system tutorial {1}", character.Name, index);
            }
            Writer writer = new Writer(Code.QA_StartSystemTutorial);
            writer.Write((byte)(null == why ? Logic.NProtocol.Code.Ack.EResult.Success : Logic.NProtocol.Code.Ack.EResult.ServerError));
            if (null != why)
            {
                writer.Write(World.ErrorUnknown);
            }
            writer.Write((short)index);
            session.Send(writer);
            if (null != why)
            {
                return "refused, " + why;
            }
            if (null == started)
            {
                startedTree[character.No] = started = new HashSet<ushort>();
            }
            started.Add(index);
            return string.Format("{0} starts system tutorial {1}", character.Name, index);
        }
    }
}
