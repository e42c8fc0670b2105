// Stands in for the game's login server: the requests of Logic.NPerform.NLogin, answered as the
// client's login states (CN_IdLogin.Logining, QA_Away.Away) and Logic.NProtocol.NState.NLogin read them.
using System;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Login;

namespace GameServer.Parts
{
    public class Login : IPart
    {
        private World world;

        public void Register(Server server)
        {
            world = server.World;
            server.Login(Code.CN_IdLogin, CN_IdLogin);
            server.Login(Code.CN_DevLogin, CN_DevLogin);
            server.Login(Code.CN_Validate, CN_Validate);
            server.Login(Code.CN_GroupList, CN_GroupList);
            server.Login(Code.CN_ChannelList, CN_ChannelList);
            server.Login(Code.QA_Away, QA_Away);
            server.Login(Code.CN_AwayDevelop, CN_AwayDevelop);
            server.Login(Code.QA_Logout, QA_Logout);
        }

        /// <summary>
        /// The groups as Logic.NFeature.GameServer.DeserializeGroup reads them; the show, inspect
        /// and new flags only from protocol version 2 on.
        /// </summary>
        public static void WriteGroup(Writer writer, World.Group group, ushort version)
        {
            writer.Write(group.Index);
            if (2 <= version)
            {
                writer.Write(group.Show);
                writer.Write(group.Inspect);
                writer.Write(group.NewMark);
            }
            writer.Write((uint)group.ChannelList.Count);
            foreach (World.Channel channel in group.ChannelList)
            {
                writer.Write(channel.InfraIndex);
                writer.Write(channel.ChannelIndex);
                writer.Write(channel.MaxConnection);
                writer.Write(channel.Connection);
                if (2 <= version)
                {
                    // A channel shows, is inspected and is new as its group.
                    writer.Write(group.Show);
                    writer.Write(group.Inspect);
                    writer.Write(group.NewMark);
                }
                writer.Write(channel.Alive);
            }
        }

        private void writeGroupList(Writer writer, ushort version)
        {
            writer.Write((uint)world.GroupTree.Count);
            foreach (World.Group group in world.GroupTree.Values)
            {
                WriteGroup(writer, group, version);
            }
        }

        /// <summary>
        /// The login of an account by its ID (created at its first login): the accepted client
        /// versions are those of the client's own version list.
        /// </summary>
        private string login(Session session, string clientVersion, string id, string accountNo, ushort version)
        {
            System.Version parsed;
            if (false == System.Version.TryParse(clientVersion, out parsed) || null == ClientLogic.NXml.Version.GetData(parsed))
            {
                return session.Refuse(Code.SN_Login, World.ErrorUnknown, "client version " + clientVersion + " is not served");
            }
            if (string.IsNullOrEmpty(id))
            {
                return session.Refuse(Code.SN_Login, World.ErrorUnknown, "no login ID");
            }
            Account account;
            if (false == world.AccountTree.TryGetValue(id, out account))
            {
                account = new Account();
                account.ID = id;
                account.AccountNo = accountNo;
                account.SlotCount = (byte)Logic.NConfig.Static.NLogic.Lobby.DefaultCharacterSlotCount;
                world.AccountTree.Add(id, account);
            }
            else if (false == string.IsNullOrEmpty(account.AccountNo) && false == string.IsNullOrEmpty(accountNo) && account.AccountNo != accountNo)
            {
                return session.Refuse(Code.SN_Login, World.ErrorUnknown, id + " belongs to another account number");
            }
            session.Account = account;
            session.Version = version;
            session.ValidateKey = world.NewKey();

            Writer writer = Session.Ack(Code.SN_Login);
            writer.Write(ClientLogic.NXml.Version.LatestVersion.ToString());
            writeGroupList(writer, version);
            writer.Write(session.ValidateKey);
            writer.Write(DateTime.Now);
            session.Send(writer);
            return string.Format("{0} logged in, {1} groups", id, world.GroupTree.Count);
        }

        private string CN_IdLogin(Session session, Reader reader)
        {
            string clientVersion = reader.ReadString();
            string id = reader.ReadString();
            string accountNo = reader.ReadString();
            string auth = reader.ReadString();
            ushort version;
            reader.Read(out version);
            byte osType, marketType;
            reader.Read(out osType);
            reader.Read(out marketType);
            string country = reader.ReadString();
            string locale = reader.ReadString();
            string assetBundleVersion = reader.ReadString();
            return login(session, clientVersion, id, accountNo, version);
        }

        private string CN_DevLogin(Session session, Reader reader)
        {
            string clientVersion = reader.ReadString();
            string id = reader.ReadString();
            bool toy;
            reader.Read(out toy);
            ushort version;
            reader.Read(out version);
            return login(session, clientVersion, id, null, version);
        }

        /// <summary>
        /// The client sends the key it got with the login plus its own hash (0 in a Develop build).
        /// </summary>
        private string CN_Validate(Session session, Reader reader)
        {
            int value = reader.ReadInt();
            return "hash " + unchecked(value - session.ValidateKey);
        }

        private string CN_GroupList(Session session, Reader reader)
        {
            Writer writer = new Writer(Code.SN_GroupList);
            writeGroupList(writer, session.Version);
            session.Send(writer);
            return world.GroupTree.Count + " groups";
        }

        private string CN_ChannelList(Session session, Reader reader)
        {
            ushort groupIndex;
            reader.Read(out groupIndex);
            World.Group group;
            if (false == world.GroupTree.TryGetValue(groupIndex, out group))
            {
                return "no group " + groupIndex;
            }
            Writer writer = new Writer(Code.SN_ChannelList);
            WriteGroup(writer, group, session.Version);
            session.Send(writer);
            return string.Format("group {0}, {1} channels", groupIndex, group.ChannelList.Count);
        }

        /// <summary>
        /// Grants the move to a channel's game server: the ticket that the client's join hands back.
        /// </summary>
        private string away(Session session, World.Channel channel, string what)
        {
            if (null == session.Account)
            {
                return session.Refuse(Code.QA_Away, World.ErrorUnknown, "not logged in");
            }
            if (null == channel || false == channel.Alive || channel.Connection >= channel.MaxConnection)
            {
                return session.Refuse(Code.QA_Away, World.ErrorUnknown, "no open channel in " + what);
            }
            World.Ticket ticket = world.Issue(session.Account, channel);
            Writer writer = Session.Ack(Code.QA_Away);
            writer.Write(ticket.HandleKey);
            writer.Write(ticket.HandleFrame);
            writer.Write(ticket.Otp);
            writer.Write(World.LoginInfraIndex);
            writer.Write(world.GameIP);
            writer.Write((ushort)world.GamePort);
            writer.Write(channel.InfraIndex);
            session.Send(writer);
            return string.Format("{0} to group {1} channel {2} at {3}:{4}", session.Account.ID, channel.Group.Index, channel.ChannelIndex, world.GameIP, world.GamePort);
        }

        private string QA_Away(Session session, Reader reader)
        {
            ushort groupIndex;
            reader.Read(out groupIndex);
            World.Group group;
            World.Channel channel = null;
            if (world.GroupTree.TryGetValue(groupIndex, out group))
            {
                foreach (World.Channel each in group.ChannelList)
                {
                    if (each.Alive && (null == channel || each.Connection < channel.Connection))
                    {
                        channel = each;
                    }
                }
            }
            return away(session, channel, "group " + groupIndex);
        }

        private string CN_AwayDevelop(Session session, Reader reader)
        {
            ushort infraIndex;
            reader.Read(out infraIndex);
            return away(session, world.SearchChannel(infraIndex), "infra " + infraIndex);
        }

        private string QA_Logout(Session session, Reader reader)
        {
            session.Send(new Writer(Code.QA_Logout));
            string id = (null == session.Account) ? "nobody" : session.Account.ID;
            if (null != session.Account)
            {
                session.Account.LastLogoutTime = DateTime.Now;
                session.Account = null;
            }
            return id + " logged out";
        }
    }
}
