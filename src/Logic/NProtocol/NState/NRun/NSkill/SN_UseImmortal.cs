/*
 * Reads an immortal-use notice: server tick, skill index, damage, hp, immortal flag and action
 * timer. It resolves the skill entry and enqueues a use-immortal action with those values on the
 * local user's wait queue, rather than applying it directly.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_UseImmortal : IPacket
    {
        public SN_UseImmortal() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_UseImmortal;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            bool read;

            ulong ServerTimeTick;
            read = reader.Read(out ServerTimeTick);

            ushort idxSkill;
            read = reader.Read(out idxSkill);

            ushort damage;
            read = reader.Read(out damage);

            int nHp;
            read = reader.Read(out nHp);

            bool immortal;
            read = reader.Read(out immortal);

            ulong ServerActionTimer;
            read = reader.Read(out ServerActionTimer);

            Swift.Infra.Trace.Assert(T == read);

            var flyweight = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(idxSkill);

            Swift.Infra.Trace.Assert(null != flyweight);

            // The target is always the local user's queue; the notice carries no handle.
            Logic.Static.Entity.User.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.UseImmortal.Create(ServerTimeTick,flyweight,damage,nHp,immortal,ServerActionTimer));
        }
    }
}
