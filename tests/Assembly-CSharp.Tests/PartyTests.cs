/*
 * Holds the party and friend tests that need a second character, together with Second, which plays
 * that character over TCP using the game's packet Writer and Reader. Second.Enter logs in at the
 * login server and moves to a game channel. It then joins the lobby with the key, frame and OTP
 * from QA_Away, creates and selects a character, and syncs into Hero1's world. Expect is the only
 * reader of incoming bytes and keeps any unread bytes in received. Meet and Join build the common
 * start of a selected Hero2 row and a party of two. Rows, Select and Shown read the user list and
 * the system messages. Other test classes reuse Second through its internal access.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class PartyTests
    {
        // A second player through the server stand-in, in the game's own packets: it logs in, joins
        // the channel that the game plays in, creates a character and stands in the same world.
        internal class Second
        {
            /// <summary>
            /// Each Second owns one socket. Enter builds two, one to the login server and one to
            /// the game server, and returns only the game one.
            /// </summary>
            private readonly Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            /// <summary>
            /// Bytes received but not yet consumed by Expect. It starts empty and keeps any partial
            /// packet, and any packets behind a match, for the next call.
            /// </summary>
            private byte[] received = new byte[0];

            private Second(int port)
            {
                socket.Connect("127.0.0.1", port);
                // With a 10000 ms timeout, Receive throws when nothing arrives, instead of
                // blocking the test for ever.
                socket.ReceiveTimeout = 10000;
            }

            public void Send(Writer writer)
            {
                socket.Send(writer.ToArray());
            }

            // The next packet of that code; those before it are passed over.
            public Reader Expect(uint code)
            {
                while (true)
                {
                    // The inner loop runs only while a whole packet is buffered, meaning a header
                    // and a body of the header's Length: a body of length L needs Header.Size + L
                    // bytes. Packets of other codes are cut off and dropped. On a match the method
                    // returns, and the remaining bytes stay in received. For example, with one
                    // complete packet and half of the next buffered, the first is consumed and the
                    // half is kept.
                    while (received.Length >= Header.Size && received.Length - Header.Size >= Header.Parse(received, 0).Length)
                    {
                        Header header = Header.Parse(received, 0);
                        int end = Header.Size + (int)header.Length;
                        byte[] body = received[Header.Size..end];
                        received = received[end..];
                        if (header.Code == code)
                        {
                            return new Reader(new Swift.Infra.Message(code, body));
                        }
                    }
                    // When no complete packet is buffered, up to 8192 more bytes are read and
                    // appended. A result of 0 means the peer closed the connection, which fails
                    // the test.
                    byte[] buffer = new byte[8192];
                    int size = socket.Receive(buffer);
                    Assert.True(size > 0, "the server closed the second player");
                    received = received.Concat(buffer.Take(size)).ToArray();
                }
            }

            public static Second Enter(string name, ushort infraIndex = 0)
            {
                // The client's latest version gives both the login server's port and the version
                // string sent in CN_DevLogin.
                Version version = ClientLogic.NXml.Version.LatestVersion;
                Second login = new Second(int.Parse(ClientLogic.NXml.Version.GetLoginServerPort(version)));
                Writer writer = new Writer(Code.Login.CN_DevLogin);
                writer.Write(version.ToString());
                writer.Write(name);
                writer.Write(false);
                writer.Write(Logic.Static.Entity.Version);
                login.Send(writer);
                // Only SN_Login's arrival matters before asking to move; its contents are not
                // read.
                login.Expect(Code.Login.SN_Login);
                writer = new Writer(Code.Login.CN_AwayDevelop);
                // An infraIndex of 0 means the channel Hero1 is connected to; any other value
                // picks that channel.
                writer.Write(0 == infraIndex ? Logic.Static.Entity.GameServer.ConnectedChannel.InfraIndex : infraIndex);
                login.Send(writer);
                Reader away = login.Expect(Code.Login.QA_Away);
                byte result, ok;
                uint key, frame;
                int otp;
                ushort loginInfra, port, infra;
                string ip;
                // All fields are read in the packet's order. result, ip and infra are read only
                // because they stand before or after the values used.
                away.Read(out result);
                away.Read(out key);
                away.Read(out frame);
                away.Read(out otp);
                away.Read(out loginInfra);
                away.Read(out ip);
                away.Read(out port);
                away.Read(out infra);

                Second game = new Second(port);
                writer = new Writer(Code.Game.Join.CN_JoinLobby);
                writer.Write(Logic.Static.Entity.Version);
                // CN_JoinLobby sends back the key, frame, otp and login infra exactly as QA_Away
                // gave them.
                writer.Write(key);
                writer.Write(frame);
                writer.Write(otp);
                writer.Write(loginInfra);
                writer.Write("test");
                writer.Write(0);
                game.Send(writer);
                game.Expect(Code.Game.Join.SN_JoinLobby);
                // Job, gender, the name, then body, cloth, face, hair, hair colour, top, bottom,
                // shoes, lens colour, ear and the option.
                writer = new Writer(Code.Game.Join.QA_CreateCharacter);
                writer.Write((ushort)1);
                writer.Write((ushort)1);
                writer.Write(name);
                foreach (ushort part in new ushort[] { 1, 0, 1, 1, 1, 0, 0, 0, 1, 1 })
                {
                    writer.Write(part);
                }
                writer.Write(0);
                game.Send(writer);
                Reader created = game.Expect(Code.Game.Join.QA_CreateCharacter);
                created.Read(out ok);
                // A first byte of 0 means the character was created; any other value fails here.
                Assert.Equal(0, ok);
                // The answer ends with the new character's number.
                var rest = new System.Collections.Generic.List<byte>();
                // Every remaining byte is collected and the last 8 are taken as the character's
                // number. For example, with 20 bytes left, BitConverter reads bytes 12 to 19 in
                // the machine's byte order.
                while (created.Read(out ok))
                {
                    rest.Add(ok);
                }
                writer = new Writer(Code.Game.Join.QA_SelectCharacter);
                writer.Write(BitConverter.ToInt64(rest.ToArray(), rest.Count - 8));
                game.Send(writer);
                game.Expect(Code.Game.Join.SN_JoinField);
                // CN_Sync with Hero1's last world index puts Hero2 in the same world, where
                // Hero1's user list can show it.
                writer = new Writer(Code.Game.World.CN_Sync);
                writer.Write(Logic.Static.Entity.User.Property.Player.LastPosition.WorldFlyweight.Index);
                game.Send(writer);
                // Only the game socket is returned; the login socket is not closed here.
                return game;
            }
        }

        private static NGameObject.NControl.NUserList.UserListSet List()
        {
            return NGameObject.NObject.Static.Instance.Field.UserList.Control.UserListSet;
        }

        private static string[] Rows()
        {
            // Rows returns the names in list order, which the tests compare with SequenceEqual or
            // Assert.Equal.
            return List().UserListGroup.ListItem.Select(row => (row.Item as NGameObject.NControl.NUserList.UserListItemSet).SelectUserData.CharName).ToArray();
        }

        // Hero1 enters the field, Hero2 stands beside it; Hero1's user list lists Hero2, selected.
        private static Second Meet()
        {
            Play.EnterField("Hero1");
            Second second = Second.Enter("Hero2");
            Play.Tap("FriendMenu/Button");
            // The wait needs the user list's Control first, and then a list holding exactly Hero2.
            Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.UserList.Control && Rows().SequenceEqual(new[] { "Hero2" }), "Hero2 in the user list");
            // Hero2's row is the only one, so this taps its select button.
            Play.Tap("Item(Clone)/BtnSelect");
            return second;
        }

        // The selected row is invited and the second player accepts: they are a party.
        private static void Join(Second second)
        {
            Play.Tap("InfoSet/BtnPartyInvite");
            Play.Tap("PartyInvite/BtnConfirm");
            Reader invite = second.Expect(Code.Game.Party.SN_Invite);
            ulong inviterNo;
            uint handle, partyFrame;
            string inviter;
            ushort infra;
            invite.Read(out inviterNo);
            invite.Read(out handle);
            invite.Read(out inviter);
            invite.Read(out partyFrame);
            invite.Read(out infra);
            // The invite must come from Hero1 before Hero2 accepts it.
            Assert.Equal("Hero1", inviter);
            Writer accept = new Writer(Code.Game.Party.CQ_Accept);
            accept.Write(true);
            accept.Write(inviterNo);
            accept.Write(partyFrame);
            accept.Write(infra);
            second.Send(accept);
            // The party exists on Hero1's side once Player.Party is no longer null.
            Play.Until(() => null != Logic.Static.Entity.User.Property.Player.Party, "the party made");
        }

        // Taps the row of that name.
        private static void Select(string name)
        {
            // Single throws when no row, or more than one row, has that name, so a missing or
            // duplicate name fails the test here.
            var row = List().UserListGroup.ListItem.Select(item => item.Item as NGameObject.NControl.NUserList.UserListItemSet).Single(item => name == item.SelectUserData.CharName);
            UnityEngine.Input.Tap(row.BtnSelect.gameObject);
            Play.Wait(2);
        }

        private static bool Shown(string text)
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // The user list shows the other character in the world; it is invited, refuses, is invited
        // again and accepts, and the party tab lists both. Inviting it again, now that it is in a party, is refused with the
        // game's message; the leader hands the party over, leaves, and the other's party of one is
        // broken up.
        [Fact]
        public void InviteAcceptListAndLeave()
        {
            Isolated.Run(typeof(PartyTests), nameof(Party));
        }

        private static void Party()
        {
            Play.Start(true);
            try
            {
                Second second = Meet();
                Play.Tap("InfoSet/BtnPartyInvite");
                Play.Tap("PartyInvite/BtnConfirm");
                ulong inviterNo;
                // Only inviterNo, the first field, is read, because the refusal sends nothing
                // else.
                second.Expect(Code.Game.Party.SN_Invite).Read(out inviterNo);
                Writer refuse = new Writer(Code.Game.Party.CN_Refusal);
                refuse.Write(inviterNo);
                second.Send(refuse);
                Play.Until(() => Shown("Hero2 refused the party invitation."), "the refusal shown");

                // Join invites again through the row that Meet selected.
                Join(second);
                // Shown matches any message still on screen, so the invitation's message is
                // checked after the party is made.
                Assert.True(Shown("You invited Hero2 to a party."));

                // The nearby tab still lists Hero2 as it was; inviting it again is refused.
                Play.Tap("InfoSet/BtnPartyInvite");
                Play.Tap("PartyInvite/BtnConfirm");
                Play.Until(() => Shown("That character is already in a party."), "the refusal's message");
                // The client's message and the server's refusal line are awaited one after the
                // other.
                Play.Until(() => Play.ServerSaid("CQ_Invite: refused, Hero2 is in a party"), "the refusal's line");

                Play.Tap("UserListSet/Tab/Party");
                // The party tab lists Hero1 first, then Hero2.
                Assert.Equal(new[] { "Hero1", "Hero2" }, Rows());

                // The leader hands the party to Hero2.
                Select("Hero2");
                Play.Tap("PartySet/BtnChangeLeader");
                Play.Tap("PartyChangeLeader/BtnConfirm");
                // Leader is null-checked before its name, so the wait does not throw while the
                // party is updated.
                Play.Until(() => null != Logic.Static.Entity.User.Property.Player.Party.Leader && "Hero2" == Logic.Static.Entity.User.Property.Player.Party.Leader.CharName, "Hero2 the leader");
                // Hero2's socket must receive SN_ChangeLeader; Expect skips any earlier packets.
                second.Expect(Code.Game.Party.SN_ChangeLeader);

                Play.Tap("PartySet/BtnLeave");
                Play.Tap("PartyLeave/BtnConfirm");
                // After Hero1 leaves, Player.Party is null, Hero2 receives SN_Final, and the
                // server's line says the party was broken up.
                Play.Until(() => null == Logic.Static.Entity.User.Property.Player.Party, "the party left");
                second.Expect(Code.Game.Party.SN_Final);
                Play.Until(() => Play.ServerSaid("CQ_Leave: Hero1 leaves, the party is broken up"), "the leave's line");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The nearby Hero2 is asked to be friends and accepts; the friends tab lists it. Asking it
        // again is refused with the game's message. Deleted, it leaves the list.
        [Fact]
        public void AskAFriendAndList()
        {
            Isolated.Run(typeof(PartyTests), nameof(Friends));
        }

        private static void Friends()
        {
            Play.Start(true);
            try
            {
                Second second = Meet();
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");

                Reader request = second.Expect(Code.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                Writer accept = new Writer(Code.Game.User.QA_FriendAccept);
                accept.Write(askerNo);
                second.Send(accept);
                var friends = Logic.Static.Entity.User.Friend.Tree.Values;
                // A friend counts only when its FriendData exists, is named Hero2 and is online.
                Play.Until(() => friends.Any(friend => null != friend.FriendData && "Hero2" == friend.FriendData.Name && friend.FriendData.Online), "Hero2 a friend, online");
                Assert.True(Shown("You asked Hero2 to be friends."));

                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // Asking an existing friend again gives the game's refusal message.
                Play.Until(() => Shown("That character is already your friend."), "the refusal's message");

                Play.Tap("UserListSet/Tab/Friend");
                // Opening the friends tab asks the server for the friend list; the server's line
                // reports one friend before the rows are awaited.
                Play.Until(() => Play.ServerSaid("CN_FriendMiniView: Hero1 lists 1 friends"), "the friends asked for");
                Play.Until(() => Rows().SequenceEqual(new[] { "Hero2" }), "Hero2's row");
                Assert.Equal(new[] { "Hero2" }, Rows());

                Select("Hero2");
                Play.Tap("FriendSet/BtnFriendDelete");
                Play.Tap("FriendDelete/BtnConfirm");
                // Both the list's rows and the friend collection must be empty, and Hero2 then
                // receives SN_FriendDelete.
                Play.Until(() => 0 == Rows().Length && 0 == friends.Count, "Hero2 a friend no more");
                second.Expect(Code.Game.User.SN_FriendDelete);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The leader puts the member out of their party of two, which is then broken up.
        [Fact]
        public void LeaderPutsAMemberOut()
        {
            Isolated.Run(typeof(PartyTests), nameof(Kick));
        }

        private static void Kick()
        {
            Play.Start(true);
            try
            {
                Second second = Meet();
                Join(second);
                Play.Tap("UserListSet/Tab/Party");
                Select("Hero2");
                Play.Tap("PartySet/BtnKick");
                Play.Tap("PartyKick/BtnConfirm");
                // With only two members, kicking Hero2 leaves Hero1 with no party. Hero2 receives
                // SN_Kick, and the server's line reports 1 member staying.
                Play.Until(() => null == Logic.Static.Entity.User.Property.Player.Party, "the party broken up");
                second.Expect(Code.Game.Party.SN_Kick);
                Play.Until(() => Play.ServerSaid("CQ_Kick: Hero1 puts Hero2 out of the party, 1 stay"), "the kick's line");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
