// Stands in for the game server's user part (Logic.NProtocol.NState.NRun.NUser) for the notices that
// no other part of that folder takes: the direction keys a character holds (CN_KeyDown), kept so
// that the server knows which ones the player still presses (the tutorial lets go of all of them).
using System.Collections.Generic;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.User;
using EKey = Logic.NPerform.NGame.NUser.CN_KeyDown.EType;

namespace GameServer.Parts
{
    public class User : IPart
    {
        // The direction keys each character holds, by character number.
        private readonly Dictionary<long, HashSet<EKey>> heldTree = new Dictionary<long, HashSet<EKey>>();

        public void Register(Server server)
        {
            server.Game(Code.CN_KeyDown, CN_KeyDown);
        }

        /// <summary>
        /// A direction key pressed or let go (a byte of CN_KeyDown.EType, then down or not): the
        /// character's held keys follow. No answer.
        /// </summary>
        private string CN_KeyDown(Session session, Reader reader)
        {
            byte key;
            bool down;
            reader.Read(out key);
            reader.Read(out down);
            Character character = session.Character;
            if (null == character || !character.InField)
            {
                return "no character in the field";
            }
            if (key >= (byte)EKey.__MAX__)
            {
                return string.Format("{0} names no direction key {1}", character.Name, key);
            }
            HashSet<EKey> held;
            if (!heldTree.TryGetValue(character.No, out held))
            {
                heldTree[character.No] = held = new HashSet<EKey>();
            }
            if (down)
            {
                held.Add((EKey)key);
            }
            else
            {
                held.Remove((EKey)key);
            }
            return string.Format("{0} {1} {2}, holds {3}", character.Name, down ? "presses" : "lets go of", (EKey)key, 0 == held.Count ? "none" : string.Join(",", held));
        }
    }
}
