/*
 * On a successful Ack, unlocks the local user's skills against the current server tick and raises
 * OnSync. A failed Ack returns before either happens.
 */
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_Sync : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_Sync; } }

        public void Execute(Reader reader)
        {
            using (var result = new Code.Ack(reader))
            {
                if (!result.Success)
                    return;

                // The tick is read from Entity.ServerTick, not from the packet.
                var serverTick = Logic.Static.Entity.ServerTick;
                Logic.Static.Entity.User.Property.Action.ChangeToSkillUnLock(serverTick);
                GameWorld.OnSync();
            }
        }
    }
}
