/*
 * Posts a ping carrying the client tick, but only while the entity is running. It counts the pings
 * it posts and asks the channel to close once the count passes 8.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_Ping : ICommand
    {
        private ulong clientTick;

        public QA_Ping(ulong clientTick)
        {
            this.clientTick = clientTick;
        }

        public string Description
        {
            get { return string.Format("Operate.QA_Ping : {0}", clientTick); }
        }

        public void Execute()
        {
            // When the entity is not running, nothing is sent and the count is left unchanged.
            if( Static.Entity.IsRun == false )
            { 
                return;
            }
            
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_Ping);
            writer.Write(clientTick);

            Static.Entity.Channel.Post(writer);
            Static.Entity.Session.PingCount += 1;
            // The count rises by one for each ping posted. Going from 8 to 9 sets it back to 0 and
            // asks the channel to close.
            if (Static.Entity.Session.PingCount > 8)
            {
                Static.Entity.Session.PingCount = 0;
                Static.Entity.Channel.TryClose("QA_Ping");
            }
        }

        public static void Send(ulong clientTick)
        {
            QA_Ping cmd = new QA_Ping(clientTick);
            cmd.Execute();
        }
    }
}
