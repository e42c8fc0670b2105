// Stands in for the game server's guild part (Logic.NProtocol.NState.NRun.NGuild): the guilds of the
// world, a character's guild (or none) sent as it joins the field, the recommended, newest, named and numbered guild
// searches with each guild's leader, the members' worlds for the road map and their level ups, the creation of a guild for the account's cristals (the
// GuildCondition sheet's Create.Cash), its creator its leader; a request to join, the leader's list of
// requests and acceptance, and a member's leaving. With the GuildReform content served (World.Contents)
// the guild is written in the reform's order (the join type as an int), created for money, and its
// members' daily attendance kept (the reward of the day before's for the GuildAttendanceRewardItem sheet's money), and its banquets created for the config's cristals (BanquetRequiredCash),
// one a day, each held for BanquetHourLength hours, a member's feast at it (the banquet NPC) for stamina once (the banquet's guild exp told), its host's view; a member is taken into the guild's agit (the condition's
// AgitPlaceCode place of a GuildAgit world); the members' notices written and read a page at a time (a writer's view too); the
// leader's appointment of a member as a sub leader (up to the condition's SubLeaderCount) or back; the
// guild buffs (GuildBuff sheet) learnt a level at a time for their cristals and used once their cool time
// has passed, a few times a day, casting the row's battle buff (GuildBuff.Code, NResult.SN_BuffEnter) on
// the members in the field for the row's TimeLength, ended (SN_BuffLeave) at the member's next request
// after it, and carried by the field join of a member who enters the field while it runs (Field's
// writeUser); every part's buff enters a character through its enterBuff, which ends the running buff of
// the same Buff Tag first. A guild whose join type takes anyone is joined at once (QA_NotRestrictJoin). The leader
// invites a character in no guild, who accepts (joins) or refuses. A member who enters or leaves the
// game is online or offline to the members who play.
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Guild;

namespace GameServer.Parts
{
    public class Guild : IPart
    {
        /// <summary>
        /// Grades as Logic.NFeature.Guild.Guilder.EGrade has them.
        /// </summary>
        private const int GradeLeader = 0;
        private const int GradeNormal = 1;
        private const int GradeSubLeader = 2;
        /// <summary>
        /// The error that a banquet is still held (GameGuild.OnBanquetCreatError offers the agit).
        /// </summary>
        private const uint ErrorBanquetHeld = 0x1003906C;
        private const int BanquetsADay = 1;
        /// <summary>
        /// The error of too few cristals for a guild buff (GameGuild.OnLearnBuffError).
        /// </summary>
        private const uint ErrorBuffCristal = 0x10039067;
        private const int BuffUsesADay = 3;

        private class Member
        {
            public Character Character;
            public int Grade;
            public int Point;
            public DateTime JoinTime;
        }

        private class Group
        {
            public ulong No;
            public string Name;
            public short Level = 1;
            public int Point;
            public int Mark;
            public string Description = string.Empty;
            public bool Joinable = true;
            /// <summary>
            /// The reform's join type (ConditionGroup.EJoinable: 0 joins at once, 1 asks the leader).
            /// </summary>
            public int JoinType = 1;
            public int JoinLevel = 1;
            public List<Member> Members = new List<Member>();
            /// <summary>
            /// Those asking to join, and since when.
            /// </summary>
            public Dictionary<Character, DateTime> Requests = new Dictionary<Character, DateTime>();
            public List<Attendance> Attendances = new List<Attendance>();
            public List<Banquet> Banquets = new List<Banquet>();
            public List<Notice> Notices = new List<Notice>();
            /// <summary>
            /// The buff levels learnt, by index, and since when; each one's uses today and the last.
            /// </summary>
            public Dictionary<int, DateTime> Buffs = new Dictionary<int, DateTime>();
            public Dictionary<int, List<DateTime>> BuffUses = new Dictionary<int, List<DateTime>>();
            /// <summary>
            /// The battle buffs running, by Buff index: their start and end tick.
            /// </summary>
            public Dictionary<ushort, Tuple<ulong, ulong>> Casts = new Dictionary<ushort, Tuple<ulong, ulong>>();
        }

        private class Notice
        {
            public long No;
            public Character Writer;
            public DateTime Time;
            public string Text;
        }

        private class Banquet
        {
            public long No;
            public Character Host;
            public DateTime Regist;
            public DateTime End;
            public DateTime Reset;
            /// <summary>
            /// The members who have feasted at it (its stamina once each).
            /// </summary>
            public List<Character> Guests = new List<Character>();
            /// <summary>
            /// The guild experience its feasts gave (the config's BanquetRewardGuildExp each).
            /// </summary>
            public int Exp;
        }

        private class Attendance
        {
            public ulong No;
            public Character Character;
            public DateTime Time;
            public bool Rewarded;
        }

        private Server server;
        private ulong lastNo;
        private ulong lastAttendanceNo;
        private long lastBanquetNo;
        private long lastNoticeNo;
        private readonly List<Group> groups = new List<Group>();
        // The character each session brought into the field, kept for its leaving.
        private readonly Dictionary<Session, Character> present = new Dictionary<Session, Character>();
        private readonly Dictionary<string, string> condition;
        private readonly Dictionary<short, int> maxGuilderCount = new Dictionary<short, int>();
        private readonly Dictionary<string, string> agitPlace = new Dictionary<string, string>();
        private readonly List<Dictionary<string, string>> buffRows;
        /// <summary>
        /// The attendance rewards (GuildAttendanceRewardItem sheet): the money for a day's attendance of at least so many.
        /// </summary>
        private readonly SortedDictionary<int, long> attendanceRewards = new SortedDictionary<int, long>();
        private readonly Dictionary<string, ushort> battleBuffIndex = new Dictionary<string, ushort>();
        /// <summary>
        /// The battle buffs cast on members: on whom, its handle, and until when.
        /// </summary>
        private readonly List<Tuple<Character, uint, DateTime>> casts = new List<Tuple<Character, uint, DateTime>>();
        /// <summary>
        /// The line of the guild buffs that the last field join carried, printed after its request.
        /// </summary>
        private string joinNote;
        /// <summary>
        /// The invitations: the one invited, the guild, and its inviter.
        /// </summary>
        private readonly List<Tuple<Character, Group, Session>> invites = new List<Tuple<Character, Group, Session>>();
        /// <summary>
        /// The level each member's guild was last told of, by character number.
        /// </summary>
        private readonly Dictionary<long, ushort> toldLevel = new Dictionary<long, ushort>();

        public Guild()
        {
            List<Dictionary<string, string>> rows = Sheet.Read("GuildCondition");
            condition = (0 < rows.Count) ? rows[0] : new Dictionary<string, string>();
            foreach (Dictionary<string, string> row in Sheet.Read("GuildLevel"))
            {
                maxGuilderCount[short.Parse(row["Index"])] = int.Parse(row["MaxGuilderCount"]);
            }
            buffRows = Sheet.Read("GuildBuff");
            foreach (Dictionary<string, string> row in Sheet.Read("GuildAttendanceRewardItem"))
            {
                attendanceRewards[int.Parse(row["Attendance"])] = long.Parse(row["Reward.Money"]);
            }
            foreach (Dictionary<string, string> row in Sheet.Read("Buff"))
            {
                battleBuffIndex[row["Code"]] = ushort.Parse(row["Index"]);
            }
            string agitCode;
            if (condition.TryGetValue("AgitPlaceCode", out agitCode))
            {
                agitPlace = Sheet.Read("Place").Find(row => row["Code"] == agitCode) ?? agitPlace;
            }
        }

        public void Register(Server server)
        {
            this.server = server;
            server.Game(Code.QA_Create, QA_Create);
            server.Game(Code.QA_SearchRecommend, QA_SearchRecommend);
            server.Game(Code.QA_SearchName, QA_SearchName);
            server.Game(Code.QA_SearchRanking, QA_SearchRanking);
            server.Game(Code.QA_CheckNotConnectLeader, QA_CheckNotConnectLeader);
            server.Game(Code.QA_ReadOfflineView, QA_ReadOfflineView);
            server.Game(Code.QA_RequestJoin, QA_RequestJoin);
            server.Game(Code.CN_JoinList, CN_JoinList);
            server.Game(Code.QA_ReadJoinView, QA_ReadJoinView);
            server.Game(Code.QA_AcceptJoin, QA_AcceptJoin);
            server.Game(Code.QA_Exit, QA_Exit);
            server.Game(Code.QA_Destroy, QA_Destroy);
            server.Game(Code.QA_ChangeDescription, QA_ChangeDescription);
            server.Game(Code.QA_ChangeCondition, QA_ChangeCondition);
            server.Game(Code.QA_ChangeMark, QA_ChangeMark);
            server.Game(Code.QA_ChangeLeader, QA_ChangeLeader);
            server.Game(Code.QA_GuildAttendance, QA_GuildAttendance);
            server.Game(Code.QA_BanquetCreate, QA_BanquetCreate);
            server.Game(Code.QA_EnterAgit, QA_EnterAgit);
            server.Game(Code.QA_WriteNotice, QA_WriteNotice);
            server.Game(Code.QA_ReadNotice, QA_ReadNotice);
            server.Game(Code.QA_ChangeGrade, QA_ChangeGrade);
            server.Game(Code.QA_LearnBuff, QA_LearnBuff);
            server.Game(Code.QA_UseBuff, QA_UseBuff);
            server.Game(Code.QA_NotRestrictJoin, QA_NotRestrictJoin);
            server.Game(Code.QA_ReWriteNotice, QA_ReWriteNotice);
            server.Game(Code.QA_DeleteNotice, QA_DeleteNotice);
            server.Game(Code.QA_UnrequestJoin, QA_UnrequestJoin);
            server.Game(Code.QA_DeleteJoin, QA_DeleteJoin);
            server.Game(Code.QA_RequestInvite, QA_RequestInvite);
            server.Game(Code.QA_AcceptInvite, QA_AcceptInvite);
            server.Game(Code.CN_InviteRefuse, CN_InviteRefuse);
            server.Game(Code.QA_SearchNo, QA_SearchNo);
            server.Game(Code.QA_ReadGuilderLocation, QA_ReadGuilderLocation);
            server.Game(Code.QA_ReadNoticeView, QA_ReadNoticeView);
            server.Game(Code.QA_BanquetEnter, QA_BanquetEnter);
            server.Game(Code.QA_BanqueView, QA_BanqueView);
            server.Game(Code.QA_SearchNew, QA_SearchNew);
            server.Game(Code.QA_GetAttendanceReward, QA_GetAttendanceReward);
            server.OnJoinField(sendInfo);
            server.OnJoinField(enter);
            server.OnAfter((session, code) => Logic.NProtocol.NCode.Game.Join.QA_ReturnLobby == code ? offline(session) : null);
            server.OnClose(session =>
            {
                string text = offline(session);
                if (null != text)
                {
                    Console.WriteLine(string.Format("{0} {1} {2}", session.Kind, session.Peer, text));
                }
            });
            server.OnAfter((session, code) => { string told = tellLevel(session); return endBuffs(session) ?? takeJoinNote() ?? told; });
        }

        /// <summary>
        /// Whether the client reads the guild in the reform's order (the GuildReform content served).
        /// </summary>
        private bool reform
        {
            get { return server.World.Contents.Contains((uint)Logic.NConfig.NContents.Container.EType.GuildReform); }
        }

        private void sendMembers(Group group, Writer writer)
        {
            foreach (Member member in group.Members)
            {
                Session memberSession = sessionOf(member.Character);
                if (null != memberSession)
                {
                    memberSession.Send(writer);
                }
            }
        }

        private Group groupOf(Character character)
        {
            return groups.Find(group => group.Members.Exists(member => member.Character == character));
        }

        /// <summary>
        /// The name of the character's guild, empty with none (Parts/UserView.cs shows it).
        /// </summary>
        public string NameOf(Character character)
        {
            Group group = groupOf(character);
            return (null != group) ? group.Name : string.Empty;
        }

        /// <summary>
        /// The sessions of the members of the character's guild who play, null with no guild (the
        /// guild chat asks).
        /// </summary>
        public List<Session> Playing(Character character)
        {
            Group group = groupOf(character);
            return (null != group) ? group.Members.ConvertAll(member => sessionOf(member.Character)).FindAll(each => null != each) : null;
        }

        private int maxCount(Group group)
        {
            int count;
            return maxGuilderCount.TryGetValue(group.Level, out count) ? count : 0;
        }

        private Session sessionOf(Character character)
        {
            return server.Sessions(EKind.Game).Find(session => session.Character == character);
        }

        private bool online(Character character)
        {
            return null != sessionOf(character);
        }

        /// <summary>
        /// A member who enters the field is online to the members who play (SN_Online with its view).
        /// </summary>
        private void enter(Session session)
        {
            present[session] = session.Character;
            Group group = groupOf(session.Character);
            if (null == group)
            {
                return;
            }
            List<Session> told = group.Members.Select(member => sessionOf(member.Character)).Where(other => null != other && other != session).ToList();
            foreach (Session other in told)
            {
                Writer notice = new Writer(Code.SN_Online);
                notice.Write((ulong)session.Character.No);
                writeView(notice, session.Character);
                other.Send(notice);
            }
            Console.WriteLine(string.Format("{0} {1} SN_Online: {2} of {3} enters the game, told {4} member(s)", session.Kind, session.Peer, session.Character.Name, group.Name, told.Count));
        }

        /// <summary>
        /// A member who leaves the game (back to the lobby, or its connection closed; a move to
        /// another channel is none) is offline to the members who play: SN_Offline with its number.
        /// </summary>
        private string offline(Session session)
        {
            Character character;
            if (!present.TryGetValue(session, out character))
            {
                return null;
            }
            present.Remove(session);
            Group group = groupOf(character);
            if (null == group || server.World.TicketTree.Values.Any(ticket => ticket.Character == character))
            {
                return null;
            }
            List<Session> told = group.Members.Select(member => sessionOf(member.Character)).Where(other => null != other && other != session).ToList();
            foreach (Session other in told)
            {
                Writer writer = new Writer(Code.SN_Offline);
                writer.Write((ulong)character.No);
                other.Send(writer);
            }
            return string.Format("SN_Offline: {0} of {1} leaves the game, told {2} member(s)", character.Name, group.Name, told.Count);
        }

        private Character characterOf(Group group, ulong charNo, bool asking)
        {
            if (asking)
            {
                foreach (Character character in group.Requests.Keys)
                {
                    if ((ulong)character.No == charNo)
                    {
                        return character;
                    }
                }
                return null;
            }
            Member member = group.Members.Find(m => (ulong)m.Character.No == charNo);
            return (null != member) ? member.Character : null;
        }

        /// <summary>
        /// The members whose level has changed since their guild was last told (a fight's or the
        /// console's level up): each one's new level (SN_ChangeGuilderLevel) to the connected members;
        /// a new member's level is only noted.
        /// </summary>
        private string tellLevel(Session session)
        {
            List<string> told = new List<string>();
            foreach (Group group in groups)
            {
                foreach (Member member in group.Members)
                {
                    Character character = member.Character;
                    ushort level;
                    bool known = toldLevel.TryGetValue(character.No, out level);
                    toldLevel[character.No] = character.Level;
                    if (known && level != character.Level)
                    {
                        Writer writer = new Writer(Code.SN_ChangeGuilderLevel);
                        writer.Write((ulong)character.No);
                        writer.Write((int)character.Level);
                        sendMembers(group, writer);
                        told.Add(string.Format("{0}'s level {1} told to the members of {2}", character.Name, character.Level, group.Name));
                    }
                }
            }
            return 0 == told.Count ? null : string.Join("; ", told);
        }

        /// <summary>
        /// The character's guild as SN_Info reads it, or SN_Empty with no guild asked to join.
        /// </summary>
        private void sendInfo(Session session)
        {
            Group group = groupOf(session.Character);
            if (null == group)
            {
                Group asked = groups.Find(other => other.Requests.ContainsKey(session.Character));
                Writer empty = new Writer(Code.SN_Empty);
                empty.Write(null != asked ? asked.No : 0UL);
                session.Send(empty);
                return;
            }
            session.Send(write(new Writer(Code.SN_Info), group));
        }

        /// <summary>
        /// A guild as Logic.NFeature.Guild.Deserialize reads it (the join type with the guild reform,
        /// else the joinable flag): base, members and the online ones' views, the buffs, the banquets,
        /// the attendance, no notice.
        /// </summary>
        private Writer write(Writer writer, Group group)
        {
            writer.Write(group.No);
            writer.Write(group.Name);
            writer.Write(group.Level);
            writer.Write(0);                  // exp
            writer.Write(group.Point);
            writer.Write(group.Mark);
            writer.Write(group.Description);
            if (reform)
            {
                writer.Write(group.JoinType);
            }
            else
            {
                writer.Write(group.Joinable);
            }
            writer.Write(group.JoinLevel);
            Banquet held = group.Banquets.Find(banquet => DateTime.Now < banquet.End);
            writer.Write(null != held ? held.End : new DateTime());     // banquet: end, host number and name
            writer.Write(null != held ? (ulong)held.Host.No : 0UL);
            writer.Write(null != held ? held.Host.Name : string.Empty);
            writer.Write(0);                  // guardian level, exp
            writer.Write(0);
            writer.Write(maxCount(group));
            writer.Write((uint)group.Members.Count);
            foreach (Member member in group.Members)
            {
                writer.Write((ulong)member.Character.No);
                writer.Write(member.Grade);
                writer.Write(member.Point);
                writer.Write(member.JoinTime);
                writer.Write(member.Character.LastLoginTime);
                writer.Write(member.JoinTime);
            }
            List<Member> onlineMembers = group.Members.FindAll(member => online(member.Character));
            writer.Write((uint)onlineMembers.Count);
            foreach (Member member in onlineMembers)
            {
                writer.Write((ulong)member.Character.No);
                writeView(writer, member.Character);
            }
            writeBuffs(writer, group);
            writer.Write((uint)group.Banquets.Count);
            foreach (Banquet banquet in group.Banquets)
            {
                writer.Write(banquet.Host.No);
                writer.Write(banquet.No);
                writer.Write(banquet.Regist);
                writer.Write(banquet.End);
                writer.Write(banquet.Reset);
            }
            writer.Write(BanquetsADay);
            writer.Write((uint)group.Attendances.Count);
            foreach (Attendance attendance in group.Attendances)
            {
                writer.Write((ulong)attendance.Character.No);
                writer.Write(attendance.No);
                writer.Write(attendance.Time);
                writer.Write(attendance.Rewarded);
            }
            writer.Write(0u);                 // notices
            return writer;
        }

        /// <summary>
        /// Logic.NFeature.Guild.CharacterView: name, job, job level, logout, world, elite tickets.
        /// </summary>
        private void writeView(Writer writer, Character character)
        {
            writer.Write(character.Name);
            writer.Write(character.Job);
            writer.Write(character.Level);
            writer.Write(new DateTime());
            writer.Write((int)character.World);
            writer.Write(server.Part<Elite>().TicketsLeft(character));
        }

        /// <summary>
        /// The guilds found, as Logic.NFeature.Guild.SearchInfo reads them, then each one's leader
        /// (SN_LeaderInfo).
        /// </summary>
        private string answerSearch(Session session, uint code, List<Group> found, string what)
        {
            Writer writer = Session.Ack(code);
            writer.Write((uint)found.Count);
            foreach (Group group in found)
            {
                writer.Write(group.No);
                writer.Write(group.Name);
                writer.Write((int)group.Level);
                writer.Write(group.Mark);
                writer.Write(reform ? group.JoinType : (group.Joinable ? 1 : 0));
                writer.Write(group.JoinLevel);
                writer.Write((ulong)group.Members[0].Character.No);
                writer.Write(group.Members.Count);
                writer.Write(maxCount(group));
            }
            session.Send(writer);
            foreach (Group group in found)
            {
                Writer leader = new Writer(Code.SN_LeaderInfo);
                leader.Write(group.No);
                leader.Write((ulong)group.Members[0].Character.No);
                leader.Write(group.Members[0].Character.Name);
                session.Send(leader);
            }
            return string.Format("{0} finds {1} guild(s) {2}", null != session.Character ? session.Character.Name : session.Peer, found.Count, what);
        }

        private string QA_SearchRecommend(Session session, Reader reader)
        {
            int count = int.Parse(condition["MaxSearchRecommendCount"]);
            return answerSearch(session, Code.QA_SearchRecommend, groups.GetRange(0, Math.Min(count, groups.Count)), "recommended");
        }

        /// <summary>
        /// The guilds by rank: level, then members.
        /// </summary>
        private string QA_SearchRanking(Session session, Reader reader)
        {
            List<Group> ranked = new List<Group>(groups);
            ranked.Sort((a, b) => (a.Level != b.Level) ? b.Level.CompareTo(a.Level) : b.Members.Count.CompareTo(a.Members.Count));
            return answerSearch(session, Code.QA_SearchRanking, ranked, "by rank");
        }

        /// <summary>
        /// The newest guilds first (the reform search's new tab), as many as the recommended ones.
        /// </summary>
        private string QA_SearchNew(Session session, Reader reader)
        {
            int count = int.Parse(condition["MaxSearchRecommendCount"]);
            List<Group> newest = new List<Group>(groups);
            newest.Sort((a, b) => b.No.CompareTo(a.No));
            newest = newest.GetRange(0, Math.Min(count, newest.Count));
            return answerSearch(session, Code.QA_SearchNew, newest, "newest first: " + string.Join(", ", newest.Select(group => group.Name)));
        }

        private string QA_SearchName(Session session, Reader reader)
        {
            string name;
            reader.Read(out name);
            List<Group> found = groups.FindAll(group => 0 <= group.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase));
            return answerSearch(session, Code.QA_SearchName, found, "named like \"" + name + "\"");
        }

        /// <summary>
        /// The guild of the number typed, or none.
        /// </summary>
        private string QA_SearchNo(Session session, Reader reader)
        {
            ulong guildNo;
            reader.Read(out guildNo);
            return answerSearch(session, Code.QA_SearchNo, groups.FindAll(group => group.No == guildNo), "numbered " + guildNo);
        }

        /// <summary>
        /// Where the members of the asker's guild in the field are, for the road map's guild tab
        /// (answered by NUser's SN_ReadLocation: number, name, level and world of each).
        /// </summary>
        private string QA_ReadGuilderLocation(Session session, Reader reader)
        {
            uint answer = Logic.NProtocol.NCode.Game.User.SN_ReadLocation;
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(answer, World.ErrorUnknown, "no guild");
            }
            List<Member> inField = group.Members.FindAll(member => online(member.Character));
            Writer writer = Session.Ack(answer);
            writer.Write((ushort)inField.Count);
            foreach (Member member in inField)
            {
                writer.Write((ulong)member.Character.No);
                writer.Write(member.Character.Name);
                writer.Write((int)member.Character.Level);
                writer.Write(member.Character.World);
            }
            session.Send(writer);
            return string.Format("{0} finds {1} member(s) of {2}: {3}", session.Character.Name, inField.Count, group.Name,
                string.Join(", ", inField.Select(member => member.Character.Name + " in world " + member.Character.World)));
        }

        /// <summary>
        /// The asker's guild's leader is checked for staying away (the condition's days): this
        /// world's leaders are each in a connected client or logged in since, so the answer is plain.
        /// </summary>
        private string QA_CheckNotConnectLeader(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_CheckNotConnectLeader, World.ErrorUnknown, "no guild");
            }
            session.Send(Session.Ack(Code.QA_CheckNotConnectLeader));
            Character leader = group.Members[0].Character;
            return string.Format("{0}'s leader {1} last logged in {2:yyyy-MM-dd}", group.Name, leader.Name, leader.LastLoginTime);
        }

        /// <summary>
        /// Creates a guild of the name, its creator its leader, for the condition's cristals; the
        /// answer, then the new guild (SN_Join).
        /// </summary>
        private string QA_Create(Session session, Reader reader)
        {
            string name;
            reader.Read(out name);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_Create, World.ErrorUnknown, "no character in the field");
            }
            if (null != groupOf(character))
            {
                return session.Refuse(Code.QA_Create, World.ErrorUnknown, character.Name + " is in a guild");
            }
            if (groups.Exists(group => string.Equals(group.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                return session.Refuse(Code.QA_Create, World.ErrorUnknown, "a guild is named " + name);
            }
            int price = int.Parse(condition[reform ? "Create.Money" : "Create.Cash"]);
            long left = reform ? character.Money : session.Account.Cash;
            if (left < price)
            {
                return session.Refuse(Code.QA_Create, World.ErrorUnknown, "not enough " + (reform ? "money" : "cristals") + " (" + left + " < " + price + ")");
            }
            Items.Transaction transaction = new Items.Transaction(character);
            if (reform)
            {
                character.Money -= price;
                transaction.SetMoney(character.Money);
            }
            else
            {
                session.Account.Cash -= price;
                transaction.SetCash(session.Account.Cash);
            }
            transaction.Send(session);

            Group created = new Group();
            created.No = ++lastNo;
            created.Name = name;
            created.Members.Add(new Member { Character = character, Grade = GradeLeader, JoinTime = DateTime.Now });
            groups.Add(created);
            session.Send(Session.Ack(Code.QA_Create));
            session.Send(write(new Writer(Code.SN_Join), created));
            if (reform)
            {
                return string.Format("{0} creates guild {1} \"{2}\" for {3} money, money {4}", character.Name, created.No, name, price, character.Money);
            }
            return string.Format("{0} creates guild {1} \"{2}\" for {3} cristals, cristals {4}", character.Name, created.No, name, price, session.Account.Cash);
        }

        /// <summary>
        /// A member's view (Logic.NFeature.Guild.CharacterView) after its number.
        /// </summary>
        private string QA_ReadOfflineView(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Character member = (null != group) ? characterOf(group, charNo, false) : null;
            if (null == member)
            {
                return session.Refuse(Code.QA_ReadOfflineView, World.ErrorUnknown, "no member " + charNo);
            }
            Writer writer = Session.Ack(Code.QA_ReadOfflineView);
            writer.Write(charNo);
            writeView(writer, member);
            session.Send(writer);
            return string.Format("{0} reads member {1}", session.Character.Name, member.Name);
        }

        /// <summary>
        /// Asks to join a guild: the answer with its number; its leader, if connected, gets the list
        /// of requests.
        /// </summary>
        private string QA_RequestJoin(Session session, Reader reader)
        {
            ulong guildNo;
            reader.Read(out guildNo);
            Character character = session.Character;
            Group group = groups.Find(g => g.No == guildNo);
            if (null == character || null == group)
            {
                return session.Refuse(Code.QA_RequestJoin, World.ErrorUnknown, "no guild " + guildNo);
            }
            if (null != groupOf(character))
            {
                return session.Refuse(Code.QA_RequestJoin, World.ErrorUnknown, character.Name + " is in a guild");
            }
            if (group.Members.Count >= maxCount(group))
            {
                return session.Refuse(Code.QA_RequestJoin, World.ErrorUnknown, group.Name + " is full");
            }
            foreach (Group other in groups)
            {
                other.Requests.Remove(character);
            }
            group.Requests[character] = DateTime.Now;
            Writer writer = Session.Ack(Code.QA_RequestJoin);
            writer.Write(guildNo);
            session.Send(writer);
            Session leader = sessionOf(group.Members[0].Character);
            if (null != leader)
            {
                sendJoinList(leader, group);
            }
            return string.Format("{0} asks to join {1}", character.Name, group.Name);
        }

        /// <summary>
        /// SN_JoinList: the guild's requests follow (the flag), each its character and time.
        /// </summary>
        private void sendJoinList(Session session, Group group)
        {
            Writer writer = Session.Ack(Code.SN_JoinList);
            writer.Write(true);
            writer.Write((uint)group.Requests.Count);
            foreach (KeyValuePair<Character, DateTime> request in group.Requests)
            {
                writer.Write((ulong)request.Key.No);
                writer.Write(request.Value);
            }
            session.Send(writer);
        }

        private string CN_JoinList(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return "no guild";
            }
            sendJoinList(session, group);
            return string.Format("{0} reads {1} request(s) to join {2}", session.Character.Name, group.Requests.Count, group.Name);
        }

        private string QA_ReadJoinView(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Character asking = (null != group) ? characterOf(group, charNo, true) : null;
            if (null == asking)
            {
                return session.Refuse(Code.QA_ReadJoinView, World.ErrorUnknown, "no request of " + charNo);
            }
            Writer writer = Session.Ack(Code.QA_ReadJoinView);
            writer.Write(charNo);
            writeView(writer, asking);
            session.Send(writer);
            return string.Format("{0} reads the request of {1}", session.Character.Name, asking.Name);
        }

        /// <summary>
        /// A player takes back its request to join: the answer; the leader, if connected, the join list
        /// without it.
        /// </summary>
        private string QA_UnrequestJoin(Session session, Reader reader)
        {
            ulong guildNo;
            reader.Read(out guildNo);
            Group group = groups.Find(g => g.No == guildNo);
            if (null == session.Character || null == group || false == group.Requests.Remove(session.Character))
            {
                return session.Refuse(Code.QA_UnrequestJoin, World.ErrorUnknown, "no request to guild " + guildNo);
            }
            session.Send(Session.Ack(Code.QA_UnrequestJoin));
            Session leader = sessionOf(group.Members[0].Character);
            if (null != leader)
            {
                sendJoinList(leader, group);
            }
            return string.Format("{0} takes back its request to join {1}", session.Character.Name, group.Name);
        }

        /// <summary>
        /// The leader turns one asking down: the answer; the one turned down, if connected, no request
        /// any more (SN_ClearGuildJoining).
        /// </summary>
        private string QA_DeleteJoin(Session session, Reader reader)
        {
            ulong charNo;
            string name;
            reader.Read(out charNo);
            reader.Read(out name);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_DeleteJoin, World.ErrorUnknown, "not a guild's leader");
            }
            Character joiner = characterOf(group, charNo, true);
            if (null == joiner)
            {
                return session.Refuse(Code.QA_DeleteJoin, World.ErrorUnknown, "no request of " + charNo);
            }
            group.Requests.Remove(joiner);
            Writer writer = Session.Ack(Code.QA_DeleteJoin);
            writer.Write(charNo);
            writer.Write(joiner.Name);
            session.Send(writer);
            Session joinerSession = sessionOf(joiner);
            if (null != joinerSession)
            {
                joinerSession.Send(new Writer(Code.SN_ClearGuildJoining));
            }
            return string.Format("{0} turns {1} down for {2}, {3} request(s) left", session.Character.Name, joiner.Name, group.Name, group.Requests.Count);
        }

        /// <summary>
        /// The leader takes one asking in: the answer; the new member gets its guild (SN_Join), the
        /// other connected members the new one (SN_Insert), online if it plays (SN_Online).
        /// </summary>
        private string QA_AcceptJoin(Session session, Reader reader)
        {
            ulong charNo;
            string name;
            reader.Read(out charNo);
            reader.Read(out name);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_AcceptJoin, World.ErrorUnknown, "not a guild's leader");
            }
            Character joiner = characterOf(group, charNo, true);
            if (null == joiner || null != groupOf(joiner))
            {
                return session.Refuse(Code.QA_AcceptJoin, World.ErrorUnknown, "no request of " + charNo);
            }
            group.Requests.Remove(joiner);
            Member member = new Member { Character = joiner, Grade = GradeNormal, JoinTime = DateTime.Now };
            group.Members.Add(member);
            Writer writer = Session.Ack(Code.QA_AcceptJoin);
            writer.Write(charNo);
            writer.Write(joiner.Name);
            session.Send(writer);
            foreach (Member other in group.Members)
            {
                Session otherSession = sessionOf(other.Character);
                if (null == otherSession)
                {
                    continue;
                }
                if (other == member)
                {
                    otherSession.Send(write(new Writer(Code.SN_Join), group));
                    continue;
                }
                Writer insert = new Writer(Code.SN_Insert);
                insert.Write(charNo);
                insert.Write(member.Grade);
                insert.Write(member.Point);
                insert.Write(member.JoinTime);
                insert.Write(joiner.LastLoginTime);
                insert.Write(member.JoinTime);
                otherSession.Send(insert);
                // The new member plays: the others see it online (SN_Online with its view).
                if (online(joiner))
                {
                    Writer notice = new Writer(Code.SN_Online);
                    notice.Write(charNo);
                    writeView(notice, joiner);
                    otherSession.Send(notice);
                }
            }
            return string.Format("{0} takes {1} into {2}, {3} member(s)", session.Character.Name, joiner.Name, group.Name, group.Members.Count);
        }

        /// <summary>
        /// A player joins a guild that takes anyone (the reform's join type 0) at once: the answer;
        /// the new member gets its guild (SN_Join), the other connected members the new one
        /// (SN_Insert). One in a guild, below the join level, or for a guild that asks its leader or
        /// is full, is refused.
        /// </summary>
        private string QA_NotRestrictJoin(Session session, Reader reader)
        {
            ulong guildNo;
            int seenMax;
            reader.Read(out guildNo);
            reader.Read(out seenMax);
            Character character = session.Character;
            Group group = groups.Find(g => g.No == guildNo);
            if (null == character || null == group || 0 != group.JoinType)
            {
                return session.Refuse(Code.QA_NotRestrictJoin, World.ErrorUnknown, "no guild " + guildNo + " that takes anyone");
            }
            if (null != groupOf(character) || character.Level < group.JoinLevel)
            {
                return session.Refuse(Code.QA_NotRestrictJoin, World.ErrorUnknown, character.Name + " is in a guild or below level " + group.JoinLevel);
            }
            if (group.Members.Count >= maxCount(group))
            {
                return session.Refuse(Code.QA_NotRestrictJoin, World.ErrorUnknown, group.Name + " is full");
            }
            foreach (Group other in groups)
            {
                other.Requests.Remove(character);
            }
            Member member = new Member { Character = character, Grade = GradeNormal, JoinTime = DateTime.Now };
            group.Members.Add(member);
            session.Send(Session.Ack(Code.QA_NotRestrictJoin));
            session.Send(write(new Writer(Code.SN_Join), group));
            foreach (Member other in group.Members)
            {
                Session otherSession = sessionOf(other.Character);
                if (null == otherSession || other == member)
                {
                    continue;
                }
                Writer insert = new Writer(Code.SN_Insert);
                insert.Write((ulong)character.No);
                insert.Write(member.Grade);
                insert.Write(member.Point);
                insert.Write(member.JoinTime);
                insert.Write(character.LastLoginTime);
                insert.Write(member.JoinTime);
                otherSession.Send(insert);
            }
            return string.Format("{0} joins {1} at once, {2} member(s)", character.Name, group.Name, group.Members.Count);
        }

        /// <summary>
        /// A member (not the leader) leaves: the answer, SN_Exit to it, SN_Remove to the others
        /// connected.
        /// </summary>
        private string QA_Exit(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_Exit, World.ErrorUnknown, "no guild");
            }
            if (group.Members[0].Character == session.Character)
            {
                return session.Refuse(Code.QA_Exit, World.ErrorUnknown, "the leader does not leave");
            }
            group.Members.RemoveAll(m => m.Character == session.Character);
            session.Send(Session.Ack(Code.QA_Exit));
            session.Send(new Writer(Code.SN_Exit));
            foreach (Member other in group.Members)
            {
                Session otherSession = sessionOf(other.Character);
                if (null != otherSession)
                {
                    Writer remove = new Writer(Code.SN_Remove);
                    remove.Write((ulong)session.Character.No);
                    otherSession.Send(remove);
                }
            }
            return string.Format("{0} leaves {1}, {2} member(s)", session.Character.Name, group.Name, group.Members.Count);
        }

        /// <summary>
        /// The leader disbands its guild, refused while others are in it.
        /// </summary>
        private string QA_Destroy(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_Destroy, World.ErrorUnknown, "not a guild's leader");
            }
            if (1 < group.Members.Count)
            {
                return session.Refuse(Code.QA_Destroy, World.ErrorUnknown, group.Name + " has other members");
            }
            groups.Remove(group);
            session.Send(Session.Ack(Code.QA_Destroy));
            return string.Format("{0} disbands {1}, {2} guild(s) left", session.Character.Name, group.Name, groups.Count);
        }

        /// <summary>
        /// The leader changes the description (no longer than the condition allows): the answer, and
        /// the new description to the connected members.
        /// </summary>
        private string QA_ChangeDescription(Session session, Reader reader)
        {
            string description;
            reader.Read(out description);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_ChangeDescription, World.ErrorUnknown, "not a guild's leader");
            }
            if (description.Length > int.Parse(condition["MaxGuildDescriptionLength"]))
            {
                return session.Refuse(Code.QA_ChangeDescription, World.ErrorUnknown, "description too long");
            }
            group.Description = description;
            session.Send(Session.Ack(Code.QA_ChangeDescription));
            foreach (Member member in group.Members)
            {
                Session memberSession = sessionOf(member.Character);
                if (null != memberSession)
                {
                    Writer writer = new Writer(Code.SN_ChangeDescription);
                    writer.Write(description);
                    memberSession.Send(writer);
                }
            }
            return string.Format("{0} describes {1}: \"{2}\"", session.Character.Name, group.Name, description);
        }

        /// <summary>
        /// The leader sets who may join (the flag of a client without the guild reform) and from
        /// which level: the answer, and the condition to the connected members.
        /// </summary>
        private string QA_ChangeCondition(Session session, Reader reader)
        {
            bool joinable = false;
            int joinType = 0;
            int level;
            if (reform)
            {
                reader.Read(out joinType);
            }
            else
            {
                reader.Read(out joinable);
            }
            reader.Read(out level);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_ChangeCondition, World.ErrorUnknown, "not a guild's leader");
            }
            group.Joinable = joinable;
            group.JoinType = joinType;
            group.JoinLevel = level;
            session.Send(Session.Ack(Code.QA_ChangeCondition));
            foreach (Member member in group.Members)
            {
                Session memberSession = sessionOf(member.Character);
                if (null != memberSession)
                {
                    Writer writer = new Writer(Code.SN_ChangeCondition);
                    if (reform)
                    {
                        writer.Write(joinType);
                    }
                    else
                    {
                        writer.Write(joinable);
                    }
                    writer.Write(level);
                    memberSession.Send(writer);
                }
            }
            return string.Format("{0} sets {1} {2} from level {3}", session.Character.Name, group.Name, reform ? "join type " + joinType : (joinable ? "open" : "closed"), level);
        }

        /// <summary>
        /// The leader picks the guild's mark: the answer, and the new mark to the connected members.
        /// </summary>
        private string QA_ChangeMark(Session session, Reader reader)
        {
            int mark;
            reader.Read(out mark);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_ChangeMark, World.ErrorUnknown, "not a guild's leader");
            }
            group.Mark = mark;
            session.Send(Session.Ack(Code.QA_ChangeMark));
            foreach (Member member in group.Members)
            {
                Session memberSession = sessionOf(member.Character);
                if (null != memberSession)
                {
                    Writer writer = new Writer(Code.SN_ChangeMark);
                    writer.Write(mark);
                    memberSession.Send(writer);
                }
            }
            return string.Format("{0} marks {1} with mark {2}", session.Character.Name, group.Name, mark);
        }

        /// <summary>
        /// The leader hands the guild to one of its members, who becomes the leader while the old
        /// leader becomes a normal member: the answer, and the change to the connected members.
        /// </summary>
        private string QA_ChangeLeader(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_ChangeLeader, World.ErrorUnknown, "not a guild's leader");
            }
            Member leader = group.Members[0];
            Member member = group.Members.Find(one => (ulong)one.Character.No == charNo && one != leader);
            if (null == member)
            {
                return session.Refuse(Code.QA_ChangeLeader, World.ErrorUnknown, "no member " + charNo);
            }
            group.Members.Remove(member);
            group.Members.Insert(0, member);
            member.Grade = GradeLeader;
            leader.Grade = GradeNormal;
            session.Send(Session.Ack(Code.QA_ChangeLeader));
            foreach (Member one in group.Members)
            {
                Session memberSession = sessionOf(one.Character);
                if (null != memberSession)
                {
                    Writer writer = new Writer(Code.SN_ChangeLeader);
                    writer.Write((ulong)leader.Character.No);
                    writer.Write(charNo);
                    memberSession.Send(writer);
                }
            }
            return string.Format("{0} hands {1} to {2}", leader.Character.Name, group.Name, member.Character.Name);
        }
    
        /// <summary>
        /// A member attends today, once a day: the attendance (SN_GuildAttendance) to the connected
        /// members.
        /// </summary>
        private string QA_GuildAttendance(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_GuildAttendance, World.ErrorUnknown, "no guild");
            }
            if (group.Attendances.Exists(one => one.Character == session.Character && one.Time.Date == DateTime.Now.Date))
            {
                return session.Refuse(Code.QA_GuildAttendance, World.ErrorUnknown, session.Character.Name + " attended today");
            }
            Attendance attendance = new Attendance { No = ++lastAttendanceNo, Character = session.Character, Time = DateTime.Now };
            group.Attendances.Add(attendance);
            Writer writer = new Writer(Code.SN_GuildAttendance);
            writer.Write((ulong)session.Character.No);
            writer.Write(attendance.No);
            writer.Write(attendance.Time);
            writer.Write(attendance.Rewarded);
            sendMembers(group, writer);
            int today = group.Attendances.FindAll(one => one.Time.Date == DateTime.Now.Date).Count;
            return string.Format("{0} attends {1} ({2} today)", session.Character.Name, group.Name, today);
        }
    
        /// <summary>
        /// A member takes the reward of its attendance of the day before (GetReward's window): the
        /// money of the reward row for that day's attendance count, and the attendance rewarded
        /// (SN_GetAttendanceReward, which the client reads for both answers) to the connected
        /// members; one not its own, of another day or rewarded already gets it unrewarded.
        /// </summary>
        private string QA_GetAttendanceReward(Session session, Reader reader)
        {
            ulong attendanceNo;
            reader.Read(out attendanceNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Attendance attendance = (null != group) ? group.Attendances.Find(one => one.No == attendanceNo && one.Character == session.Character) : null;
            DateTime day = DateTime.Now.Date.AddDays(-1);
            string why = null;
            if (null == attendance)
            {
                why = "no attendance " + attendanceNo + " of its own";
            }
            else if (attendance.Time.Date != day)
            {
                why = "attendance " + attendanceNo + " is not of the day before";
            }
            else if (attendance.Rewarded)
            {
                why = "attendance " + attendanceNo + " is rewarded already";
            }
            if (null != why)
            {
                Writer refused = new Writer(Code.SN_GetAttendanceReward);
                refused.Write(attendanceNo);
                refused.Write(false);
                session.Send(refused);
                return "refused, " + why;
            }
            int count = group.Attendances.FindAll(one => one.Time.Date == day).Count;
            long money = attendanceRewards.Where(row => row.Key <= count).Select(row => row.Value).LastOrDefault();
            Character character = session.Character;
            character.Money += money;
            Items.Transaction transaction = new Items.Transaction(character);
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            attendance.Rewarded = true;
            Writer writer = new Writer(Code.SN_GetAttendanceReward);
            writer.Write(attendanceNo);
            writer.Write(true);
            sendMembers(group, writer);
            return string.Format("{0} takes the reward of attendance {1} of {2} ({3} attended {4:yyyy-MM-dd}): money +{5}, {6}",
                character.Name, attendanceNo, group.Name, count, day, money, character.Money);
        }

        /// <summary>
        /// A member opens a banquet for the config's cristals, refused while one is held or once
        /// today's are made: the answer, and the banquet (SN_BanquetCreate) to the connected members.
        /// </summary>
        private string QA_BanquetCreate(Session session, Reader reader)
        {
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_BanquetCreate, World.ErrorUnknown, "no guild");
            }
            if (group.Banquets.Exists(one => DateTime.Now < one.End))
            {
                return session.Refuse(Code.QA_BanquetCreate, ErrorBanquetHeld, group.Name + " holds a banquet");
            }
            if (BanquetsADay <= group.Banquets.FindAll(one => one.Regist.Date == DateTime.Now.Date).Count)
            {
                return session.Refuse(Code.QA_BanquetCreate, World.ErrorUnknown, group.Name + " has held today's banquets");
            }
            Logic.NConfig.NLogic.TGuild config = Logic.NConfig.Static.NLogic.Guild;
            if (session.Account.Cash < config.BanquetRequiredCash)
            {
                return session.Refuse(Code.QA_BanquetCreate, World.ErrorUnknown, "not enough cristals (" + session.Account.Cash + " < " + config.BanquetRequiredCash + ")");
            }
            session.Account.Cash -= config.BanquetRequiredCash;
            Items.Transaction transaction = new Items.Transaction(session.Character);
            transaction.SetCash(session.Account.Cash);
            transaction.Send(session);
            DateTime now = DateTime.Now;
            Banquet banquet = new Banquet { No = ++lastBanquetNo, Host = session.Character, Regist = now, End = now.AddHours(config.BanquetHourLength), Reset = now.Date.AddDays(1) };
            group.Banquets.Add(banquet);
            session.Send(Session.Ack(Code.QA_BanquetCreate));
            Writer writer = new Writer(Code.SN_BanquetCreate);
            writer.Write(banquet.No);
            writer.Write(banquet.Regist);
            writer.Write(banquet.End);
            writer.Write(banquet.Reset);
            writer.Write(banquet.Host.No);
            writer.Write(banquet.Host.Name);
            writer.Write(BanquetsADay);
            sendMembers(group, writer);
            return string.Format("{0} opens a banquet of {1} until {2:HH:mm} for {3} cristals, cristals {4}", session.Character.Name, group.Name, banquet.End, config.BanquetRequiredCash, session.Account.Cash);
        }

        /// <summary>
        /// A member in the field enters its guild's agit (the agit place asked): the answer with the
        /// place, not away from the channel, and the warp to it (NWorld.SN_WarpPlace); the client then
        /// opens its world (CN_Sync).
        /// </summary>
        private string QA_EnterAgit(Session session, Reader reader)
        {
            ushort placeIndex;
            reader.Read(out placeIndex);
            Character character = session.Character;
            Group group = (null != character) ? groupOf(character) : null;
            if (null == group || !character.InField)
            {
                return session.Refuse(Code.QA_EnterAgit, World.ErrorUnknown, "no guild member in the field");
            }
            string index;
            if (!agitPlace.TryGetValue("Index", out index) || ushort.Parse(index) != placeIndex)
            {
                return session.Refuse(Code.QA_EnterAgit, World.ErrorUnknown, "place " + placeIndex + " is no agit");
            }
            character.Terrain = ushort.Parse(agitPlace["Terrain"]);
            character.PositionX = int.Parse(agitPlace["X"]);
            character.TerrainOffset = character.PositionX;
            character.DirectionX = bool.Parse(agitPlace["Direction"]);
            character.Moving = false;
            Writer writer = Session.Ack(Code.QA_EnterAgit);
            writer.Write(placeIndex);
            writer.Write(false);
            session.Send(writer);
            Writer warp = new Writer(Logic.NProtocol.NCode.Game.World.SN_WarpPlace);
            warp.Write(placeIndex);
            session.Send(warp);
            return string.Format("{0} enters the agit of {1}: place {2} of world {3}", character.Name, group.Name, placeIndex, agitPlace["World"]);
        }

        /// <summary>
        /// A member writes a notice: the notice (SN_WriteNotice) to the connected members.
        /// </summary>
        private string QA_WriteNotice(Session session, Reader reader)
        {
            string text;
            reader.Read(out text);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_WriteNotice, World.ErrorUnknown, "no guild");
            }
            Notice notice = new Notice { No = ++lastNoticeNo, Writer = session.Character, Time = DateTime.Now, Text = text };
            group.Notices.Add(notice);
            sendNotice(Code.SN_WriteNotice, group, notice);
            return string.Format("{0} writes notice {1} of {2}: \"{3}\"", session.Character.Name, notice.No, group.Name, text);
        }

        /// <summary>
        /// A notice as written or written again (writer, number, time, text) to the connected members.
        /// </summary>
        private void sendNotice(uint code, Group group, Notice notice)
        {
            Writer writer = new Writer(code);
            writer.Write((ulong)notice.Writer.No);
            writer.Write(notice.No);
            writer.Write(notice.Time);
            writer.Write(notice.Text);
            sendMembers(group, writer);
        }

        /// <summary>
        /// The writer of a notice writes it again: the new text (SN_ReWriteNotice) to the connected members.
        /// </summary>
        private string QA_ReWriteNotice(Session session, Reader reader)
        {
            long noticeNo;
            string text;
            ulong charNo;
            reader.Read(out noticeNo);
            reader.Read(out text);
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Notice notice = (null != group) ? group.Notices.Find(one => one.No == noticeNo) : null;
            if (null == notice || notice.Writer != session.Character)
            {
                return session.Refuse(Code.QA_ReWriteNotice, World.ErrorUnknown, "no notice " + noticeNo + " of its own");
            }
            notice.Text = text;
            sendNotice(Code.SN_ReWriteNotice, group, notice);
            return string.Format("{0} rewrites notice {1} of {2}: \"{3}\"", session.Character.Name, notice.No, group.Name, text);
        }

        /// <summary>
        /// The writer, the leader or a sub leader deletes a notice: its number (SN_DeleteNotice) to the
        /// connected members.
        /// </summary>
        private string QA_DeleteNotice(Session session, Reader reader)
        {
            long noticeNo;
            ulong charNo;
            reader.Read(out noticeNo);
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Notice notice = (null != group) ? group.Notices.Find(one => one.No == noticeNo) : null;
            Member member = (null != group) ? group.Members.Find(one => one.Character == session.Character) : null;
            if (null == notice || (notice.Writer != session.Character && GradeLeader != member.Grade && GradeSubLeader != member.Grade))
            {
                return session.Refuse(Code.QA_DeleteNotice, World.ErrorUnknown, "no notice " + noticeNo + " to delete");
            }
            group.Notices.Remove(notice);
            Writer writer = new Writer(Code.SN_DeleteNotice);
            writer.Write(notice.No);
            sendMembers(group, writer);
            return string.Format("{0} deletes notice {1} of {2}, {3} left", session.Character.Name, notice.No, group.Name, group.Notices.Count);
        }

        /// <summary>
        /// The guild's notices before the number asked, the newest first, as many as the condition's
        /// MaxReadNoticeCount (Logic.NFeature.Guild.DeserializeGuildNotice).
        /// </summary>
        private string QA_ReadNotice(Session session, Reader reader)
        {
            long startNo;
            reader.Read(out startNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group)
            {
                return session.Refuse(Code.QA_ReadNotice, World.ErrorUnknown, "no guild");
            }
            List<Notice> page = group.Notices.FindAll(notice => notice.No < startNo);
            page.Reverse();
            page = page.GetRange(0, Math.Min(page.Count, int.Parse(condition["MaxReadNoticeCount"])));
            Writer writer = Session.Ack(Code.QA_ReadNotice);
            writer.Write((uint)page.Count);
            foreach (Notice notice in page)
            {
                writer.Write(notice.No);
                writer.Write((ulong)notice.Writer.No);
                writer.Write(notice.Time);
                writer.Write(notice.Text);
            }
            session.Send(writer);
            return string.Format("{0} reads {1} notice(s) of {2}", session.Character.Name, page.Count, group.Name);
        }

        /// <summary>
        /// The view of a notice's writer (one whose view the guild's list lacks, not in the field).
        /// </summary>
        private string QA_ReadNoticeView(Session session, Reader reader)
        {
            ulong charNo;
            long noticeNo;
            reader.Read(out charNo);
            reader.Read(out noticeNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Notice notice = (null != group) ? group.Notices.Find(one => one.No == noticeNo && (ulong)one.Writer.No == charNo) : null;
            if (null == notice)
            {
                return session.Refuse(Code.QA_ReadNoticeView, World.ErrorUnknown, "no such notice");
            }
            Writer writer = Session.Ack(Code.QA_ReadNoticeView);
            writer.Write(charNo);
            writer.Write(noticeNo);
            writeView(writer, notice.Writer);
            session.Send(writer);
            return string.Format("{0} views the writer {1} of notice {2} of {3}", session.Character.Name, notice.Writer.Name, noticeNo, group.Name);
        }

        /// <summary>
        /// A member at the banquet NPC feasts at its guild's banquet held now, once a banquet: the
        /// config's BanquetRewardStamina, the answer with the banquet's end and the new stamina
        /// (NUser.SN_UpdateStamina); the guild gains the config's BanquetRewardGuildPoint (SN_GuildPointAdd to the playing members)
        /// and the banquet its BanquetRewardGuildExp, whose total SN_GuildBanquetExp tells the playing members (the agit's banquet timer).
        /// </summary>
        private string QA_BanquetEnter(Session session, Reader reader)
        {
            Character character = session.Character;
            Group group = (null != character) ? groupOf(character) : null;
            Banquet held = (null != group) ? group.Banquets.Find(banquet => DateTime.Now < banquet.End) : null;
            if (null == held)
            {
                return session.Refuse(Code.QA_BanquetEnter, World.ErrorUnknown, "no banquet held");
            }
            if (held.Guests.Contains(character))
            {
                return session.Refuse(Code.QA_BanquetEnter, World.ErrorUnknown, character.Name + " has feasted at this banquet");
            }
            held.Guests.Add(character);
            character.Stamina += Logic.NConfig.Static.NLogic.Guild.BanquetRewardStamina;
            Writer writer = Session.Ack(Code.QA_BanquetEnter);
            writer.Write(held.End);
            session.Send(writer);
            Writer stamina = new Writer(Logic.NProtocol.NCode.Game.User.SN_UpdateStamina);
            stamina.Write(false);
            stamina.Write(character.Stamina);
            stamina.Write(0);
            session.Send(stamina);
            group.Point += Logic.NConfig.Static.NLogic.Guild.BanquetRewardGuildPoint;
            foreach (Session member in Playing(character))
            {
                Writer point = new Writer(Code.SN_GuildPointAdd);
                point.Write((int)group.Level);
                point.Write(group.Point);
                point.Write((int)group.Level);
                point.Write(maxCount(group));
                member.Send(point);
            }
            held.Exp += Logic.NConfig.Static.NLogic.Guild.BanquetRewardGuildExp;
            foreach (Session member in Playing(character))
            {
                Writer exp = Session.Ack(Code.SN_GuildBanquetExp);
                exp.Write(held.Exp);
                member.Send(exp);
            }
            return string.Format("{0} feasts at the banquet of {1} until {2:HH:mm}: stamina +{3}, {4}; guild point +{5}, {6}; banquet exp +{7}, {8}", character.Name, group.Name, held.End,
                Logic.NConfig.Static.NLogic.Guild.BanquetRewardStamina, character.Stamina, Logic.NConfig.Static.NLogic.Guild.BanquetRewardGuildPoint, group.Point,
                Logic.NConfig.Static.NLogic.Guild.BanquetRewardGuildExp, held.Exp);
        }

        /// <summary>
        /// The view of a banquet's host (one whose view the guild's list lacks, as one who has left).
        /// </summary>
        private string QA_BanqueView(Session session, Reader reader)
        {
            ulong charNo;
            ulong banqueNo;
            reader.Read(out charNo);
            reader.Read(out banqueNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Banquet banquet = (null != group) ? group.Banquets.Find(one => (ulong)one.No == banqueNo && (ulong)one.Host.No == charNo) : null;
            if (null == banquet)
            {
                return session.Refuse(Code.QA_BanqueView, World.ErrorUnknown, "no such banquet");
            }
            Writer writer = Session.Ack(Code.QA_BanqueView);
            writer.Write((long)charNo);
            writer.Write(banquet.No);
            writeView(writer, banquet.Host);
            session.Send(writer);
            return string.Format("{0} views the host {1} of banquet {2} of {3}", session.Character.Name, banquet.Host.Name, banquet.No, group.Name);
        }

        /// <summary>
        /// The leader appoints a member a sub leader or a normal member again: the grade
        /// (SN_ChangeGrade) to the connected members.
        /// </summary>
        private string QA_ChangeGrade(Session session, Reader reader)
        {
            ulong charNo;
            int grade;
            reader.Read(out charNo);
            reader.Read(out grade);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_ChangeGrade, World.ErrorUnknown, "not a guild's leader");
            }
            Member member = group.Members.Find(one => (ulong)one.Character.No == charNo && one != group.Members[0]);
            if (null == member || (GradeNormal != grade && GradeSubLeader != grade))
            {
                return session.Refuse(Code.QA_ChangeGrade, World.ErrorUnknown, "no member " + charNo + " for grade " + grade);
            }
            if (GradeSubLeader == grade && int.Parse(condition["SubLeaderCount"]) <= group.Members.FindAll(one => GradeSubLeader == one.Grade).Count)
            {
                return session.Refuse(Code.QA_ChangeGrade, World.ErrorUnknown, group.Name + " has its sub leaders");
            }
            member.Grade = grade;
            Writer writer = new Writer(Code.SN_ChangeGrade);
            writer.Write(charNo);
            writer.Write(grade);
            sendMembers(group, writer);
            return string.Format("{0} appoints {1} {2} of {3}", session.Character.Name, member.Character.Name, GradeSubLeader == grade ? "a sub leader" : "a member", group.Name);
        }

        /// <summary>
        /// The guild's buffs as Logic.NFeature.Guild.DeserializeGuildBuff reads them: used points,
        /// each buff's time and index, the uses a day.
        /// </summary>
        private static void writeBuffs(Writer writer, Group group)
        {
            writer.Write(0);
            writer.Write((uint)group.Buffs.Count);
            foreach (KeyValuePair<int, DateTime> buff in group.Buffs)
            {
                writer.Write(buff.Value);
                writer.Write(buff.Key);
            }
            writer.Write(BuffUsesADay);
        }

        /// <summary>
        /// A guild buff's first level, or the next level of one learnt, for the row's cristals: the
        /// answer, and the guild's buffs (SN_LearnBuff) to the connected members.
        /// </summary>
        private string QA_LearnBuff(Session session, Reader reader)
        {
            bool useCristal;
            int index;
            reader.Read(out useCristal);
            reader.Read(out index);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Dictionary<string, string> row = buffRows.Find(one => one["Index"] == index.ToString());
            if (null == group || null == row || group.Buffs.ContainsKey(index))
            {
                return session.Refuse(Code.QA_LearnBuff, World.ErrorUnknown, "no buff " + index + " to learn");
            }
            Dictionary<string, string> before = buffRows.Find(one => one["GuildUpdateBuff"] == row["Code"]);
            if (null != before && !group.Buffs.ContainsKey(int.Parse(before["Index"])))
            {
                return session.Refuse(Code.QA_LearnBuff, World.ErrorUnknown, "buff " + index + " before its level " + before["Index"]);
            }
            int price = int.Parse(row["Crystal"]);
            if (session.Account.Cash < price)
            {
                return session.Refuse(Code.QA_LearnBuff, ErrorBuffCristal, "not enough cristals (" + session.Account.Cash + " < " + price + ")");
            }
            session.Account.Cash -= price;
            Items.Transaction transaction = new Items.Transaction(session.Character);
            transaction.SetCash(session.Account.Cash);
            transaction.Send(session);
            if (null != before)
            {
                group.Buffs.Remove(int.Parse(before["Index"]));
            }
            group.Buffs[index] = DateTime.Now;
            session.Send(Session.Ack(Code.QA_LearnBuff));
            Writer writer = new Writer(Code.SN_LearnBuff);
            writeBuffs(writer, group);
            writer.Write(maxCount(group));
            sendMembers(group, writer);
            return string.Format("{0} learns guild buff {1} for {2}, {3} buff(s), cristals {4}", session.Character.Name, row["Code"], price, group.Buffs.Count, session.Account.Cash);
        }

        /// <summary>
        /// A learnt buff used once its cool time has passed, a few times a day: its use count and time
        /// (SN_GuildBuffCoolTime) to the connected members.
        /// </summary>
        private string QA_UseBuff(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            Dictionary<string, string> row = buffRows.Find(one => one["Index"] == index.ToString());
            if (null == group || null == row || !group.Buffs.ContainsKey(index))
            {
                return "refused, no buff " + index + " learnt";
            }
            List<DateTime> uses;
            if (!group.BuffUses.TryGetValue(index, out uses))
            {
                uses = group.BuffUses[index] = new List<DateTime>();
            }
            uses.RemoveAll(one => one.Date != DateTime.Now.Date);
            if (BuffUsesADay <= uses.Count || (0 < uses.Count && DateTime.Now < uses[uses.Count - 1].AddMilliseconds(int.Parse(row["CoolTime.IndividualTimeLength"]))))
            {
                return "refused, " + row["Code"] + " cools down or is used up today";
            }
            uses.Add(DateTime.Now);
            Writer writer = Session.Ack(Code.SN_GuildBuffCoolTime);
            writer.Write(index);
            writer.Write(true);
            writer.Write(uses.Count);
            writer.Write(uses[uses.Count - 1]);
            sendMembers(group, writer);
            return string.Format("{0} uses guild buff {1} of {2}, {3} use(s) today{4}", session.Character.Name, row["Code"], group.Name, uses.Count, castBuff(group, row));
        }

        /// <summary>
        /// The row's battle buff on each member in the field (NResult.SN_BuffEnter: the member's
        /// handle, then Logic.NFeature.NResult.Buff: handle, index, start and end tick of the client's
        /// clock, not unlimited, one stack, no attack counter, no lucky dice, no owner's name).
        /// </summary>
        private string castBuff(Group group, Dictionary<string, string> row)
        {
            ushort index;
            if (!battleBuffIndex.TryGetValue(row["GuildBuff.Code"], out index))
            {
                return ", no battle buff";
            }
            int length = int.Parse(row["TimeLength"]);
            ulong tick = (ulong)Environment.TickCount64;
            group.Casts[index] = Tuple.Create(tick, tick + (ulong)length);
            List<string> names = new List<string>();
            foreach (Member member in group.Members)
            {
                Session memberSession = sessionOf(member.Character);
                if (null == memberSession || !member.Character.InField)
                {
                    continue;
                }
                names.Add(member.Character.Name + enterBuff(member.Character, server.World.NewHandle(), index, group.Casts[index], new List<Session> { memberSession }, casts));
            }
            return string.Format(", buff {0} on {1} for {2}s", row["GuildBuff.Code"], string.Join(", ", names), length / 1000);
        }

        /// <summary>
        /// A buff enters the character (NResult.SN_BuffEnter to the sessions given) and runs in the
        /// list of the part that ends it. The client's BuffManager keeps one running buff a tag (the
        /// Buff row's Tag), so the character's running buff of the new row's Tag leaves it first
        /// (SN_BuffLeave to the same sessions) and its part's list: " (replaces the running Code)"
        /// for the part's line, else "".
        /// </summary>
        internal static string enterBuff(Character character, uint handle, ushort index, Tuple<ulong, ulong> ticks, List<Session> to, List<Tuple<Character, uint, DateTime>> owner)
        {
            List<Dictionary<string, string>> rows = Sheet.Read("Buff");
            Func<ushort, string, string> column = (buffIndex, name) => rows.Find(row => row["Index"] == buffIndex.ToString())?.GetValueOrDefault(name) ?? "";
            character.Buffs.RemoveAll(buff => !buff.Item3.Exists(cast => cast.Item2 == buff.Item1));
            string tag = column(index, "Tag");
            Tuple<uint, ushort, List<Tuple<Character, uint, DateTime>>> running = (0 == tag.Length) ? null : character.Buffs.Find(buff => column(buff.Item2, "Tag") == tag);
            foreach (Session other in to)
            {
                if (null != running)
                {
                    Writer leave = new Writer(Logic.NProtocol.NCode.Game.Result.SN_BuffLeave);
                    leave.Write(character.Handle);
                    leave.Write(running.Item1);
                    other.Send(leave);
                }
                Writer writer = new Writer(Logic.NProtocol.NCode.Game.Result.SN_BuffEnter);
                writer.Write(character.Handle);
                writeBuff(writer, handle, index, ticks);
                other.Send(writer);
            }
            if (null != running)
            {
                running.Item3.RemoveAll(cast => cast.Item2 == running.Item1);
                character.Buffs.Remove(running);
            }
            owner.Add(Tuple.Create(character, handle, DateTime.Now.AddMilliseconds(ticks.Item2 - ticks.Item1)));
            character.Buffs.Add(Tuple.Create(handle, index, owner));
            return (null == running) ? "" : string.Format(" (replaces the running {0})", column(running.Item2, "Code"));
        }

        internal static void writeBuff(Writer writer, uint handle, ushort index, Tuple<ulong, ulong> ticks)
        {
            writer.Write(handle);
            writer.Write(index);
            writer.Write(ticks.Item1);
            writer.Write(ticks.Item2);
            writer.Write(false);
            writer.Write(1);
            writer.Write(false);
            writer.Write(0);
            writer.Write(0);
            writer.Write(false);
        }

        /// <summary>
        /// The character's buffs as the field join's BuffManager.Deserialize reads them (a count,
        /// then each as SN_BuffEnter has it): the battle buffs of its guild's uses still running,
        /// each with a new handle (the join's buffs replace the client's), ended as a cast one.
        /// </summary>
        public void WriteBuffs(Writer writer, Character character)
        {
            Group group = groupOf(character);
            ulong tick = (ulong)Environment.TickCount64;
            List<KeyValuePair<ushort, Tuple<ulong, ulong>>> running = new List<KeyValuePair<ushort, Tuple<ulong, ulong>>>();
            if (null != group)
            {
                running = group.Casts.Where(cast => tick < cast.Value.Item2).ToList();
            }
            casts.RemoveAll(cast => cast.Item1 == character);
            writer.Write((ushort)running.Count);
            List<string> names = new List<string>();
            foreach (KeyValuePair<ushort, Tuple<ulong, ulong>> cast in running)
            {
                uint handle = server.World.NewHandle();
                writeBuff(writer, handle, cast.Key, cast.Value);
                casts.Add(Tuple.Create(character, handle, DateTime.Now.AddMilliseconds(cast.Value.Item2 - tick)));
                character.Buffs.Add(Tuple.Create(handle, cast.Key, casts));
                names.Add(string.Format("{0} ({1}s left)", battleBuffIndex.First(pair => pair.Value == cast.Key).Key, (cast.Value.Item2 - tick) / 1000));
            }
            joinNote = (0 < names.Count) ? string.Format("{0} joins the field with guild buff {1} of {2}", character.Name, string.Join(", ", names), group.Name) : null;
        }

        private string takeJoinNote()
        {
            string note = joinNote;
            joinNote = null;
            return note;
        }

        /// <summary>
        /// The battle buffs of the session's character whose time is over leave it (SN_BuffLeave).
        /// </summary>
        private string endBuffs(Session session)
        {
            List<Tuple<Character, uint, DateTime>> ended = casts.FindAll(cast => cast.Item1 == session.Character && cast.Item3 <= DateTime.Now);
            foreach (Tuple<Character, uint, DateTime> cast in ended)
            {
                Writer writer = new Writer(Logic.NProtocol.NCode.Game.Result.SN_BuffLeave);
                writer.Write(cast.Item1.Handle);
                writer.Write(cast.Item2);
                session.Send(writer);
                casts.Remove(cast);
            }
            return (0 < ended.Count) ? string.Format("{0}'s guild buff {1} ends", session.Character.Name, ended[0].Item2) : null;
        }

        /// <summary>
        /// The leader invites a character who plays and is in no guild: the answer with the name
        /// invited (GameGuild.OnInvite), SN_Invite to it as GameGuild.OnInvite takes it (the guild's
        /// number and name, its most members, the inviter's number and name). One who leads no
        /// guild, a full guild, or one in a guild is refused.
        /// </summary>
        private string QA_RequestInvite(Session session, Reader reader)
        {
            ulong charNo;
            reader.Read(out charNo);
            Group group = (null != session.Character) ? groupOf(session.Character) : null;
            if (null == group || group.Members[0].Character != session.Character)
            {
                return session.Refuse(Code.QA_RequestInvite, World.ErrorUnknown, "not a guild's leader");
            }
            Session invited = server.Sessions(EKind.Game).Find(other => null != other.Character && (ulong)other.Character.No == charNo);
            if (null == invited || null != groupOf(invited.Character) || group.Members.Count >= maxCount(group))
            {
                return session.Refuse(Code.QA_RequestInvite, World.ErrorUnknown, charNo + " plays nowhere, is in a guild, or " + group.Name + " is full");
            }
            invites.RemoveAll(invite => invite.Item1 == invited.Character && invite.Item2 == group);
            invites.Add(Tuple.Create(invited.Character, group, session));
            Writer answer = Session.Ack(Code.QA_RequestInvite);
            answer.Write(invited.Character.Name);
            session.Send(answer);
            Writer writer = new Writer(Code.SN_Invite);
            writer.Write(group.No);
            writer.Write(group.Name);
            writer.Write(maxCount(group));
            writer.Write((ulong)session.Character.No);
            writer.Write(session.Character.Name);
            invited.Send(writer);
            return string.Format("{0} invites {1} into {2}", session.Character.Name, invited.Character.Name, group.Name);
        }

        /// <summary>
        /// The one invited accepts: the answer; it gets its guild (SN_Join), the other connected
        /// members it (SN_Insert). Without the invitation, in a guild, or with the guild full, it
        /// is refused.
        /// </summary>
        private string QA_AcceptInvite(Session session, Reader reader)
        {
            ulong guildNo;
            int seenMax;
            reader.Read(out guildNo);
            reader.Read(out seenMax);
            Character character = session.Character;
            Tuple<Character, Group, Session> invite = invites.Find(each => each.Item1 == character && each.Item2.No == guildNo);
            if (null == character || null == invite || !groups.Contains(invite.Item2))
            {
                return session.Refuse(Code.QA_AcceptInvite, World.ErrorUnknown, "no invitation into guild " + guildNo);
            }
            Group group = invite.Item2;
            if (null != groupOf(character) || group.Members.Count >= maxCount(group))
            {
                return session.Refuse(Code.QA_AcceptInvite, World.ErrorUnknown, character.Name + " is in a guild or " + group.Name + " is full");
            }
            invites.RemoveAll(each => each.Item1 == character);
            foreach (Group other in groups)
            {
                other.Requests.Remove(character);
            }
            Member member = new Member { Character = character, Grade = GradeNormal, JoinTime = DateTime.Now };
            group.Members.Add(member);
            session.Send(Session.Ack(Code.QA_AcceptInvite));
            session.Send(write(new Writer(Code.SN_Join), group));
            foreach (Member other in group.Members)
            {
                Session otherSession = sessionOf(other.Character);
                if (null == otherSession || other == member)
                {
                    continue;
                }
                Writer insert = new Writer(Code.SN_Insert);
                insert.Write((ulong)character.No);
                insert.Write(member.Grade);
                insert.Write(member.Point);
                insert.Write(member.JoinTime);
                insert.Write(character.LastLoginTime);
                insert.Write(member.JoinTime);
                otherSession.Send(insert);
            }
            return string.Format("{0} accepts, joins {1}, {2} member(s)", character.Name, group.Name, group.Members.Count);
        }

        /// <summary>
        /// The one invited refuses: its inviter, if it plays, reads SN_InviteRefuse with its name.
        /// </summary>
        private string CN_InviteRefuse(Session session, Reader reader)
        {
            ulong guildNo;
            reader.Read(out guildNo);
            Tuple<Character, Group, Session> invite = invites.Find(each => each.Item1 == session.Character && each.Item2.No == guildNo);
            if (null == invite)
            {
                return "no invitation into guild " + guildNo;
            }
            invites.Remove(invite);
            if (null != invite.Item3.Character)
            {
                Writer writer = new Writer(Code.SN_InviteRefuse);
                writer.Write(session.Character.Name);
                invite.Item3.Send(writer);
            }
            return string.Format("{0} refuses to join {1}", session.Character.Name, invite.Item2.Name);
        }
}
}
