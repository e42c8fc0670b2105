/*
 * Requests crystal-shop tab data by posting a version string on the entity's channel. Send builds
 * the command and executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadCristalShopTab : ICommand
    {
        private string version;

        public QA_ReadCristalShopTab(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadCristalShopTab : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadCristalShopTab);
            // The version string is the single field after the code.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadCristalShopTab cmd = new QA_ReadCristalShopTab(version);
            cmd.Execute();
        }
    }
}
