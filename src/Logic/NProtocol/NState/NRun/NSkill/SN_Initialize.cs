/*
 * Empties the local user's skill deck on an initialize notice, reading nothing from the packet.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_Initialize : IPacket
    {
        public SN_Initialize() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_Initialize;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            Logic.Static.Entity.User.SkillDeck.Clear();
        }
    }
}
