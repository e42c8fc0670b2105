/*
 * Tracks the server's channel layout as groups of channels, plus the channel the client is
 * currently connected to. Channels are indexed twice: per group in Group.ChannelTree, and globally
 * by infra index in channelTree. The deserialize methods keep both maps in step. Deserialize
 * rebuilds everything from a packet, while DeserializeGroup can refresh a single group in place,
 * reusing existing Channel objects and dropping channels the packet no longer lists. Open selects
 * the connected channel, or builds one group and channel when none exists, and Serialize reports
 * totals and per-channel data as XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;
using Swift.Infra.Network.Packet;
using b8 = System.Boolean;
using u2 = System.UInt16;
using i4 = System.Int32;
using u4 = System.UInt32;

namespace Logic.NFeature
{
    public class GameServer
    {
        #region Private Member

        /// <summary>
        /// Set by Open and cleared by Close. ClearList and Deserialize empty the maps without
        /// touching this field, so it can still reference a channel that is no longer listed.
        /// </summary>
        private Channel connectedChannel = null;

        private List<Group> tempList = new List<Group>();

        private Dictionary<u2, Group> groupTree = new Dictionary<u2, Group>();

        /// <summary>
        /// Global map from infra index to channel across all groups; the same Channel objects also
        /// sit in their group's ChannelTree.
        /// </summary>
        private Dictionary<u2, Channel> channelTree = new Dictionary<u2, Channel>();

        private TLocalActive localActive = new TLocalActive();

        #endregion

        public GameServer()
        {
        }

        public class Channel
        {
            ushort infraIndex;

            ushort channelIndex;

            int maxConnection;

            int connection;

            bool showChannel;

            bool inspect;

            bool newMark;

            bool alive;

            Group group;

            /// <summary>
            /// This public constructor leaves inspect at false; only the internal overload, which
            /// DeserializeGroup uses, sets it.
            /// </summary>
            public Channel(ushort infraIndex, ushort channelIndex, int maxConnection, int connection, bool alive, Group group, bool showChannel, bool newMark)
            {
                this.infraIndex = infraIndex;
                this.channelIndex = channelIndex;
                this.maxConnection = maxConnection;
                this.connection = connection;
                this.alive = alive;
                this.showChannel = showChannel;
                this.newMark = newMark;
                this.group = group;
            }

            internal Channel(ushort infraIndex, ushort channelIndex, int maxConnection, int connection, bool alive, Group group, bool showChannel, bool inspect, bool newMark)
                : this(infraIndex, channelIndex, maxConnection, connection, alive, group, showChannel, newMark)
            {
                this.inspect = inspect;
            }

            public ushort InfraIndex { get { return this.infraIndex; } }

            public ushort ChannelIndex { get { return this.channelIndex; } }

            public int MaxConnection { get { return this.maxConnection; } }

            public int Connection { get { return this.connection; } }

            public bool ShowChannel { get { return this.showChannel;} }

            public bool Inspect { get { return this.inspect; } }

            public bool NewMark { get { return this.newMark; } }

            public bool Alive { get { return this.alive; } }

            public Group Group
            {
                get
                {
                    return group;
                }
                set
                {
                    group = value;
                }
            }

            /// <summary>
            /// Updates only the counts and the alive flag; the show, inspect and new-mark flags
            /// keep the values given at construction.
            /// </summary>
            public void Refresh(int maxConnection, int connection, bool alive)
            {
                this.connection = connection;
                this.maxConnection = maxConnection;
                this.alive = alive;
            }
        }

        public class Group
        {
            ushort index;

            Dictionary<u2, Channel> channelTree = new Dictionary<u2, Channel>();

            public Group(ushort index)
            {
                this.index = index;
            }

            public u2 Index { get { return this.index; } }

            public Dictionary<u2, Channel> ChannelTree
            {
                get { return this.channelTree; }
            }

            /// <summary>
            /// Sum over the group's alive channels, recomputed by DeserializeGroup.
            /// </summary>
            public int MaxConnection
            {
                get;
                set;
            }

            public int Connection
            {
                get;
                set;
            }


            public bool IsShow
            {
                get;
                set;
            }

            public bool IsInspect
            {
                get;
                set;
            }

            public bool IsNewMark
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The constructor sets Active to true; the other properties keep their defaults until they
        /// are set.
        /// </summary>
        public class TLocalActive
        {
            public bool Active
            {
                get;
                set;
            }

            public bool ExitClient
            {
                get;
                set;
            }

            public DateTime KickTime
            {
                get;
                set;
            }

            public string NoticeCode
            {
                get;
                set;
            }

            public TLocalActive()
            {
                this.Active = true;
            }
        }

        public interface IAwayCallback
        {
            void OnChannelAway();
        }

        public List<Group> TempList
        {
            get { return this.tempList; }
        }

        public Dictionary<u2, Group> GroupTree
        {
            get { return this.groupTree; }
        }

        public Channel ConnectedChannel
        {
            get { return this.connectedChannel; }
        }

        public TLocalActive LocalActive
        {
            get { return this.localActive; }
        }

        public IAwayCallback AwayCallback
        {
            get;
            set;
        }

        /// <summary>
        /// Expects infraIndex to already be in channelTree. When it is not, the assertion fires and
        /// TryGetValue leaves connectedChannel null.
        /// </summary>
        public void Open(u2 infraIndex)
        {
            b8 flag;
            flag = this.channelTree.TryGetValue(infraIndex, out this.connectedChannel);
            Trace.Assert(true == flag);
            Logic.NSystem.Static.Trace.WriteLine("GameServer Open : " + infraIndex);
        }

        /// <summary>
        /// Reuses an existing channel when infraIndex is already known. Otherwise it creates a new
        /// group holding one alive, visible channel with connection and max connection of 1,
        /// registers the channel in both maps and connects to it. groupIndex must not already be in
        /// groupTree, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void Open(u2 infraIndex, u2 channelIndex, u2 groupIndex)
        {
            b8 flag;
            flag = this.channelTree.TryGetValue(infraIndex, out this.connectedChannel);
            if (flag == true)
            {
                return;
            }

            Group group = new Group(groupIndex);
            this.groupTree.Add(groupIndex, group);

            const bool alive = true;
            const bool showChannel = true;
            const bool newMark = true;
            Channel channel = new Channel(infraIndex, channelIndex, 1, 1, alive, group, showChannel, newMark);
            this.channelTree.Add(channel.InfraIndex, channel);
            group.ChannelTree.Add(channel.InfraIndex, channel);
            this.connectedChannel = channel;

            Logic.NSystem.Static.Trace.WriteLine("GameServer Open : " + infraIndex + " / ChannelIndex : " + channelIndex + " / GroupIndex : " + groupIndex);
        }

        public void Close()
        {
            this.connectedChannel = null;
        }

        public void ClearList()
        {
            this.tempList.Clear();
            this.groupTree.Clear();
            this.channelTree.Clear();
        }

        /// <summary>
        /// Empties all three maps first, so every group read here is new: DeserializeGroup finds
        /// nothing to reuse, and each returned group is then registered under its index. A repeated
        /// group index in one packet makes groupTree.Add throw.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            b8 success = true;
            this.tempList.Clear();
            this.groupTree.Clear();
            this.channelTree.Clear();

            bool flag;
            u4 count;
            flag = reader.Read(out count);
            Trace.Assert(success == flag);
            for (uint i = 0U; i < count; ++i)
            {
                Group group = DeserializeGroup(reader);
                this.groupTree.Add(group.Index, group);
            }
        }

        /// <summary>
        /// Reads one group and merges it with the existing group of the same index, if there is
        /// one. It resets the totals and flags, reads the flags only when Static.Entity.Version is
        /// at least 2, and then reads each channel. The caller must put the returned group into
        /// groupTree, because this method does not.
        /// </summary>
        public Group DeserializeGroup(AReader reader)
        {
            b8 success = true;

            bool flag;
            u2 groupIndex;
            flag = reader.Read(out groupIndex);
            Trace.Assert(success == flag);

            Group group = null;
            if (false == this.groupTree.TryGetValue(groupIndex, out group))
            {
                group = new Group(groupIndex);
            }

            group.Connection = 0;
            group.MaxConnection = 0;
            group.IsShow = false;
            group.IsInspect = true;
            group.IsNewMark = false;
            // Older versions carry no group flags, so the defaults set above remain: hidden, under
            // inspection and without a new mark.
            if (2 <= Static.Entity.Version)
            {
                b8 show = false;
                b8 inspect = true;
                b8 newMark = false;
                flag = reader.Read(out show);
                flag = reader.Read(out inspect);
                flag = reader.Read(out newMark);
                group.IsShow = show;
                group.IsInspect = inspect;
                group.IsNewMark = newMark;
            }
            
            u4 channelCount;
            flag = reader.Read(out channelCount);

            List<Channel> list = new List<Channel>();
            for (uint i = 0U; i < channelCount; ++i)
            {
                u2 infraIndex, channelIndex;
                i4 maxConnection, connection;
                
                b8 showChannel = false;
                b8 inspect = true;
                b8 unew = false;
                flag = reader.Read(out infraIndex);
                flag = reader.Read(out channelIndex);
                flag = reader.Read(out maxConnection);
                flag = reader.Read(out connection);
                if (2 <= Static.Entity.Version)
                {
                    flag = reader.Read(out showChannel);
                    flag = reader.Read(out inspect);
                    flag = reader.Read(out unew);
                }
                
                b8 alive;
                flag = reader.Read(out alive);
                Trace.Assert(success == flag);

                Channel channel;
                // A channel already in this group is refreshed and taken out of the group's map.
                // Whatever remains in that map after the loop is a channel the packet did not
                // list.
                if (false == group.ChannelTree.TryGetValue(infraIndex, out channel))
                {
                    // New channels are added to the global map. If another group already holds the
                    // same infra index, Add throws and the failure is logged. The global map then
                    // keeps the earlier channel, while this group still receives the new one.
                    channel = new Channel(infraIndex, channelIndex, maxConnection, connection, alive, group, showChannel, inspect, unew);

                    try
                    {
                        this.channelTree.Add(channel.InfraIndex, channel);
                    }
                    catch (Exception E)
                    {
                        Trace.Breadcrumb("failed to this.channelTree.Add");
                        Trace.Exception(E);
                    }
                }
                else
                {
                    channel.Refresh(maxConnection, connection, alive);
                    group.ChannelTree.Remove(infraIndex);
                }

                list.Add(channel);

                // Dead channels stay listed but are left out of the group totals. For channels
                // alive at 10/100, dead at 5/50 and alive at 3/100, the group ends with Connection
                // 13 and MaxConnection 200.
                if (!channel.Alive)
                {
                    continue;
                }

                group.Connection += channel.Connection;
                group.MaxConnection += channel.MaxConnection;
            }

            // Channels still in the group's map were not in this packet, so they are removed from
            // the global map. The group map is then rebuilt from the list in packet order.
            foreach (var item in group.ChannelTree)
            {
                this.channelTree.Remove(item.Key);
            }

            group.ChannelTree.Clear();

            foreach (var item in list)
            {
                // A packet that lists the same infra index twice is logged here; the second Add
                // then throws and is caught, so the first entry is kept.
                if (group.ChannelTree.ContainsKey(item.InfraIndex))
                {
                    Trace.Breadcrumb(("channel.InfraIndex " + item.InfraIndex) + " is alread exist.");
                }

                try
                {
                    group.ChannelTree.Add(item.InfraIndex, item);
                }
                catch (Exception E)
                {
                    Trace.Breadcrumb("failed to group.ChannelTree.Add");
                    Trace.Exception(E);
                }
            }

            list.Clear();
            return group;
        }

        /// <summary>
        /// First sums connection and max connection over all groups. It then writes those totals,
        /// followed by each group's values and flags, with each of its channels nested inside.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter)
        {
            int currentConnection = 0;
            int currentMaxConnection = 0;
            foreach (var group in this.GroupTree.Values)
            {
                currentConnection += group.Connection;
                currentMaxConnection += group.MaxConnection;
            }
            using (XmlFormatter xml = new XmlFormatter(xmlWriter, this, null))
            {
                xml.Write("CurrentConnection", currentConnection);
                xml.Write("CurrentMaxConnection", currentMaxConnection);
                foreach (var group in this.GroupTree.Values)
                {
                    using (XmlFormatter e2 = new XmlFormatter(xmlWriter, group, null))
                    {
                        e2.Write("groupIndex", group.Index);
                        e2.Write("groupConnection", group.Connection);
                        e2.Write("groupMaxConnection", group.MaxConnection);
                        e2.Write("groupShow", group.IsShow);
                        e2.Write("groupInspect", group.IsInspect);
                        e2.Write("groupNewMark", group.IsNewMark);
                        foreach (var item in group.ChannelTree)
                        {
                            using (XmlFormatter e3 = new XmlFormatter(xmlWriter, item.Value, null))
                            {
                                Channel channel = item.Value;
                                e3.Write("InfraIndex", channel.InfraIndex);
                                e3.Write("ChannelIndex", channel.ChannelIndex);
                                e3.Write("Connection", channel.Connection);
                                e3.Write("MaxConnection", channel.MaxConnection);
                                e3.Write("Alive", channel.Alive);
                                e3.Write("ShowChannel", channel.ShowChannel);
                                e3.Write("Inspect", channel.Inspect);
                                e3.Write("NewMark", channel.NewMark);
                            }
                        }
                    }
                }
            }
        }
    }
}
