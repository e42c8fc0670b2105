/*
 * Posts a control-target packet with a uint target handle followed by a one-byte hit offset.
 * Because hitOffset is a byte, it holds only 0 to 255, so callers must narrow larger values before
 * calling Send.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_ControlTarget : ICommand
    {
        // Constructor
        private uint targetHandle;
        private byte hitOffset;
        public CN_ControlTarget(uint targetHandle, byte hitOffset) {
            this.targetHandle = targetHandle;
            this.hitOffset = hitOffset;
        }

        // Description
        public string Description {
            get { return string.Format("NUser.CN_ControlTarget {0} / {1}", targetHandle, hitOffset); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_ControlTarget);
            // The handle is written first and the offset second, and this order is the payload
            // layout.
            w.Write(targetHandle);
            w.Write(hitOffset);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(uint targetHandle, byte hitOffset) {
            CN_ControlTarget c = new CN_ControlTarget(targetHandle, hitOffset);
            c.Execute();
        }
    }
}
