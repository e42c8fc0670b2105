/*
 * Reads a single string message and forwards it as received to the game-user notify event, with no
 * ack header first.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 서버가 알림을 보냈다
    /// </summary>
    internal class SN_Notify : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_Notify;
            }
        }

        public void Execute(Reader reader)
        {
            bool primitive = true;
            bool read;
            string message;
            read = reader.Read(out message);

            Swift.Infra.Trace.Assert(primitive == read);

            Logic.NEvent.Static.GameUser.OnNotify(message);
        }
    }
}
