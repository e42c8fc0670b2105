/*
 * Reads only the ack of the target-change answer; neither success nor failure changes state or
 * raises an event.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_ChangeTarget : IPacket
    {
        public SN_ChangeTarget() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_ChangeTarget;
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
