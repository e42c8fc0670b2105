/*
 * Requests rock-paper-scissors event information. Execute writes the int eventIndex and the uint
 * rewardFrame in that order and posts the packet on the shared channel. Send takes both values
 * from its caller and executes the command immediately, and Description shows them.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{

    public class QA_RockPaperScissorsInfo : ICommand 
    {
        private int eventIndex;
        private uint rewardFrame;

        public QA_RockPaperScissorsInfo(int eventIndex, uint rewardFrame) 
        {
            this.eventIndex = eventIndex;
            this.rewardFrame = rewardFrame;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_RockPaperScissorsInfo : {0} / {1}", eventIndex, rewardFrame); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_RockPaperScissorsInfo);
            writer.Write(eventIndex);
            writer.Write(rewardFrame);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex, uint rewardFrame)
        {
            var command = new QA_RockPaperScissorsInfo(eventIndex, rewardFrame);
            command.Execute();
        }
    }

}
