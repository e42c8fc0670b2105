/*
 * Asks to open the crystal shop by posting a packet whose only field is the version string. Send
 * constructs the command and executes it immediately, and Description echoes the same version.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NCristalShop
{

    public class QA_CristalShopOpen : ICommand
    {
        private string version;

        public QA_CristalShopOpen(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("CristalShop.QA_CristalShopOpen : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.CristalShop.QA_CristalShopOpen);
            writer.Write(version);
            Static.Entity.Channel.Post(writer);
        }
        public static void Send(string version)
        {
            var command = new QA_CristalShopOpen(version);
            command.Execute();
        }
    }

}
