using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_AssociationClear : ICommand
    {
        int type;
        string id;

        public QA_AssociationClear(int type, string id)
        {
            this.type = type;
            this.id = id;
        }

        public string Description
        {
            get { return string.Format("Operate.QA_AssociationClear : {0}/{1}", type, id); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_AssociationClear);
            // The body is type as an int followed by id as a string. No auth type or password is
            // sent here.
            writer.Write(type);
            writer.Write(id);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int type, string id)
        {
            QA_AssociationClear cmd = new QA_AssociationClear(type, id);
            cmd.Execute();
        }
    }
}
