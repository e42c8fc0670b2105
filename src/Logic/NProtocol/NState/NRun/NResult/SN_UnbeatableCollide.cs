/*
 * Copies an unbeatable-collide window onto the action property of the entity named by the handle.
 * The window is a start tick, an end tick and a tweenkle flag. The local player is matched by
 * handle first; any other handle is looked up in the agent container. If that lookup finds
 * nothing, only a warning is logged and nothing is stored. No event is raised, so consumers must
 * read the stored fields.
 */
namespace Logic.NProtocol.NState.NRun.NResult
{
    internal class SN_UnbeatableCollide : IPacket
    {
        public SN_UnbeatableCollide() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_UnbeatableCollide;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            uint handle;
            ulong startTick;
            ulong endTick;
            bool tweenkle;

            bool OK = reader.Read(out handle);
            OK = reader.Read(out startTick);
            OK = reader.Read(out endTick);
            OK = reader.Read(out tweenkle);
            Swift.Infra.Trace.Assert(T == OK);

            if (handle == Logic.Static.Entity.User.Handle)
            {
                Logic.Static.Entity.User.Property.Action.UnbeatableCollide.StartTick = startTick;
                Logic.Static.Entity.User.Property.Action.UnbeatableCollide.EndTick = endTick;
                Logic.Static.Entity.User.Property.Action.UnbeatableCollide.Tweenkle = tweenkle;
            }
            else
            {
                var agent = NFeature.NAgent.Static.Container.Search(handle);

                if (agent != null)
                {
                    // Mirrors the local player branch field for field; a change to one branch's
                    // fields should be made in both.
                    agent.Property.Action.UnbeatableCollide.StartTick = startTick;
                    agent.Property.Action.UnbeatableCollide.EndTick = endTick;
                    agent.Property.Action.UnbeatableCollide.Tweenkle = tweenkle;
                }
                else
                {
                    Logic.NEvent.Static.Base.OnWarning("Result.SN_UnbeatableCollide not exist agent " + handle);
                }
            }
        }
    }
}
