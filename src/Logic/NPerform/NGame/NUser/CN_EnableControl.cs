/*
 * Sends the enable-control flags to the server, then raises the local OnEnableControl event with
 * the same enable value. Send does nothing unless the entity state equals Run. Calling Execute
 * directly skips that check.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_EnableControl : ICommand
    {
        // Constructor
        private bool enable;
        private bool restore;

        public CN_EnableControl(bool enable, bool restore) {
            this.enable = enable;
            this.restore = restore;
        }

        // Description
        public string Description {
            get { return string.Format("NUser.CN_EnableControl {0}/{1}", enable, restore); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_EnableControl);
            w.Write(enable);
            w.Write(restore);
            Static.Entity.Channel.Post(w);
            // The event fires right after Post, whatever the server later does with the packet.
            Logic.NEvent.Static.GameUser.OnEnableControl(enable);
        }

        // Static
        public static void Send(bool enable, bool restore = false) {
            // In any state other than Run, no packet is sent and no event is raised. For example,
            // Send(true) before Run is silently dropped.
            if (Static.Entity.State != NProtocol.NState.Static.Run) return;
            CN_EnableControl c = new CN_EnableControl(enable, restore);
            c.Execute();
        }
    }
}
