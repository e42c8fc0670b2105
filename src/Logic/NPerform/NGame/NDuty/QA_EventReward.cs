/*
 * Requests a duty event reward. Execute writes dutyIndex as an int, where QA_Reward writes a
 * ushort, and posts it on the shared channel; Send builds and runs the command in one step.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDuty
{

    public class QA_EventReward : ICommand 
    {
        private int dutyIndex;

        public QA_EventReward(int dutyIndex) 
        {
            this.dutyIndex = dutyIndex;
        }
        
        public string Description
        {
            get { return string.Format("Duty.QA_EventReward : {0}", dutyIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Duty.QA_EventReward);
            writer.Write(dutyIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int dutyIndex)
        {
            var command = new QA_EventReward(dutyIndex);
            command.Execute();
        }
        
    }

}
