/*
 * Requests day-after-day attendance data by posting a version string. Send constructs the command
 * and runs Execute immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadAttendanceDayAfterDay : ICommand
    {
        private string version;

        public QA_ReadAttendanceDayAfterDay(string version)
        {
            this.version = version;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadAttendanceDayAfterDay : {0}", version); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendanceDayAfterDay);
            // Only the version string follows the packet code.
            writer.Write(version);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string version)
        {
            QA_ReadAttendanceDayAfterDay cmd = new QA_ReadAttendanceDayAfterDay(version);
            cmd.Execute();
        }
    }
}
