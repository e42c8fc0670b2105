/*
 * Wraps one TCP socket as a channel that is driven by calling Update. The constructor resolves the
 * address and starts an asynchronous connect. Update turns the finished connect into OnBegin or
 * OnError, reads the bytes that have arrived into Reader objects on readerQueue, and hands the
 * channel to the receiver callback. Outgoing packets are encrypted in Post by the optional cipher
 * and then sent at once, parked in pendingList until OnBegin, or dropped once the socket is gone.
 * The socket field carries liveness: drop sets it to null, which makes Alive false and makes later
 * TryClose calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Swift.Infra.Network.Packet;

namespace Swift.Infra.Network
{
    /// <summary>
    /// One TCP connection, pumped by ManualFacade.Update on the caller's thread. Besides the
    /// server's packets, Read hands out the channel's own events as packets without a body:
    /// Opened when the connection is made, OpenFailed when it cannot be, Closed when it ends.
    /// </summary>
    public class Channel : IChannel
    {
        public const uint Opened = 128;
        public const uint Closed = 129;
        public const uint OpenFailed = 192;

        /// <summary>
        /// This becomes null after drop, whether the connect failed or the channel closed. Alive
        /// and TryClose test only this field.
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Holds the pending ConnectAsync task. Update sets it to null before handling the result,
        /// so OnBegin or OnError runs only once.
        /// </summary>
        private Task connecting;
        private ICipher cipher;
        /// <summary>
        /// True only from OnBegin until OnClose. It decides whether OnError means a failed open or
        /// a lost connection, and whether Post sends or queues.
        /// </summary>
        private bool open;
        /// <summary>
        /// Holds bytes received without a cipher that do not yet make a whole packet. split keeps
        /// only this tail.
        /// </summary>
        private byte[] received = new byte[0];
        private Queue<Reader> readerQueue = new Queue<Reader>();
        /// <summary>
        /// Holds packets already encrypted by Post while the connect is still pending, in the order
        /// they were posted.
        /// </summary>
        private List<byte[]> pendingList = new List<byte[]>();
        private OnMessage callback;
        private ISynchronizeInvoke component;

        public Channel(string ip, int port, ICipher cipher)
        {
            this.cipher = cipher;
            TryConnectStartTick = Clock.Ticker.TickCount;
            try
            {
                IPAddress address;
                // An IP literal is used as it is. Anything else is looked up by DNS and the first
                // address of the returned array is taken.
                if (false == IPAddress.TryParse(ip, out address))
                {
                    address = Dns.GetHostAddresses(ip)[0];
                }
                IPEndPoint = new IPEndPoint(address, port);
                socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // ConnectAsync only starts the connect; Update picks up its result.
                connecting = socket.ConnectAsync(IPEndPoint);
            }
            catch (SocketException e)
            {
                // The error arrives before open is set, so OnError ends the channel as OpenFailed,
                // and drop does nothing if the socket was never created.
                OnError((int)e.SocketErrorCode);
            }
        }

        public ulong Tick
        {
            get { return (ulong)Environment.TickCount64; }
        }

        /// <summary>
        /// Both ticks are read from Clock.Ticker: the start when the channel is built, the end when
        /// the connect succeeds or first fails. Their difference is how long the attempt took.
        /// </summary>
        public long TryConnectStartTick { get; private set; }
        public long TryConnectEndTick { get; private set; }
        public IPEndPoint IPEndPoint { get; private set; }

        /// <summary>
        /// False once the channel is closed or failed to open; the facade then stops pumping it.
        /// </summary>
        public bool Alive
        {
            get { return null != socket; }
        }

        public void OnBegin()
        {
            // Called once by Update when the connect succeeds. The socket is made non-blocking
            // here, which is why send has to handle WouldBlock.
            TryConnectEndTick = Clock.Ticker.TickCount;
            open = true;
            socket.Blocking = false;
            // Opened is queued before any received data, because receive only runs after open is
            // set.
            enqueue(new Message(Opened, new byte[0]));
            foreach (byte[] packet in pendingList)
            {
                send(packet);
            }
            pendingList.Clear();
        }

        /// <summary>
        /// Before the connection is made the error means it could not be (OpenFailed); after,
        /// the connection is closed.
        /// </summary>
        public void OnError(int error)
        {
            Trace.WriteLine(string.Format("Channel {0} error {1}", IPEndPoint, error));
            if (open)
            {
                TryClose("Channel.OnError " + error);
                return;
            }
            // Before open, the end tick records when the attempt failed. OpenFailed is queued even
            // when there was no socket to close.
            TryConnectEndTick = Clock.Ticker.TickCount;
            drop();
            enqueue(new Message(OpenFailed, new byte[0]));
        }

        public void OnClose()
        {
            // Unlike TryClose, this does not check the socket first, so every call queues another
            // Closed. receive calls it directly when the peer has shut down.
            open = false;
            drop();
            enqueue(new Message(Closed, new byte[0]));
        }

        public void TryClose(string caller)
        {
            // An already dropped channel returns here, so closing twice queues a single Closed.
            if (null == socket)
            {
                return;
            }
            Trace.WriteLine(string.Format("Channel {0} close : {1}", IPEndPoint, caller));
            OnClose();
        }

        /// <summary>
        /// Packets posted before the connection is made go out when it is.
        /// </summary>
        public void Post(Writer packetWriter)
        {
            byte[] packet = packetWriter.ToArray();
            if (null != cipher)
            {
                // The cipher encrypts the array in place and returns the new length, and the
                // packet is cut or grown to that length before it is sent or queued.
                Array.Resize(ref packet, cipher.Encrypt(packetWriter.Header, packet, packet.Length));
            }
            if (open)
            {
                send(packet);
            }
            else if (null != socket)
            {
                pendingList.Add(packet);
            }
            else
            {
                Trace.WriteLine(string.Format("Channel {0} closed, packet {1} dropped", IPEndPoint, ManualFacade.NameOf(packetWriter.Code)));
            }
        }

        public Reader Read()
        {
            // Returns null when nothing is waiting, so a receiver reads until it gets null to
            // empty the queue.
            return (readerQueue.Count > 0) ? readerQueue.Dequeue() : null;
        }

        public void SetReceiver(OnMessage callback, ISynchronizeInvoke component)
        {
            this.callback = callback;
            this.component = component;
        }

        /// <summary>
        /// Completes the connect, takes in what has arrived, and calls the receiver when packets
        /// wait to be read.
        /// </summary>
        public void Update()
        {
            if (null != connecting && connecting.IsCompleted)
            {
                Task done = connecting;
                connecting = null;
                if (done.IsFaulted)
                {
                    // A faulted task wraps the socket error. Any other inner exception is reported
                    // as SocketError.SocketError.
                    SocketException e = done.Exception.InnerException as SocketException;
                    OnError((null != e) ? (int)e.SocketErrorCode : (int)SocketError.SocketError);
                }
                else
                {
                    OnBegin();
                }
            }
            if (open)
            {
                receive();
            }
            // The callback runs on every Update while the queue is not empty, so packets left
            // unread cause another call next time.
            if (null == callback || 0 == readerQueue.Count)
            {
                return;
            }
            if (null != component && component.InvokeRequired)
            {
                // BeginInvoke queues the call on the component's thread and returns without
                // waiting for it.
                component.BeginInvoke(callback, new object[] { this });
            }
            else
            {
                callback(this);
            }
        }

        private void receive()
        {
            // Each read can return part of a packet or several packets at once; split sorts them
            // out.
            byte[] buffer = new byte[8192];
            try
            {
                while (open && socket.Available > 0)
                {
                    int size = socket.Receive(buffer);
                    if (null != cipher)
                    {
                        // With a cipher, Decrypt returns whole messages itself, and received is
                        // left unused.
                        foreach (Message message in cipher.Decrypt(buffer, size))
                        {
                            enqueue(message);
                        }
                        continue;
                    }
                    int old = received.Length;
                    Array.Resize(ref received, old + size);
                    Array.Copy(buffer, 0, received, old, size);
                    split();
                }
                // Readable with nothing to read: the other side has closed.
                if (open && socket.Poll(0, SelectMode.SelectRead) && 0 == socket.Available)
                {
                    OnClose();
                }
            }
            catch (SocketException e)
            {
                OnError((int)e.SocketErrorCode);
            }
        }

        /// <summary>
        /// Takes every whole packet off the front of the received bytes.
        /// </summary>
        private void split()
        {
            int offset = 0;
            while (received.Length - offset >= Header.Size)
            {
                Header header = Header.Parse(received, offset);
                // Stops without consuming anything when a header's body has not fully arrived;
                // that header is parsed again after the next receive.
                if ((ulong)(received.Length - offset - Header.Size) < header.Length)
                {
                    break;
                }
                byte[] body = new byte[header.Length];
                Array.Copy(received, offset + Header.Size, body, 0, body.Length);
                offset += Header.Size + body.Length;
                enqueue(new Message(header.Code, body));
            }
            // For example, when the bytes hold one whole packet and then 3 bytes of the next, the
            // first is queued and only those 3 bytes are kept, copied into a new array.
            received = received[offset..];
        }

        private void send(byte[] packet)
        {
            try
            {
                int sent = 0;
                while (sent < packet.Length)
                {
                    try
                    {
                        // On the non-blocking socket, Send may take only part of the packet, so
                        // the loop resumes from the count already sent.
                        sent += socket.Send(packet, sent, packet.Length - sent, SocketFlags.None);
                    }
                    catch (SocketException e) when (e.SocketErrorCode == SocketError.WouldBlock)
                    {
                        // Poll(-1) blocks the calling thread until the socket can be written
                        // again.
                        socket.Poll(-1, SelectMode.SelectWrite);
                    }
                }
            }
            catch (SocketException e)
            {
                // Any other socket error goes to OnError, which closes an open channel.
                OnError((int)e.SocketErrorCode);
            }
        }

        private void enqueue(Message message)
        {
            readerQueue.Enqueue(new Reader(message));
        }

        private void drop()
        {
            if (null == socket)
            {
                return;
            }
            socket.Close();
            socket = null;
            connecting = null;
            // Packets posted while a connect was pending are discarded here, whether the connect
            // failed or the channel closed.
            pendingList.Clear();
        }
    }
}
