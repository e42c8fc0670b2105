/*
 * Handles a skill-use result for the local user or any other agent. On failure only a skill index
 * may follow; when present, it goes to the failure event with the ack. Every failure then unlocks
 * the user's skill action at the server tick and closes the skill. On success it reads the handle
 * and skill index, resolves the local user or a container agent, and raises the use-skill event if
 * one is found.
 */
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class SN_UseSkill : IPacket
    {
        public SN_UseSkill() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.SN_UseSkill;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                uint handle;
                ushort skillIndex;

                if (ack.Success == false)
                {
                    // fail 되면 스킬 인덱스만 온다.
                    if (reader.Read(out skillIndex) == true)
                    {
                        Logic.NEvent.Static.GameSkill.OnUseSkillFail(skillIndex,ack);
                    }
                    // The unlock and close run even when the skill index could not be read.
                    ulong serverTick = Logic.Static.Entity.ServerTick;
                    Logic.Static.Entity.User.Property.Action.ChangeToSkillUnLock(serverTick);
					Logic.Static.Entity.User.Skill.Close();
                    return;
                }

                Swift.Infra.Trace.Assert(reader.Read(out handle));		// S -> C 로 변경되면서 성공일 경우만 paket이 오기 때문에 handle, skillIndex를 받음.
                Swift.Infra.Trace.Assert(reader.Read(out skillIndex));

                // Defaults to the local user and searches the container only for a different
                // handle.
                IAgent agent = Logic.Static.Entity.User;
                if (Logic.Static.Entity.User.Handle != handle)
                {
                    agent = NFeature.NAgent.Static.Container.Search(handle);
                }

                if(null == agent)
                {
                    return;
                }

                Logic.NEvent.Static.GameSkill.OnUseSkill(agent, skillIndex);
            }
        }
    }
}
