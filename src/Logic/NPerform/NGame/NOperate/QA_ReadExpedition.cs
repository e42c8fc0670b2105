/*
 * Requests expedition data by posting a version string on the entity's channel. Send creates the
 * command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadExpedition : ICommand
    {
        private string version;

        public QA_ReadExpedition(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadExpedition : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadExpedition);
            // Only the version string is written after the code.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadExpedition cmd = new QA_ReadExpedition(version);
            cmd.Execute();
        }
    }
}
