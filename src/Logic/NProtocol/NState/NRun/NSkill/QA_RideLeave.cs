/*
 * Handles the answer to a dismount request. On success it reads the rider handle. For the local
 * user it resets the suit's ride type to none, refreshes battler stats and raises the ride-leave
 * event. For any other handle it only raises the event with the agent found in the container.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class QA_RideLeave : IPacket
    {
        public QA_RideLeave() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.QA_RideLeave;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false)
                {
                    return;
                }

                bool OK;

                uint handle;
                OK = reader.Read(out handle);
                Swift.Infra.Trace.Assert(T == OK);

                if (Logic.Static.Entity.User.Handle == handle)
                {
                    Logic.Static.Entity.User.Property.Suit.RideType = NFeature.NProperty.Suit.VehicleType.None;
                    // The stat refresh follows the ride type reset, in the same order as in ride
                    // enter.
                    Logic.Static.Entity.User.Property.Battler.OnChanged();
                    Logic.NEvent.Static.GameWorld.OnRideLeave(Logic.Static.Entity.User);
                }
                else
                {
                    NFeature.IAgent agent = NFeature.NAgent.Static.Container.Search(handle);
                    Logic.NEvent.Static.GameWorld.OnRideLeave(agent);
                }
            }
        }
    }
}
