/*
 * Records a reserved revive. For the local player it sets the world revive flag and raises the
 * revive event with the count. For another agent it only raises the agent overload. An unknown
 * handle logs a warning.
 */
namespace Logic.NProtocol.NState.NRun.NResult
{
    internal class SN_ReviveReserve : IPacket
    {
        public SN_ReviveReserve() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_ReviveReserve;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            uint handle;
            int reviveCount;

            bool OK = reader.Read(out handle);
            OK = reader.Read(out reviveCount);
            Swift.Infra.Trace.Assert(T == OK);

            if (handle == Logic.Static.Entity.User.Handle)
            {
                // The revive flag is stored only for the local player; other agents get the event
                // alone.
                Logic.Static.Entity.User.Property.World.ReviveState = true;
                Logic.NEvent.Static.GameResult.OnReviveReserve(reviveCount);
            }
            else
            {
                var agent = NFeature.NAgent.Static.Container.Search(handle);

                if (agent != null)
                {
                    Logic.NEvent.Static.GameResult.OnReviveReserve(agent, reviveCount);
                }
                else
                {
                    Logic.NEvent.Static.Base.OnWarning("Result.SN_ReviveReserve not exist agent " + handle);
                }
            }
        }
    }
}
