/*
 * Posts a dice run request for one event. Execute writes the int eventIndex as the only field and
 * posts it on the shared channel, while Send builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NEvent
{

    public class QA_DiceRun : ICommand 
    {
        private int eventIndex;

        public QA_DiceRun(int eventIndex) 
        {
            this.eventIndex = eventIndex;
        }

        public string Description
        {
            get { return string.Format("NEvent.QA_DiceRun : {0}", eventIndex); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Event.QA_DiceRun);
            writer.Write(eventIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int eventIndex)
        {
            var command = new QA_DiceRun(eventIndex);
            command.Execute();
        }
    }

}
