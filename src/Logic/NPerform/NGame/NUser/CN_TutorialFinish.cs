/*
 * Send constructs the command and calls Execute, but Execute has an empty body, so no packet is
 * written or posted and no state changes.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NUser
{
    public class CN_TutorialFinish : ICommand
    {
        // Constructor
        public CN_TutorialFinish() {
        }

        // Description
        public string Description {
            get { return string.Format("User.CN_TutorialFinish {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
        }

        // Static
        public static void Send() {
            CN_TutorialFinish c = new CN_TutorialFinish();
            c.Execute();
        }
    }
}
