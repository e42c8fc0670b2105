/*
 * Requests the reward for one duty. Execute writes the ushort dutyIndex as the only field and
 * posts it on the shared channel, and Send is a one-call shortcut that builds and executes the
 * command.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NDuty
{

    public class QA_Reward : ICommand 
    {
        private ushort dutyIndex;

        public QA_Reward(ushort dutyIndex) 
        {
            this.dutyIndex = dutyIndex;
        }
        
        public string Description
        {
            get { return string.Format("NDuty.QA_Reward DutyIndex:{0}", dutyIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Duty.QA_Reward);
            writer.Write(dutyIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(ushort dutyIndex)
        {
            var command = new QA_Reward(dutyIndex);
            command.Execute();
        }
    }

}
