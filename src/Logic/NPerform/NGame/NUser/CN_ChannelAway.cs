/*
 * Posts a channel-away packet carrying an infra index, then installs a nested callback. When the
 * game-server feature invokes that callback, it raises the user OnChannelAway event. Send builds
 * the command and executes it right away.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_ChannelAway : ICommand
    {
        // Constructor
        private ushort infraIndex;

        public CN_ChannelAway(ushort infraIndex) {
            this.infraIndex = infraIndex;
        }

        // Description
        public string Description {
            get { return string.Format("NUser.CN_ChannelAway {0}", infraIndex);  }
        }

        // AwayCallback
        private class AwayCallback : Logic.NFeature.GameServer.IAwayCallback
        {
            public void OnChannelAway() { Logic.NEvent.Static.GameUser.OnChannelAway(); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_ChannelAway);
            w.Write(infraIndex);
            Static.Entity.Channel.Post(w);
            // This replaces any previously registered away callback, including one left by a
            // quick-enter or accept command.
            Static.Entity.GameServer.AwayCallback = new AwayCallback();
        }

        // Static
        public static void Send(ushort infraIndex) {
            CN_ChannelAway c = new CN_ChannelAway(infraIndex);
            c.Execute();
        }
    }
}
