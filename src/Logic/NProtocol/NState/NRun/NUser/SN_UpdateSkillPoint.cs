/*
 * Sets the bonus points for one skill. After a successful ack it reads a skill index and a point
 * value, inserts or overwrites the entry in the skill deck's BonusPointTree, and raises the update
 * event with both values.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_UpdateSkillPoint : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateSkillPoint;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                    return;

                int skillIndex;
                int point;
                bool read = reader.Read(out skillIndex);
                read = reader.Read(out point);

                Swift.Infra.Trace.Assert(primitive == read);

                // The point value is assigned, not added: a skill at 3 that receives 5 ends at 5.
                // ContainsKey chooses between overwriting an existing entry and adding a new one.
                if (Logic.Static.Entity.User.SkillDeck.BonusPointTree.ContainsKey(skillIndex))
                {
                    Logic.Static.Entity.User.SkillDeck.BonusPointTree[skillIndex] = point;
                }
                else
                {
                    Logic.Static.Entity.User.SkillDeck.BonusPointTree.Add(skillIndex, point);
                }

                Logic.NEvent.Static.GameUser.OnUpdateSkillPoint(skillIndex, point);
            }
        }
    }
}
