/*
 * Sends a quick elite enter for a dungeon and installs an away callback that repeats the request.
 * Execute writes dungeonIndex and useAway, posts the packet, and then sets the callback. When the
 * channel goes away, the callback calls Send again with useAway set to false.
 */
using Swift.Infra.Network.Packet;
using static Logic.NFeature.GameServer;

namespace Logic.NPerform.NGame.NElite
{
    public class CQ_QuickEnter : ICommand 
    {
        private int dungeonIndex;
        private bool useAway;
        
        public CQ_QuickEnter(int dungeonIndex, bool useAway) 
        {
            this.dungeonIndex = dungeonIndex;
            this.useAway = useAway;
        }
        public string Description
        {
            get { return string.Format("NElite.CQ_QuickEnter : {0}", dungeonIndex); }
        }

        public void Execute()
        {
            var writer = new Writer(Logic.NProtocol.NCode.Game.Elite.CQ_QuickEnter);
            writer.Write(dungeonIndex);
            writer.Write(useAway);
            Static.Entity.Channel.Post(writer);

            Static.Entity.GameServer.AwayCallback = new AwayCallback(dungeonIndex);
        }
        
        /// <summary>
        /// For example, Send(7) posts 7 and true. On an away notice the callback posts 7 and false,
        /// and that Execute installs a fresh callback for 7 again.
        /// </summary>
        public static void Send(int dungeonIndex, bool useAway = true)
        {
            var command = new CQ_QuickEnter(dungeonIndex, useAway);
            command.Execute();
        }


        private class AwayCallback : IAwayCallback
        {
            public int dungeonIndex;

            public AwayCallback(int dungeonIndex)
            {
                this.dungeonIndex = dungeonIndex;
            }
            public void OnChannelAway()
            {
                CQ_QuickEnter.Send(dungeonIndex, false);
            }
        }
    }

}
