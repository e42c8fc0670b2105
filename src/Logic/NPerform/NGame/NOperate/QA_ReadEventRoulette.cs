/*
 * Requests event-roulette data by posting the version string supplied. Send builds the command and
 * executes it straight away.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadEventRoulette : ICommand
    {
        private string version;

        public QA_ReadEventRoulette(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadEventRoulette : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadEventRoulette);
            // The body is just the version string.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadEventRoulette cmd = new QA_ReadEventRoulette(version);
            cmd.Execute();
        }
    }
}
