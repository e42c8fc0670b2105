/*
 * Protocol helpers shared by the packet handlers. Ack decodes the status prefix of a reply and
 * reports itself through OnAck when disposed, which is why handlers wrap it in using. The other
 * types give names to numeric protocol values.
 */
using Swift.Infra.Network.Packet;
using Logic.NEvent ;

namespace Logic.NProtocol
{
    public class Code
    {
        public class Ack : System.IDisposable
        {
            /// <summary>
            /// Names for the result byte; Ack keeps the raw byte, and 100 (ClientError) is the
            /// value it substitutes when decoding fails.
            /// </summary>
            public enum EResult
            {
                Success = 0,
                ServerError = 1,

                ClientError = 100,

                Unknown = 99,
            }
            private uint code ;
            private byte result ;
            private uint error ;

            /// <summary>
            /// Reads a result byte, plus a uint error when the result is not 0. If a read fails,
            /// the result becomes 100 with AckDeserializeFail; e.g. bytes for result 1 followed by
            /// error 7 give Result 1, Error 7, Success false.
            /// </summary>
            public Ack(Swift.Infra.Network.Packet.Reader reader)
            {
                code = reader.Code ;
                bool runCheck;
                byte result;
                runCheck = reader.Read(out result);
                if(runCheck == false) {
                    this.result = 100;
                    this.error = Logic.NProtocol.Error.AckDeserializeFail;
                    return ;
                } 
                this.result = result;
                this.error = 0;
                // A success has no error field after it, so reading stops with Error 0.
                if(Success == true) {
                    return ;
                }
                // error
                runCheck = reader.Read(out error);
                if(runCheck == false) {
                    this.result = 100;
                    this.error = Logic.NProtocol.Error.AckDeserializeFail;
                } 
                
            }

            /// <summary>
            /// Only result 0 counts as success; ServerError, ClientError and any unlisted value are
            /// failures.
            /// </summary>
            public bool Success
            {
                get { 
                    if(result == 0) return true;
                    return false;
                }
            }

            public uint Code
            {
                get { return code; }
            }

            public byte Result
            {
                get { return result; }
            }

            public uint Error
            {
                get { return error; }
            }

            /// <summary>
            /// OnAck fires on disposal, not on construction, so it runs when the using block is
            /// left, early returns included.
            /// </summary>
            public void Dispose()
            {
                NEvent.Static.Base.OnAck(this);
            }

        }

        /// <summary>
        /// Why the server dropped the client; AUTO (0) is a plain kick with no error of its own.
        /// </summary>
        public enum DISCONNECT_REASON : uint
        {
            AUTO = 0,
        }

        /// <summary>
        /// Byte values line up with CN_IdLogin.MarketType (0, 1, 2).
        /// </summary>
        public class StoreType
        {
            public const byte Empty = 0;
            public const byte Google = 1;
            public const byte Apple = 2;
        }
        

    }
}
