/*
 * Requests comeback-user data by posting a version string on the entity's channel. Send constructs
 * the command and executes it in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadComebackUser : ICommand
    {
        private string version;

        public QA_ReadComebackUser(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadComebackUser : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadComebackUser);
            // Only the version string is written after the packet code.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadComebackUser cmd = new QA_ReadComebackUser(version);
            cmd.Execute();
        }
    }
}
