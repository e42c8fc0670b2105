/*
 * Handles the answer to an elite accept. A failed ack raises GameElite.OnAccept and sends CN_Sync
 * for the user's current world index. On success a flag is read; when it is false, the code reads
 * a world index, a private flag and an id, then warps to that place, announces the entry and opens
 * a room UI. It finishes by setting the revive count from the world and raising
 * GameElite.OnAccept, while a true flag ends handling with nothing more read.
 */
#region

using System;
using Logic.NEvent;
using static Logic.NEvent.Static;
using Logic.NPerform.NGame.NWorld;
using Logic.NTable.NFlyweight.NWorld;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NElite
{
    public class SA_Accept : IPacket
    {
        public SA_Accept()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Elite.SA_Accept; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    GameElite.OnAccept();

                    NPerform.NGame.NWorld.CN_Sync.Send(Logic.Static.Entity.User.Property.World.Flyweight.Index);

                    return;
                }

                bool __state = reader.Read(out bool optionalExist);

                Trace.Assert(__assert == __state);

                if (false == optionalExist)
                {
                    // The away callback is cleared before any world state changes.
                    Logic.Static.Entity.GameServer.AwayCallback = null;

                    __state = reader.Read(out ushort worldIndex);
                    __state = reader.Read(out bool optionalPrivate);
                    __state = reader.Read(out uint privateID);

                    Trace.Assert(__assert == __state);

                    Place.Flyweight worldFly =
                        Place.Static.Instance.Container.SearchIndex(worldIndex);

                    // The place must exist, since its World is stored next and the place itself
                    // goes to OnWarp.
                    Trace.Assert(!(null == worldFly));

                    // ReviveState and World.Flyweight are set before OnWarp, and ReviveCount below
                    // is read from this same world.
                    Logic.Static.Entity.User.Property.World.ReviveState = false;
                    Logic.Static.Entity.User.Property.World.Flyweight = worldFly.World;

                    GameWorld.OnWarp(worldFly);
                    GameElite.OnEnterMsg(Logic.Static.Entity.User.Property.Player.CharName);

                    // A true optionalPrivate opens the public room UI with privateID, and a false
                    // one opens the private room UI with no id.
                    if (optionalPrivate)
                        GameElite.OpenPublicRoomUI(false, privateID);
                    else
                        GameElite.OpenPrivateRoomUI(false);

                    Logic.Static.Entity.User.Property.Player.ReviveCount =
                        Logic.Static.Entity.User.Property.World.Flyweight.ReviveCount;

                    GameElite.OnAccept();
                }
            }
        }
    }
}
