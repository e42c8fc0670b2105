/*
 * Posts an event-roulette request for one event index. Send constructs the command and executes it
 * immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_EventRoulette : ICommand
    {
        private ushort eventIndex;

        public QA_EventRoulette( ushort eventIndex)
        {
            this.eventIndex = eventIndex;
        }

        public string Description
        {
            get { return string.Format("Operate.QA_EventRoulette : {0}", eventIndex); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_EventRoulette);
            // The index is written as a ushort, so only values from 0 to 65535 can be requested.
            writer.Write(eventIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send( ushort eventIndex)
        {
            QA_EventRoulette cmd = new QA_EventRoulette(eventIndex);
            cmd.Execute();
        }
    }
}
