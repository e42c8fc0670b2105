// Stands in for the game's login and game servers: the listeners, and the tables of request handlers
// that the parts (one a protocol folder, Parts/*.cs) fill by request code.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Swift.Infra.Network.Packet;

namespace GameServer
{
    /// <summary>
    /// Answers one request; the text it returns is printed on the request's line.
    /// </summary>
    public delegate string Handler(Session session, Reader reader);

    /// <summary>
    /// One part of the server, for one protocol folder of the client (NLogin, NRun.NJoin,
    /// NRun.NWorld, ...): it puts its handlers into the server's tables. Every class of this program
    /// that implements it is registered at the start, so a new part is one new file.
    /// </summary>
    public interface IPart
    {
        void Register(Server server);
    }

    public enum EKind
    {
        Login,
        Game,
    }

    public class Server
    {
        private Dictionary<EKind, Dictionary<uint, Handler>> handlerTree = new Dictionary<EKind, Dictionary<uint, Handler>>();
        private List<Action<Session>> closeList = new List<Action<Session>>();
        private List<Func<Session, uint, string>> afterList = new List<Func<Session, uint, string>>();
        private List<Action<Session>> joinFieldList = new List<Action<Session>>();
        private List<Func<Session, string>> finishNavigateList = new List<Func<Session, string>>();
        private List<Session> sessionList = new List<Session>();
        private List<IPart> partList = new List<IPart>();

        public Server(World world)
        {
            World = world;
            handlerTree.Add(EKind.Login, new Dictionary<uint, Handler>());
            handlerTree.Add(EKind.Game, new Dictionary<uint, Handler>());
            foreach (Type type in typeof(Server).Assembly.GetTypes())
            {
                if (typeof(IPart).IsAssignableFrom(type) && type.IsClass && false == type.IsAbstract)
                {
                    IPart part = (IPart)Activator.CreateInstance(type);
                    partList.Add(part);
                    part.Register(this);
                }
            }
        }

        public World World { get; private set; }

        /// <summary>
        /// The part of that kind, for a part that answers as another would.
        /// </summary>
        public T Part<T>() where T : IPart
        {
            return (T)partList.Find(part => part is T);
        }

        /// <summary>
        /// The sessions of one kind that are open, for the parts that answer several clients.
        /// </summary>
        public List<Session> Sessions(EKind kind)
        {
            return sessionList.FindAll(session => session.Kind == kind);
        }

        /// <summary>
        /// A request the login server takes.
        /// </summary>
        public void Login(uint code, Handler handler)
        {
            handlerTree[EKind.Login].Add(code, handler);
        }

        /// <summary>
        /// A request the game server takes.
        /// </summary>
        public void Game(uint code, Handler handler)
        {
            handlerTree[EKind.Game].Add(code, handler);
        }

        /// <summary>
        /// Called for each session that ends, before it leaves the list.
        /// </summary>
        public void OnClose(Action<Session> callback)
        {
            closeList.Add(callback);
        }

        /// <summary>
        /// Called for each character that joins the field, once its client has the user.
        /// </summary>
        public void OnJoinField(Action<Session> callback)
        {
            joinFieldList.Add(callback);
        }

        internal void JoinedField(Session session)
        {
            foreach (Action<Session> callback in joinFieldList)
            {
                callback(session);
            }
        }

        /// <summary>
        /// Called for each character whose navigation ends (SN_FinishNavigate sent); a text it
        /// returns goes on the navigation's line.
        /// </summary>
        public void OnFinishNavigate(Func<Session, string> callback)
        {
            finishNavigateList.Add(callback);
        }

        internal string FinishedNavigate(Session session)
        {
            return string.Concat(finishNavigateList.ConvertAll(callback => callback(session)));
        }

        /// <summary>
        /// Listens on address:port for clients of that kind; returns the port (a free one for 0).
        /// </summary>
        public int Listen(EKind kind, string address, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine(string.Format("{0} server listens on {1}:{2}", kind, address, port));
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    Socket socket = listener.AcceptSocket();
                    Session session = new Session(this, kind, socket);
                    lock (this)
                    {
                        sessionList.Add(session);
                    }
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return port;
        }

        /// <summary>
        /// Runs the handler of one request under the server's lock and prints its line.
        /// </summary>
        internal void Dispatch(Session session, Reader reader)
        {
            lock (this)
            {
                Handler handler;
                if (false == handlerTree[session.Kind].TryGetValue(reader.Code, out handler))
                {
                    Console.WriteLine(string.Format("{0} {1} 0x{2:X8}: no part takes it", session.Kind, session.Peer, reader.Code));
                    return;
                }
                string note = handler(session, reader);
                Console.WriteLine(string.Format("{0} {1} {2}{3}", session.Kind, session.Peer, handler.Method.Name, (null == note) ? string.Empty : ": " + note));
                foreach (Func<Session, uint, string> after in afterList)
                {
                    string text = after(session, reader.Code);
                    if (null != text)
                    {
                        Console.WriteLine(string.Format("{0} {1} {2}", session.Kind, session.Peer, text));
                    }
                }
            }
        }

        /// <summary>
        /// Called after each request that a part answered, with its code; a text it returns is
        /// printed on a line of its own (for the parts that follow what the others changed).
        /// </summary>
        public void OnAfter(Func<Session, uint, string> callback)
        {
            afterList.Add(callback);
        }

        internal void Closed(Session session)
        {
            lock (this)
            {
                foreach (Action<Session> callback in closeList)
                {
                    callback(session);
                }
                sessionList.Remove(session);
                Console.WriteLine(string.Format("{0} {1} closed", session.Kind, session.Peer));
            }
        }
    }
}
