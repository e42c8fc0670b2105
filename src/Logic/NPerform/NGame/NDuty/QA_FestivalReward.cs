/*
 * Requests a festival reward. festivalIndex is held as a ushort, so the ushort overload of
 * Writer.Write is chosen, and it is the packet's only field. Send constructs the command and posts
 * it at once on the shared channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDuty
{

    public class QA_FestivalReward : ICommand 
    {
        private ushort festivalIndex;

        public QA_FestivalReward(ushort festivalIndex) 
        {
            this.festivalIndex = festivalIndex;
        }
        
        public string Description
        {
            get { return string.Format("Duty.QA_FestivalReward : {0}", festivalIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Duty.QA_FestivalReward);
            writer.Write(festivalIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ushort festivalIndex)
        {
            var command = new QA_FestivalReward(festivalIndex);
            command.Execute();
        }
        
    }

}
