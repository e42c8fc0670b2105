/*
 * First step of an agent's entry: it reads the handle and a type byte and builds the matching
 * agent kind, whose constructor reads its shape from the same reader. The agent is then parked as
 * the container's temp agent; SN_EnterStatus reads that temp agent and SN_EnterAction releases it
 * into the container.
 */
using Logic.NFeature.NAgent;
using Logic.NPerform.NLogic.NProcess;
using Swift.Infra.Network.Packet;
using Swift.Infra.IO;
using static Logic.NSystem.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_EnterShape : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_EnterShape; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle);
            verify = reader.Read(out byte type);
            Trace.Assert(verify, "World.EnterShape Deserialize Fail");
 
            NFeature.IAgent agent = null;
            // Type codes map to agent kinds: 0 user, 1 monster, 2 stuff, 3 NPC, 4 pet, 5 totem, 6
            // servant, 8 magic debris.
            switch (type)
            {
                case 0:
                    {
                        // The User constructor takes an AReader, so the reader is cast, and the
                        // cast throws InvalidCastException if the reader is another Reader type.
                        agent = new User(handle, (AReader)reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight; // User Flyweight 데이터는 World 이하에 존재한다.
                        // Only user agents get their suit tree synced at creation.
                        Suit.SyncTree(agent.Property.Suit);
                    }
                    break;

                case 1:
                    {
                        agent = new Monster(handle, reader);
                        // Every kind shares the local user's World flyweight, as the user case
                        // does.
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 2:
                    {
                        agent = new Stuff(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 3:
                    {
                        agent = new NPC(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 4:
                    {
                        agent = new Pet(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 6:
                    {
                        agent = new Servant(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 5:
                    {
                        agent = new Totem(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                case 8:
                    {
                        agent = new MagicDebris(handle, reader);
                        agent.Property.World.Flyweight = Logic.Static.Entity.User.Property.World.Flyweight;
                    }
                    break;

                // Any other type, including 7, is reported through Trace.Fail, and agent is still
                // null when it reaches CaptureTempAgent.
                default:
                    Trace.Fail("EnterShape Wrong Type : " + type);
                    break;
            }

            NFeature.NAgent.Static.Container.CaptureTempAgent(agent);
        }
    }
}
