/*
 * Posts an elite open request with no payload beyond its code. Send creates the command and runs
 * it at once on the shared Static.Entity.Channel.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NElite
{

    public class CQ_OpenElite : ICommand
    {
        public CQ_OpenElite() 
        {
        }

        public string Description
        {
            get { return string.Format("NElite.CQ_OpenElite :"); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_OpenElite);
            Static.Entity.Channel.Post(writer);
        }
        
        public static void Send()
        {
            var command = new CQ_OpenElite();
            command.Execute();
        }


    }

}
