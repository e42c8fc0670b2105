/*
 * Handles the skill potion reply: on success it reads a ushort skill index and an int step, and
 * raises no event either way.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseSkillPotion : IPacket
    {
        public QA_UseSkillPotion() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseSkillPotion; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }
                else
                {
                    ushort skillIndex;
                    // The reads happen inside the Trace.Assert calls, which both consume the
                    // fields and check that they succeeded.
                    Trace.Assert(reader.Read(out skillIndex));
                    int step;
                    Trace.Assert(reader.Read(out step));
                }
            }
        }
    }
}
