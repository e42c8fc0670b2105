/*
 * Posts an elite create request for one dungeon. Execute writes the int dungeonIndex as the only
 * field and posts it on the shared channel; Send builds and runs the command in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_Create : ICommand 
    {
        private int dungeonIndex;

        public CQ_Create(int dungeonIndex) 
        {
            this.dungeonIndex = dungeonIndex;
        }
        public string Description
        {
            get { return string.Format("NElite.CQ_Create : {0}", dungeonIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_Create);
            writer.Write(dungeonIndex);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send(int dungeonIndex)
        {
            var command = new CQ_Create(dungeonIndex);
            command.Execute();
        }
    }

}
