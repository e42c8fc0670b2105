/*
 * Reads the ack of the skip-activator answer and takes no further action on success or failure.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_SkipActivator : IPacket
    {
        public SN_SkipActivator() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_SkipActivator;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false)
                {
                    return;
                }
            }
        }
    }
}
