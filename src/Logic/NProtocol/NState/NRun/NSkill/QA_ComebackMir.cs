/*
 * Handles the answer to a comeback skill request; a failed ack reads nothing further. On success
 * it reads the comeback and target handles. The comeback side resolves to the local user when the
 * handle matches, or else comes from the agent container. The target comes only from the
 * container. The comeback event fires only when both are found; otherwise the handler returns
 * silently.
 */
namespace Logic.NProtocol.NState.NRun.NSkill
{
    internal class QA_ComebackMir : IPacket
    {
        public QA_ComebackMir() { }

        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Skill.QA_ComebackMir;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false) { return; }

                uint comebackHandle;
                uint targetHandle;

                bool OK = reader.Read(out comebackHandle);
                OK = reader.Read(out targetHandle);
                Swift.Infra.Trace.Assert(T == OK);

                NFeature.IAgent comebackAgent = null;
                NFeature.IAgent targetAgent = null;

                if (Logic.Static.Entity.User.Handle == comebackHandle)
                {
                    comebackAgent = Logic.Static.Entity.User;
                }
                else
                {
                    comebackAgent = NFeature.NAgent.Static.Container.Search(comebackHandle);
                }

                if (comebackAgent == null)
                {
                    return;
                }

                // Unlike the comeback side, the target handle is never compared with the local
                // user's handle.
                targetAgent = NFeature.NAgent.Static.Container.Search(targetHandle);

                if (targetAgent == null)
                {
                    return;
                }

                Logic.NEvent.Static.GameSkill.OnComebackMir(comebackAgent, targetAgent);
            }
        }
    }
}
