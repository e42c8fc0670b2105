/*
 * Sends a free-form development command string. Execute writes data as the only field after the
 * raw packet code and posts it on the shared channel, and Description echoes the same text.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDevelop
{

    public class CQ_Command : ICommand
    {
        private string data;

        public CQ_Command(string data)
        {
            this.data = data;
        }

        public string Description
        {
            get { return string.Format("NDevelop.CQ_Command {0}", data); }
        }

        public void Execute()
        {
            Writer writer = new Writer(268632065u);
            writer.Write(data);
            Static.Entity.Channel.Post(writer);
        }
        public static void Send(string data)
        {
            var command = new CQ_Command(data);
            command.Execute();
        }
    }

}
