/*
 * Posts a duty refresh packet that has no fields beyond its code. Send builds the command and
 * executes it immediately on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDuty
{

    public class CN_Refresh : ICommand
    {
        public CN_Refresh()
        {
        }

        public string Description
        {
            get { return string.Format("Duty.CN_Refresh"); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Duty.CN_Refresh);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CN_Refresh();
            command.Execute();
        }
    }

}
