/*
 * Networking entry point that loads a named library and class, opens channels with an optional
 * receiver, handshake or encryption, disconnects them, and exposes Update and Terminate.
 */
using System.ComponentModel;

namespace Swift.Infra
{
    public interface IFacade
    {
        void Load(string dllFileName, string rootClassName, string codeFieldName);
        IChannel TryConnect(string ip, int port);
        IChannel TryConnect(string ip, int port, OnMessage callback, ISynchronizeInvoke component);
        IChannel TryConnectEx(string ip, int port, bool handshake, bool encrypt);
        void TryDisconnect(IChannel channel, string caller);
        void Terminate();
        void Update();
    }
}
