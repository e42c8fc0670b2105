/*
 * One network connection: begin, error and close callbacks, posting through a Writer, reading
 * through a Reader, a receiver callback with its synchronizing component, and connect-timing
 * ticks.
 */
using Swift.Infra.Network.Packet;
using System.ComponentModel;
using System.Net;

namespace Swift.Infra
{
    public interface IChannel
    {
        void OnBegin();
        void OnError(int error);
        void OnClose();
        void TryClose(string caller);
        void Post(Writer packetWriter);
        Reader Read();
        void SetReceiver(OnMessage callback, ISynchronizeInvoke component);
        ulong Tick { get; }
        long TryConnectStartTick { get; }
        long TryConnectEndTick { get; }
        IPEndPoint IPEndPoint { get; }
    }
}
