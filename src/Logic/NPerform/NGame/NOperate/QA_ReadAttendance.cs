/*
 * Sends the client's attendance version string to the server under a fixed packet code. Send is a
 * shorthand that builds the command and runs Execute at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadAttendance : ICommand
    {
        public string Description { get { return string.Format("NOperate.QA_ReadAttendance : {0}", this.version); } }

        string version;

        public QA_ReadAttendance(string version)
        {
            this.version = version;
        }

        public void Execute()
        {
            Writer writer = new Writer(268635907u);
            // The version is written exactly as passed in, and Description shows the same value.
            writer.Write(this.version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadAttendance command = new QA_ReadAttendance(version);
            command.Execute();
        }
    }
}
