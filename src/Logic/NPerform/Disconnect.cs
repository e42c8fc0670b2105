/*
 * Command that disconnects the shared entity's channel through the infra layer, or only writes a
 * trace when there is no channel.
 */
using Swift;
using Swift.Infra;

namespace Logic.NPerform
{
    public class Disconnect : ICommand
    {
        public Disconnect()
        {
        }

        public string Description
        {
            get { return "Disconnect"; }
        }

        public void Execute()
        {
            // A null channel skips the infra call entirely.
            if(Static.Entity.Channel == null)
            {
                Trace.WriteLine("Aleady Disconnect Entity Channel is null");
                return;
            }
            Static.Infra.TryDisconnect(Static.Entity.Channel, "NPerform.Disconnect");
        }
    }
}
