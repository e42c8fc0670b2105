/*
 * Posts a friend mini-view request that carries only its protocol code. Send creates the stateless
 * command and executes it immediately. Description renders as the command name with an empty
 * argument.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_FriendMiniView : ICommand
    {
        // Constructor
        public CN_FriendMiniView() {
        }

        // Description
        public string Description {
            get { return string.Format("User.CN_FriendMiniView {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.User.CN_FriendMiniView);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            CN_FriendMiniView c = new CN_FriendMiniView();
            c.Execute();
        }
    }
}
