/*
 * Requests crystal-shop data by posting the version string the caller gives. Send creates the
 * command and runs it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadCristalShop : ICommand
    {
        private string version;

        public QA_ReadCristalShop(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadCristalShop : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadCristalShop);
            // The body is the version string alone, which Description also shows.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadCristalShop cmd = new QA_ReadCristalShop(version);
            cmd.Execute();
        }
    }
}
