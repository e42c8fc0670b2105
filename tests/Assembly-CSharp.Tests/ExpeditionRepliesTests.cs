/*
 * These tests cover the expedition room's replies, with Hero1 driven through the client UI. Most
 * cases also use a second character from PartyTests.Second, which sends packets built with Writer
 * and reads the replies that Expect returns as a Reader. OpenRoom and OpenRoomOfField take the
 * client from the quick contents through the info popup into its own wait room as master. Shown
 * matches system message text. Packet fields are written and read in sequence, so reordering any
 * Write or Read call shifts every field after it.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class ExpeditionRepliesTests
    {
        /// <summary>
        /// Use this only when nothing has to happen before the room is made. Cases that need the
        /// second character, a friend or a guild first enter the field themselves and then call
        /// OpenRoomOfField.
        /// </summary>
        private static NGameObject.NObject.Field OpenRoom()
        {
            Play.EnterField("Hero1");
            return OpenRoomOfField(NGameObject.NObject.Static.Instance.Field);
        }

        private static NGameObject.NObject.Field OpenRoomOfField(NGameObject.NObject.Field field)
        {
            Play.OpenQuickContents();
            Play.Tap("ExpeditionSlot/Button");
            // With ?., a popup that is missing and a popup whose control is not built yet both
            // keep the wait going.
            Play.Until(() => null != field.Expedition?.Control, "the info popup");
            Play.Tap("BtnCreate");
            Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room");
            // The wait lets the wait room settle before the caller taps its buttons.
            Play.Wait(60);
            return field;
        }

        /// <summary>
        /// Unlike the event tests' helper, this one does not check IsShow, so any message item
        /// among the children with the exact text counts.
        /// </summary>
        private static bool Shown(NGameObject.NObject.Field field, string text)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // The master's private room opened to all shows the public room with its start countdown,
        // which the extend button puts off; a second change of the room, public now, changes nothing.
        [Fact]
        public void PublicRoomAndItsExtend()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(PublicRoom));
        }

        private static void PublicRoom()
        {
            Play.Start(true);
            try
            {
                var field = OpenRoom();
                var control = field.ExpeditionWaitRoom.Control;
                Play.Tap("PrivateRoom/BtnRoomChange");
                Play.Tap("BtnRoomChangeConfirm");
                // The change counts as done only once the public view is active and the private
                // view is inactive together.
                Play.Until(() => control.PublicRoomGameObject.activeSelf && !control.PrivateRoomGameObject.activeSelf, "the public room");
                Assert.True(Shown(field, "The room is open to all now."));
                // The 60 s start in the server's line is the same number the countdown button
                // shows below.
                Assert.True(Play.ServerSaid("CN_RoomChange: Hero1 opens its expedition room to all (1 in it), start in 60 s"));
                Assert.Equal("60", control.PublicRoom.TextBtnSecond.Label.text);

                Play.Tap("PublicRoom/BtnExtend");
                // Only the direction is checked: the countdown must climb from 60 to above 100.
                // int.Parse throws if the label ever holds something other than a number.
                Play.Until(() => int.Parse(control.PublicRoom.TextBtnSecond.Label.text) > 100, "the start put off");
                Assert.True(int.Parse(control.PublicRoom.TextSecond.Label.text) > 100);

                // Confirming a second time reaches the server, which finds no private room left to
                // open, so the view stays public.
                Play.Tap("BtnRoomChangeConfirm");
                Play.Until(() => Play.ServerSaid("CN_RoomChange: Hero1 has no private expedition room of its own to open"), "the second change ignored");
                Assert.True(control.PublicRoomGameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The info popup's quick entry joins another's public room of the shown mode as one of it,
        // in the wait room's world, the master told; it starts with the master's start. With no room
        // open to all, or on a mode above the level, it is refused with the game's message.
        [Fact]
        public void QuickEnterJoinsAPublicRoom()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(QuickEnter));
        }

        private static void QuickEnter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup");
                Play.Tap("BtnQuickEnter");
                // The first quick entry is tried before any room exists, so there is nothing to
                // join.
                Play.Until(() => Shown(field, "No expedition room is open to join."), "no room to join");
                // The next mode is above Hero1's level, so its quick entry is refused with the
                // level message. BtnModeLeft then returns to mode 0 before Hero2 makes a room.
                Play.Tap("BtnModeRight");
                Play.Tap("BtnQuickEnter");
                Play.Until(() => Shown(field, "Your level is not in this mode's level range."), "the level message");
                Play.Tap("BtnModeLeft");

                // The create request carries 27801 and then 0. The later server line shows these
                // as place 27801 and mode 0.
                Writer create = new Writer(Code.Game.Expedition.QA_Create);
                create.Write(27801);
                create.Write(0);
                second.Send(create);
                // The create reply is awaited first, so the room exists before it is opened to
                // all.
                second.Expect(Code.Game.Expedition.QA_Create);
                second.Send(new Writer(Code.Game.Expedition.CN_RoomChange));
                // Once SN_RoomChange arrives, Hero2's room is public and Hero1's quick entry can
                // find it.
                second.Expect(Code.Game.Expedition.SN_RoomChange);

                Play.Tap("BtnQuickEnter");
                // The world is read from the user entity here; the Field is only used for the wait
                // room's control.
                Play.Until(() => "Expedition01Wait" == Logic.Static.Entity.User.Property.World.Flyweight.Code && null != field.ExpeditionWaitRoom?.Control, "the wait room");
                Assert.True(Play.ServerSaid("QA_QuickEnter: Hero1 joins Hero2's public expedition room of mode 0 (2 in it), at place 27801"));
                var control = field.ExpeditionWaitRoom.Control;
                // Hero1 joins as an entry, so the entry view shows and the master view stays
                // hidden.
                Play.Until(() => control.PublicRoom.EntryObject.activeSelf && !control.PublicRoom.MasterObject.activeSelf, "the public room's entry view");
                Assert.True(control.PublicRoomGameObject.activeSelf && !control.PrivateRoomGameObject.activeSelf);
                Assert.Equal("2", control.TextUserCounting.Label.text);
                // The master is told of the entry with the joiner's name and the new count, read
                // in that order.
                Reader enter = second.Expect(Code.Game.Expedition.SN_EnterMessage);
                string name;
                int count;
                enter.Read(out name);
                enter.Read(out count);
                Assert.Equal("Hero1", name);
                Assert.Equal(2, count);

                // The master's start also takes Hero1 along into the expedition's world, with its
                // timer open.
                second.Send(new Writer(Code.Game.Expedition.QA_Start));
                Play.Until(() => "Expedition01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && field.MainInterface.Control.ExpeditionTimer.IsOpen(), "the expedition's world and timer");
                Assert.True(Play.ServerSaid("Hero1 starts the expedition at place 27802 for 1 min, 1 entries left"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The wait room's invite popup lists the friend playing, whose invite button invites it
        // with the room; a refusal is told, and the invitation accepted takes the friend into the
        // room, which is told of its entry; one in the room already is not invited again.
        [Fact]
        public void AFriendIsInvitedIntoTheRoom()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(InviteFriend));
        }

        private static void InviteFriend()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != field.UserList.Control && 1 == field.UserList.Control.UserListSet.UserListGroup.ListItem.Count, "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // The asker's number from the friend request is echoed back in the accept.
                Reader request = second.Expect(Code.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                Writer befriend = new Writer(Code.Game.User.QA_FriendAccept);
                befriend.Write(askerNo);
                second.Send(befriend);
                // Hero2 must appear in the friend tree as online, or the invite list below would
                // have no one to show.
                Play.Until(() => Logic.Static.Entity.User.Friend.Tree.Values.Any(friend => null != friend.FriendData && friend.FriendData.Online), "Hero2 a friend, online");
                Play.Key(UnityEngine.KeyCode.Escape);

                field = OpenRoomOfField(field);
                var popup = field.ExpeditionWaitRoom.Control.InvitePopup;
                Play.Tap("PrivateRoom/BtnInvite");
                // The invite list counts the one friend playing out of the shown limit.
                Play.Until(() => 1 == popup.ListInvite.ListItem.Count, "Hero2 in the invite list");
                Assert.Equal("1 / 30", popup.TextCounting.Label.text);
                Play.Tap("ListInvite/ScrollView/Item(Clone)/BtnInviteEnable");
                Play.Until(() => Shown(field, "Hero2 is invited."), "the invitation sent");
                Reader invited = second.Expect(Code.Game.Expedition.SN_Invite);
                // Deserialize reads its own part of the packet first. The reads after it start
                // past that part and must keep this order.
                Logic.NTable.NDynamic.Expedition.Deserialize(invited);
                ulong inviterNo;
                string inviter;
                long room;
                int index, mode;
                ushort infraIndex;
                invited.Read(out inviterNo);
                invited.Read(out inviter);
                invited.Read(out room);
                invited.Read(out index);
                invited.Read(out mode);
                invited.Read(out infraIndex);
                Assert.Equal("Hero1", inviter);
                // The room is identified by its master's number, so the room value equals the
                // inviter's number.
                Assert.Equal((long)inviterNo, room);

                // Both the refusal and the accept send back the invitation's infraIndex and room,
                // in that order.
                Writer refuse = new Writer(Code.Game.Expedition.CN_Refuse);
                refuse.Write(infraIndex);
                refuse.Write(room);
                second.Send(refuse);
                Play.Until(() => Shown(field, "Hero2 turned the invitation down."), "the refusal");

                Writer accept = new Writer(Code.Game.Expedition.QA_Accept);
                accept.Write(infraIndex);
                accept.Write(room);
                second.Send(accept);
                // Hero2 gets its accept reply first; only then is Hero1's view polled for the
                // entry.
                second.Expect(Code.Game.Expedition.QA_Accept);
                // The entry counts only when the entry notice shows and the room count reads 2
                // together.
                Play.Until(() => Shown(field, "Hero2 entered the room.") && "2" == field.ExpeditionWaitRoom.Control.TextUserCounting.Label.text, "Hero2 in the room");
                Assert.True(Play.ServerSaid("QA_Accept: Hero2 accepts, joins Hero1's expedition room of mode 0 (2 in it), at place 27801"));

                // Invited again, the one in the room already is not.
                Play.Tap("InvitePopup/BtnClose");
                Play.Tap("PrivateRoom/BtnInvite");
                Play.Until(() => 1 == popup.ListInvite.ListItem.Count, "Hero2 listed again");
                Play.Tap("ListInvite/ScrollView/Item(Clone)/BtnInviteEnable");
                // Hero2 is still listed, but inviting it is refused because it is already in an
                // expedition.
                Play.Until(() => Shown(field, "The one invited is in an expedition already."), "the invitation refused");
            }
            finally
            {
                Play.Stop();
            }
        }

        // Invited into another's room, the quick chat's refuse turns it down (the room told), and
        // its accept takes the player into the room's wait room as one of it; the master gone, the
        // room is its.
        [Fact]
        public void AnInvitationIsAnsweredFromTheQuickChat()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(AnswerInvitation));
        }

        private static void AnswerInvitation()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Writer create = new Writer(Code.Game.Expedition.QA_Create);
                create.Write(27801);
                create.Write(0);
                second.Send(create);
                second.Expect(Code.Game.Expedition.QA_Create);
                // This sends an invitation from Hero2's room to Hero1 by its number and name and
                // waits for Hero2's reply. It is used twice: first to refuse, then to accept.
                System.Action invite = () =>
                {
                    Writer writer = new Writer(Code.Game.Expedition.QA_InviteFriend);
                    writer.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                    writer.Write("Hero1");
                    second.Send(writer);
                    second.Expect(Code.Game.Expedition.QA_InviteFriend);
                };

                invite();
                // GameObject.Find does not return inactive objects, so finding the button means
                // the invitation is showing.
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnRefuse"), "the quick chat's invitation");
                Play.Tap("QuickChat/BtnRefuse");
                string name;
                // Hero2, as the room's master, is told the refuser's name.
                second.Expect(Code.Game.Expedition.SN_Refuse).Read(out name);
                Assert.Equal("Hero1", name);
                // A refusal leaves Hero1 out of any wait room.
                Assert.Null(field.ExpeditionWaitRoom);

                invite();
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the quick chat's second invitation");
                Play.Tap("QuickChat/BtnAccept");
                Play.Until(() => "Expedition01Wait" == Logic.Static.Entity.User.Property.World.Flyweight.Code && null != field.ExpeditionWaitRoom?.Control, "the wait room");
                var control = field.ExpeditionWaitRoom.Control;
                // Hero1 joins as an entry of the private room, not as its master.
                Play.Until(() => control.PrivateRoom.EntryObject.activeSelf && !control.PrivateRoom.MasterObject.activeSelf, "the private room's entry view");
                Assert.Equal("2", control.TextUserCounting.Label.text);
                Assert.True(Play.ServerSaid("QA_Accept: Hero1 accepts, joins Hero2's expedition room of mode 0 (2 in it), at place 27801"));

                // The master leaves: the one left is told and becomes the room's master.
                second.Send(new Writer(Code.Game.World.CQ_Respawn));
                // With Hero2 gone, the remaining member gets the master view, and the count drops
                // to 1.
                Play.Until(() => Shown(field, "Hero2 left the room.") && control.PrivateRoom.MasterObject.activeSelf, "the room handed over");
                Assert.Equal("1", control.TextUserCounting.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The invite popup's guild tab lists the guild member playing, whose invite button invites
        // it with the room.
        [Fact]
        public void AGuildMemberIsInvitedIntoTheRoom()
        {
            Isolated.Run(typeof(ExpeditionRepliesTests), nameof(InviteGuilder));
        }

        private static void InviteGuilder()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                Writer guild = new Writer(Code.Game.Guild.QA_Create);
                guild.Write("Dragons");
                second.Send(guild);
                // SN_Join confirms that Hero2 now has its guild, which is then the one recommended
                // to Hero1.
                second.Expect(Code.Game.Guild.SN_Join);
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu?.Control && 1 == field.GuildMenu.Control.SearchGroup.SearchList.ListItem.Count, "the guild recommended");
                Play.Tap("Item(Clone)/JoinButton");
                Play.Until(() => null != field.GuildSearchPopup?.Control, "the join popup");
                Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
                // Hero1's join request reaches the guild master as a join list.
                second.Expect(Code.Game.Guild.SN_JoinList);
                Writer take = new Writer(Code.Game.Guild.QA_AcceptJoin);
                // The master accepts Hero1 by its number and name.
                take.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                take.Write("Hero1");
                second.Send(take);
                // With ?., a missing guild leaves the comparison false rather than throwing.
                Play.Until(() => 2 == Logic.Static.Entity.User.Property.Guilder.Guild?.GuilderTree.Count, "the guild joined");
                Play.Key(UnityEngine.KeyCode.Escape);

                field = OpenRoomOfField(field);
                var popup = field.ExpeditionWaitRoom.Control.InvitePopup;
                Play.Tap("PrivateRoom/BtnInvite");
                // The guild tab lists guild members instead of friends.
                Play.Tap("InvitePopup/Tab/Guild");
                Play.Until(() => 1 == popup.ListInvite.ListItem.Count, "Hero2 in the guild's invite list");
                Play.Tap("ListInvite/ScrollView/Item(Clone)/BtnInviteEnable");
                Play.Until(() => Shown(field, "Hero2 is invited."), "the invitation sent");
                Assert.True(Play.ServerSaid("QA_InviteGuilder: Hero1 invites Hero2 into Hero1's expedition room of mode 0"));
                // Hero2 must also receive the invitation itself, not only see the server's line.
                second.Expect(Code.Game.Expedition.SN_Invite);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
