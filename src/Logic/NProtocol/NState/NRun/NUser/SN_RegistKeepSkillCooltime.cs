/*
 * Reads one ushort skill head and forwards it to the game-user event that registers a kept skill
 * cooldown. No ack header comes first, and nothing is stored here.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_RegistKeepSkillCooltime : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_RegistKeepSkillCooltime;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            ushort skillHead;
            bool read = reader.Read(out skillHead);

            Swift.Infra.Trace.Assert(primitive == read);

            Logic.NEvent.Static.GameUser.OnRegistKeepSkillCooltime(skillHead);
        }
    }
}
