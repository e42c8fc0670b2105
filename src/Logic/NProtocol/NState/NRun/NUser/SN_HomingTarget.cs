/*
 * Sets the local user's homing target. It reads a target handle and a byte hit offset. A handle of
 * 0, or one not found in the agent container, clears the target; otherwise the agent's hit-offset
 * entries are searched for a matching offset and the agent is stored together with that entry.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using BinaryHitOffsetElement = Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement;
    using Swift.Infra.Network.Packet;

    //유도의 목표대상을 알려주는 패킷.
    internal class SN_HomingTarget : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_HomingTarget;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            uint handle;
            byte offset;

            read = reader.Read(out handle);
            read = reader.Read(out offset);

            Swift.Infra.Trace.Assert(primitive == read);

            // A handle of 0 clears the target before any lookup is made.
            if (0 == handle)
            {
                Logic.Static.Entity.User.Property.Control.HomingTarget = null;
                return;
            }

            var agent = NFeature.NAgent.Static.Container.Search(handle);

            //대상을 찾지 못했다. null을 넘겨야한다.
            if (agent == null)
            {
                Logic.Static.Entity.User.Property.Control.HomingTarget = null;
                return;
            }

            BinaryHitOffsetElement target = null;

            // The first matching entry wins; for example, offset 2 against entries with offsets 0,
            // 1 and 2 selects the third. If nothing matches, the agent is still stored, with a
            // null element.
            foreach (var hitOffset in agent.Property.Actor.Flyweight.HitOffset)
            {
                if (offset == hitOffset.offset)
                {
                    target = hitOffset;
                    break;
                }
            }

            Logic.Static.Entity.User.Property.Control.HomingTarget = new NFeature.NProperty.Control.THomingTarget(agent, target);
        }
    }
}
