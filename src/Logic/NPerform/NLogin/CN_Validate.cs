/*
 * Sends the validate packet that follows a login. Logining.OnLogin passes the key from the reply
 * to Send, which adds the hash key stored earlier through SetHashKey and posts the sum as one int.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Logic.NProtocol.NState;
using Logic.NEvent ;

namespace Logic.NPerform.NLogin
{
    public class CN_Validate : ICommand
    {
        /// <summary>
        /// Shared by every send; stays at the int default 0 until SetHashKey is called.
        /// </summary>
        private static int s_hashKey ;

        int hashKey ;

        public CN_Validate( int hashKey )
        {
            this.hashKey = hashKey;
        }

        public string Description
        {
            get
            {
                return string.Format( "Login.CN_Validate : {0}" , hashKey ) ;
            }
        }

        public void Execute()
        {
            
            Writer writer = new Writer(Logic.NProtocol.NCode.Login.CN_Validate);
            writer.Write( hashKey );

            Static.Entity.Channel.Post(writer);
        }

        public static void SetHashKey( int hashKey )
        {
            s_hashKey = hashKey;
        }

        public static void Send( int validateKey )
        {
            // Plain int addition, unchecked by default, so a sum past int.MaxValue wraps; e.g.
            // stored key 10 and validateKey 5 post 15.
            CN_Validate command = new CN_Validate( s_hashKey + validateKey ) ;
            command.Execute();
        }

    }
}
