/*
 * Requests a dice event cycle reward. Execute writes eventIndex and then cycleCount, both ints,
 * and posts the packet on the shared channel. Send builds and runs the command in one call, and
 * Description shows both values separated by a slash.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{

    public class QA_DiceCycleReward : ICommand 
    {
        private int eventIndex;
        private int cycleCount;
        public QA_DiceCycleReward(int eventIndex, int cycleCount) 
        {
            this.eventIndex = eventIndex;
            this.cycleCount = cycleCount;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_DiceCycleReward : {0} / {1}", eventIndex, cycleCount); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward);
            writer.Write(eventIndex);
            writer.Write(cycleCount);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex, int cycleCount)
        {
            var command = new QA_DiceCycleReward(eventIndex, cycleCount);
            command.Execute();
        }
    }
}
