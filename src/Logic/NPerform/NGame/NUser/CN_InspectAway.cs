/*
 * Posts an inspect-away packet with no payload, then registers a nested callback whose
 * OnChannelAway raises the same user OnChannelAway event that CN_ChannelAway uses. Send builds and
 * executes the command in one step.
 */
using Swift.Infra.Network.Packet;
using Feature = Logic.NFeature;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_InspectAway : ICommand
    {
        // Constructor
        public CN_InspectAway() {
        }

        // Description
        public string Description {
            get { return string.Format("NUser.CN_InspectAway");  }
        }

        // AwayCallback
        private class AwayCallback : Feature.GameServer.IAwayCallback
        {
            public void OnChannelAway() { Logic.NEvent.Static.GameUser.OnChannelAway(); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_InspectAway);
            Static.Entity.Channel.Post(w);

            // This overwrites any earlier away callback on the game-server feature.
            Static.Entity.GameServer.AwayCallback = new AwayCallback();
        }

        // Static
        public static void Send() {
            CN_InspectAway c = new CN_InspectAway();
            c.Execute();
        }
    }
}
