using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Swift.Infra.Network
{
    /// <summary>
    /// The network facade that is pumped by hand: nothing happens on its channels between two
    /// Update calls, so packets are read on the thread that calls Update.
    /// </summary>
    public class ManualFacade : IFacade
    {
        private static Dictionary<uint, string> codeNames = new Dictionary<uint, string>();
        private List<Channel> channelList = new List<Channel>();

        /// <summary>
        /// The cipher TryConnectEx uses for encrypted channels; none unless one is set.
        /// </summary>
        public ICipher Cipher { get; set; }

        /// <summary>
        /// Reads the packet codes of a protocol assembly for the log: under the class
        /// rootClassName, each nested class's field codeFieldName names its code.
        /// </summary>
        public void Load(string dllFileName, string rootClassName, string codeFieldName)
        {
            Type root = Assembly.LoadFrom(dllFileName).GetType(rootClassName, true);
            Queue<Type> typeQueue = new Queue<Type>(root.GetNestedTypes());
            while (typeQueue.Count > 0)
            {
                Type type = typeQueue.Dequeue();
                foreach (Type nested in type.GetNestedTypes())
                {
                    typeQueue.Enqueue(nested);
                }
                FieldInfo field = type.GetField(codeFieldName, BindingFlags.Public | BindingFlags.Static);
                if (null != field && field.FieldType == typeof(uint))
                {
                    codeNames[(uint)field.GetValue(null)] = type.FullName;
                }
            }
        }

        /// <summary>
        /// The name Load found for a code, else the code in hex.
        /// </summary>
        public static string NameOf(uint code)
        {
            string name;
            return codeNames.TryGetValue(code, out name) ? name : code.ToString("X");
        }

        public IChannel TryConnect(string ip, int port)
        {
            return connect(new Channel(ip, port, null));
        }

        public IChannel TryConnect(string ip, int port, OnMessage callback, ISynchronizeInvoke component)
        {
            Channel channel = new Channel(ip, port, null);
            channel.SetReceiver(callback, component);
            return connect(channel);
        }

        /// <summary>
        /// An encrypted channel runs its packets through Cipher; a handshake first initializes
        /// Cipher with the address.
        /// </summary>
        public IChannel TryConnectEx(string ip, int port, bool handshake, bool encrypt)
        {
            if (handshake)
            {
                Cipher.Initialize(new object[] { ip, port });
            }
            return connect(new Channel(ip, port, encrypt ? Cipher : null));
        }

        public void TryDisconnect(IChannel channel, string caller)
        {
            channel.TryClose(caller);
        }

        /// <summary>
        /// Closes every channel; their Closed packets are still there to be read.
        /// </summary>
        public void Terminate()
        {
            foreach (Channel channel in channelList)
            {
                channel.TryClose("ManualFacade.Terminate");
            }
            channelList.Clear();
        }

        public void Update()
        {
            foreach (Channel channel in channelList.ToArray())
            {
                channel.Update();
            }
            channelList.RemoveAll(channel => false == channel.Alive);
        }

        private IChannel connect(Channel channel)
        {
            channelList.Add(channel);
            return channel;
        }
    }
}
