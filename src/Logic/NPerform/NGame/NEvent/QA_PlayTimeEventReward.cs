/*
 * Claims a play time event reward. Execute writes eventIndex, minutes and rewardFrame in that
 * order and posts the packet on the shared channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{

    public class QA_PlayTimeEventReward : ICommand 
    {
        private int eventIndex;
        private int minutes;
        private uint rewardFrame;

        public QA_PlayTimeEventReward(int eventIndex, int minutes, uint rewardFrame) 
        {
            this.eventIndex = eventIndex;
            this.minutes = minutes;
            this.rewardFrame = rewardFrame;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_PlayTimeEventReward : {0} / {1} / {2}", eventIndex, minutes, rewardFrame); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_PlayTimeEventReward);
            writer.Write(eventIndex);
            writer.Write(minutes);
            writer.Write(rewardFrame);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex, int minutes)
        {
            // Send takes no frame argument; it reads the last reward frame stored on the user at
            // call time, so the value sent is whatever the user data holds when Send runs. Only
            // the constructor accepts an explicit frame.
            var lastRewardFrame = Static.Entity.User.PlayTimeEventReward.RewardFrame;

            var command = new QA_PlayTimeEventReward(eventIndex, minutes, lastRewardFrame);
            command.Execute();
        }
    }

}
