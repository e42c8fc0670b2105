/*
 * Posts a request that chooses an online id, with the id string as the only body field. Send
 * constructs the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ChoiceOnlineID : ICommand
    {
        private string id;

        public QA_ChoiceOnlineID(string id)
        {
            this.id = id;
        }

        public string Description
        {
            // Description shows the id in full; no field is masked here.
            get { return string.Format("Operate.QA_ChoiceOnlineID : {0}", id); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ChoiceOnlineID);
            writer.Write(id);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string id)
        {
            QA_ChoiceOnlineID cmd = new QA_ChoiceOnlineID(id);
            cmd.Execute();
        }
    }
}
