// Stands in for the game's login and game servers: one client's connection, cut into packets in the
// game's own layout (Swift.Infra.Network.Packet.Header: length, then code) and answered in turn.
using System;
using System.Net.Sockets;
using Swift.Infra;
using Swift.Infra.Network.Packet;

namespace GameServer
{
    public class Session
    {
        private Server server;
        private Socket socket;
        private bool closed;

        public Session(Server server, EKind kind, Socket socket)
        {
            this.server = server;
            this.socket = socket;
            Kind = kind;
            Peer = socket.RemoteEndPoint.ToString();
        }

        public EKind Kind { get; private set; }
        public string Peer { get; private set; }

        /// <summary>
        /// The protocol version the client logged in or joined with (Logic.Entity.Version).
        /// </summary>
        public ushort Version { get; set; }
        public Account Account { get; set; }
        public World.Channel Channel { get; set; }
        /// <summary>
        /// The character this client plays in the field; null in the lobby.
        /// </summary>
        public Character Character { get; set; }
        public int ValidateKey { get; set; }

        /// <summary>
        /// An answer that the client reads through Logic.NProtocol.Code.Ack: result 0, then the body.
        /// </summary>
        public static Writer Ack(uint code)
        {
            Writer writer = new Writer(code);
            writer.Write((byte)Logic.NProtocol.Code.Ack.EResult.Success);
            return writer;
        }

        /// <summary>
        /// Refuses a request: the Ack's server failure with its error code.
        /// </summary>
        public string Refuse(uint code, uint error, string why)
        {
            Writer writer = new Writer(code);
            writer.Write((byte)Logic.NProtocol.Code.Ack.EResult.ServerError);
            writer.Write(error);
            Send(writer);
            return "refused, " + why;
        }

        public void Send(Writer writer)
        {
            if (closed)
            {
                return;
            }
            try
            {
                socket.Send(writer.ToArray());
            }
            catch (SocketException)
            {
                Close();
            }
        }

        /// <summary>
        /// Ends the connection; the client reads it as its channel's close.
        /// </summary>
        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();
        }

        /// <summary>
        /// Takes the client's packets until it goes, each whole one handed to the server.
        /// </summary>
        public void Run()
        {
            byte[] received = new byte[0];
            byte[] buffer = new byte[8192];
            try
            {
                while (false == closed)
                {
                    int size = socket.Receive(buffer);
                    if (0 == size)
                    {
                        break;
                    }
                    int old = received.Length;
                    Array.Resize(ref received, old + size);
                    Array.Copy(buffer, 0, received, old, size);
                    int offset = 0;
                    while (received.Length - offset >= Header.Size)
                    {
                        Header header = Header.Parse(received, offset);
                        if ((ulong)(received.Length - offset - Header.Size) < header.Length)
                        {
                            break;
                        }
                        byte[] body = new byte[header.Length];
                        Array.Copy(received, offset + Header.Size, body, 0, body.Length);
                        offset += Header.Size + body.Length;
                        server.Dispatch(this, new Reader(new Message(header.Code, body)));
                    }
                    received = received[offset..];
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Close();
            server.Closed(this);
        }
    }
}
