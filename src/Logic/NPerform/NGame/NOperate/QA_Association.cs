/*
 * Posts an association request with a type, an auth type, an id and a password, written in that
 * order after the packet code. Send builds and runs the command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_Association : ICommand
    {
        int type;
        byte authType;
        string id;
        string pw;

        public QA_Association(int type, byte authType, string id, string pw)
        {
            this.type = type;
            this.authType = authType;
            this.id = id;
            this.pw = pw;
        }

        public string Description
        {
            // Description shows a fixed **** in place of the password, so pw never appears in it.
            // Execute still writes pw itself.
            get { return string.Format("Operate.QA_Association : {0}/{1}/{2}/{3}", type, authType, id, "****"); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_Association);
            writer.Write(type);
            writer.Write(authType);
            writer.Write(id);
            writer.Write(pw);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int type, byte authType, string id, string pw)
        {
            QA_Association cmd = new QA_Association(type, authType, id, pw);
            cmd.Execute();
        }
    }
}
