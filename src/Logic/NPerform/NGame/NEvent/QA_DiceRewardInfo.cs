/*
 * Requests dice event reward information. Execute writes the int eventIndex followed by the uint
 * rewardFrame and posts it on the shared channel. Send takes the frame from its caller, unlike
 * QA_PlayTimeEventReward, which reads the frame from the user data.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{
    public class QA_DiceRewardInfo : ICommand 
    {
        private int eventIndex;
        private uint rewardFrame;

        public QA_DiceRewardInfo(int eventIndex, uint rewardFrame) 
        {
            this.eventIndex = eventIndex;
            this.rewardFrame = rewardFrame;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_DiceRewardInfo : {0} / {1}", eventIndex, rewardFrame); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_DiceRewardInfo);
            writer.Write(eventIndex);
            writer.Write(rewardFrame);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex, uint rewardFrame)
        {
            var command = new QA_DiceRewardInfo(eventIndex, rewardFrame);
            command.Execute();
        }
    }

}
