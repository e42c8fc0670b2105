/*
 * Forwards another agent's aim notice. It reads the aim time, skill index, hold time in
 * milliseconds and handle. The notice is dropped when the handle is the local user's; otherwise
 * the aim event fires only if the agent is found in the container.
 */
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_Aim : IPacket
    {
        public SN_Aim() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_Aim;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            bool read;

            ulong AimTime;
            read = reader.Read(out AimTime);

            ushort SkillIndex;
            read = reader.Read(out SkillIndex);

            int HasTimeMs;
            read = reader.Read(out HasTimeMs);

            uint handle;
            read = reader.Read(out handle);

            Swift.Infra.Trace.Assert(T == read);

            if (Logic.Static.Entity.User.Handle == handle)
            {
                return;// 유저는 무시
            }

            IAgent agent = NFeature.NAgent.Static.Container.Search(handle);

            if (null == agent)
            {
                return;
            }

            // The skill index is passed unresolved; no table lookup happens here.
            Logic.NEvent.Static.GameSkill.OnAim(agent, AimTime, SkillIndex, HasTimeMs);
        }
    }
}
