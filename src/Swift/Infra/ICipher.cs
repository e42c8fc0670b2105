/*
 * Set up from an object array, it encrypts headers into byte buffers and decrypts buffers into
 * message queues.
 */
using System.Collections.Generic;

namespace Swift.Infra
{
    public interface ICipher
    {
        void Initialize(object[] arguments);
        int Encrypt(Network.Packet.Header packet, byte[] buffer, int size);
        Queue<Message> Decrypt(byte[] buffer, int size);
    }
}
