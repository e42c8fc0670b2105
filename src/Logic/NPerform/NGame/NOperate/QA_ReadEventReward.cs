/*
 * Requests event-reward data by posting a version string and a frame number. Send takes both from
 * Static.Entity.EventReward instead of from its caller.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_ReadEventReward : ICommand
    {
        private string version;
        private uint frame;

        public QA_ReadEventReward(string version, uint frame)
        {
            this.version = version;
            this.frame = frame;
        }

        public string Description
        {
            get { return string.Format("NOperate.QA_ReadEventReward : {0} / {1}", version, frame); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_ReadEventReward);
            // Version comes first, then frame as a uint.
            writer.Write(version);
            writer.Write(frame);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            // Both values are read when Send is called, so the request reflects whatever
            // EventReward holds at that moment.
            var version = Static.Entity.EventReward.Version;
            var frame   = Static.Entity.EventReward.Frame;

            QA_ReadEventReward cmd = new QA_ReadEventReward(version, frame);
            cmd.Execute();
        }
    }
}
