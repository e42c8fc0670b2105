/*
 * Handles the teleport item reply. On failure it queues a SkillUnlock action on the user's action
 * wait queue. On success it raises the teleport event.
 */
using Logic.NFeature.NProperty.NAction;

using Swift.Infra;

using System;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseTeleport : IPacket
    {
        public QA_UseTeleport() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseTeleport; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    // Queuing a SkillUnlock on failure lets the action queue continue after a
                    // teleport that did not happen.
                    Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(SkillUnlock.Create());
                    return;
                }
                else
                {
                    Logic.NEvent.Static.GameItem.OnUseTeleport();
                }
            }
        }
    }
}
