/*
 * Requests event-package data by posting a version string on the entity's channel. Send creates
 * and executes the command in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadEventPackage : ICommand
    {
        private string version;

        public QA_ReadEventPackage(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadEventPackage : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadEventPackage);
            // The version string is the only body field.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadEventPackage cmd = new QA_ReadEventPackage(version);
            cmd.Execute();
        }
    }
}
