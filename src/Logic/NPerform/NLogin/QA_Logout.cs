/*
 * Posts a logout request with no body on the current channel; the command changes no state and
 * handles no reply.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NProtocol.NState;

namespace Logic.NPerform.NLogin
{
    public class QA_Logout : ICommand
    {
        public QA_Logout()
        {
        }


        public string Description
        {
            get
            {
                return string.Format( "Login.QA_Logout : " ) ;
            }
        }

        /// <summary>
        /// Static.Entity.Channel must be set; unlike QA_Away.Execute, there is no state check here.
        /// </summary>
        public void Execute()
        {
            Writer writer = new Writer( Logic.NProtocol.NCode.Login.QA_Logout ) ;

            Static.Entity.Channel.Post(writer);
        }

        public static void Send( )
        {
            QA_Logout command = new QA_Logout( ) ;
            command.Execute();
        }
    }
}
