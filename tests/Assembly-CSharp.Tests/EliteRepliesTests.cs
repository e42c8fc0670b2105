/*
 * Exercises the elite wait room's replies and the mini dungeon's revive through the game's own
 * screens. The tests move the player by taps on named objects, wait on screen state or server log
 * lines with Play.Until, and for a second player write and read raw protocol packets through the
 * connection PartyTests.Second.Enter returns. Each reply needs its setup first: a friendship or a
 * guild membership before an invite, a private or public room before its buttons are pressed.
 * Field entry always comes first, and each body ends in Play.Stop inside a finally block.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class EliteRepliesTests
    {
        /// <summary>
        /// Presses the named object for the given number of frames, then waits two frames past the
        /// release so the action started by the press is handled; GameObject.Find gives null when
        /// no active object has that name.
        /// </summary>
        private static void Hold(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // The lobby's quick enter takes the player into the wait room's world with a public room,
        // its master, counting down its wait; the master's extension adds to the wait once, a
        // second one is refused and adds nothing.
        [Fact]
        public void QuickEnterOpensAPublicRoomWhoseWaitIsExtendedOnce()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(QuickEnter));
        }

        private static void QuickEnter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnEnter");
                // The public room's master object must show while the private room hides, which
                // tells the quick enter made Hero1 master of a new public room.
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control
                    && field.EliteWaitRoom.Control.PublicRoom.MasterObject.activeSelf && !field.EliteWaitRoom.Control.PrivateRoomGameObject.activeSelf, "the public room");
                Assert.True(Play.ServerSaid("CQ_QuickEnter: Hero1 quick enters elite dungeon 27701: public room at place 27721, its master, 30 s to wait"));
                NGameObject.NControl.NEliteWaitRoom.PublicRoom room = field.EliteWaitRoom.Control.PublicRoom;
                int before = int.Parse(room.TextSecond.Label.text);
                // Some seconds pass between the server opening the wait at 30 and this read, so
                // the shown count is accepted from 20 up to 30.
                Assert.InRange(before, 20, 30);

                Play.Tap("PublicRoom/BtnExtend");
                // A count above 30 can only come from the extension, since the wait started at 30
                // and only counts down otherwise.
                Play.Until(() => int.Parse(room.TextSecond.Label.text) > 30, "the extended wait");
                Assert.True(Play.ServerLines.Any(line => line.Contains("CQ_TimeExtend: Hero1 extends the public room of elite dungeon 27701 to")));
                // The extended count is kept so the refused second extension can be checked
                // against it.
                int extended = int.Parse(room.TextSecond.Label.text);

                Play.Tap("PublicRoom/BtnExtend");
                // The room allows one extension, so the second one is refused in the server's log.
                Play.Until(() => Play.ServerSaid("CQ_TimeExtend: refused, Hero1 has used the room's extension"), "the refused extension");
                Play.Wait(30);
                // After 30 more frames the count may only have fallen; a value at or below the
                // extended one shows the refusal added nothing.
                Assert.True(int.Parse(room.TextSecond.Label.text) <= extended);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The private room's master opens it to all: the change prompt's cancel sends nothing, its
        // confirm turns the room into the public room with the master's buttons and its wait.
        [Fact]
        public void APrivateRoomIsOpenedToAllByItsRoomChange()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(RoomChange));
        }

        private static void RoomChange()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control
                    && field.EliteWaitRoom.Control.PrivateRoom.MasterObject.activeSelf && !field.EliteWaitRoom.Control.PublicRoomGameObject.activeSelf, "the private room");
                NGameObject.NControl.EliteWaitRoom room = field.EliteWaitRoom.Control;

                // The change prompt is shown and hidden on the client alone; the ten-frame wait
                // gives any sent request time to reach the server's log before the check.
                Play.Tap("PrivateRoom/BtnRoomChange");
                Assert.True(room.PrivateRoom.RoomChangeObject.activeSelf);
                Play.Tap("PrivateRoom/BtnRoomChangeCancel");
                Assert.False(room.PrivateRoom.RoomChangeObject.activeSelf);
                Play.Wait(10);
                Assert.False(Play.ServerSaid("CQ_RoomChange"));

                Play.Tap("PrivateRoom/BtnRoomChange");
                // The prompt must be opened again before its confirm button can be tapped.
                Play.Tap("PrivateRoom/BtnRoomChangeConfirm");
                // The confirm swaps the shown rooms: the public one shows and the private one
                // hides.
                Play.Until(() => room.PublicRoomGameObject.activeSelf && !room.PrivateRoomGameObject.activeSelf, "the public room");
                Assert.True(Play.ServerSaid("CQ_RoomChange: Hero1 opens the room of elite dungeon 27701 to all, 30 s to wait"));
                Assert.True(room.PublicRoom.MasterObject.activeSelf);
                // The public room starts its wait from the 30 seconds the server gave the opened
                // room.
                Assert.Equal("30", room.PublicRoom.TextBtnSecond.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The room's master invites a friend who plays from the invite popup (the friends with an
        // elite ticket left): the chat tells it, the friend is told the room; the friend's refusal
        // is told to the master, and a friend's accept takes it into the room.
        [Fact]
        public void AFriendInvitedToTheRoomRefusesOrAccepts()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(InviteFriend));
        }

        private static void InviteFriend()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("FriendMenu/Button");
                // Hero2 is the only entry in the user list, so the first row's select button picks
                // Hero2 for the friend request.
                Play.Until(() => null != field.UserList.Control && 1 == field.UserList.Control.UserListSet.UserListGroup.ListItem.Count, "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // Hero2 reads the SN_FriendRequest notice, takes the asker's number from its head
                // and sends it back in QA_FriendAccept, which makes the two friends.
                Reader request = second.Expect(Code.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                Writer accept = new Writer(Code.Game.User.QA_FriendAccept);
                accept.Write(askerNo);
                second.Send(accept);
                // The friendship counts once a friend entry carries FriendData saying the friend
                // is online.
                Play.Until(() => Logic.Static.Entity.User.Friend.Tree.Values.Any(friend => null != friend.FriendData && friend.FriendData.Online), "Hero2 a friend, online");
                // Hero2 holds one elite ticket, which places Hero2 in the invite popup's list
                // later on.
                Assert.Equal(1, Logic.Static.Entity.User.Friend.Tree.Values.Single(friend => null != friend.FriendData).FriendData.EliteTicketCount);
                // Escape closes the friend windows, and the thirty-frame wait lets them close
                // before the quick contents are opened.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(30);

                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control && field.EliteWaitRoom.Control.PrivateRoom.MasterObject.activeSelf
                    && !field.EliteWaitRoom.Control.PublicRoomGameObject.activeSelf, "the private room");
                NGameObject.NControl.NEliteWaitRoom.InvitePopup popup = field.EliteWaitRoom.Control.InvitePopup;
                // The invite popup starts hidden in a new private room and shows only after
                // BtnInvite.
                Assert.False(popup.gameObject.activeSelf);
                Play.Tap("PrivateRoom/BtnInvite");
                Play.Until(() => popup.gameObject.activeSelf && 1 == popup.ListInvite.ListItem.Count, "Hero2 in the invite popup");
                var row = (NGameObject.NControl.NEliteWaitRoom.EliteInviteItem)popup.ListInvite.ListItem[0].Item;
                Assert.Equal("Hero2", row.TextName.Label.text);
                // The row's invite button is tapped through its object, then two frames pass so
                // the tap is handled.
                UnityEngine.Input.Tap(row.BtnInviteEnable.gameObject);
                Play.Wait(2);
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                Play.Until(() => chat.Any(data => "You invited Hero2." == data.Msg), "the invitation in the chat");
                // The hidden button shows this friend's invite was sent from the row.
                Assert.False(row.BtnInviteEnable.gameObject.activeSelf);
                Assert.True(Play.ServerSaid("CQ_InviteFriend: Hero1 invites Hero2 to the room of elite dungeon 27701"));

                // SN_Invite's fields must be read in the order they were written: master number,
                // master name, dungeon, handle, frame and infra; reading out of order mixes the
                // values.
                Reader invite = second.Expect(Code.Game.Elite.SN_Invite);
                ulong masterNo;
                string masterName;
                int dungeon;
                uint handle, frame;
                ushort infra;
                invite.Read(out masterNo);
                invite.Read(out masterName);
                invite.Read(out dungeon);
                invite.Read(out handle);
                invite.Read(out frame);
                invite.Read(out infra);
                Assert.Equal("Hero1", masterName);
                Assert.Equal(27701, dungeon);
                // The refusal echoes infra and then handle from the invite, and the master is told
                // of it in the chat.
                Writer refuse = new Writer(Code.Game.Elite.CN_Refuse);
                refuse.Write(infra);
                refuse.Write(handle);
                second.Send(refuse);
                Play.Until(() => chat.Any(data => "Hero2 refused the invitation." == data.Msg), "the refusal in the chat");

                // The accept echoes infra, handle and frame from the same invite used for the
                // refusal, and SA_Accept is read before the server's log is checked.
                Writer take = new Writer(Code.Game.Elite.CQ_Accept);
                take.Write(infra);
                take.Write(handle);
                take.Write(frame);
                second.Send(take);
                second.Expect(Code.Game.Elite.SA_Accept);
                Play.Until(() => Play.ServerSaid("CQ_Accept: Hero2 accepts Hero1's invitation into the room of elite dungeon 27701"), "the accept");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The invite popup's guild tab lists the guild's members who play with an elite ticket
        // left; a row invites one, which the chat tells and the member is told the room.
        [Fact]
        public void AGuildMemberIsInvitedFromTheGuildTab()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(InviteGuilder));
        }

        private static void InviteGuilder()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                // Hero1 creates a guild named Dragons from the search group's create popup;
                // Play.Type enters the name before the create button is tapped.
                Play.Tap("SearchGroup/CreateButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild, "the guild created");
                // Hero2 connects only once the guild exists and sends a join request, which must
                // show in the guild's JoinTree.
                var second = PartyTests.Second.Enter("Hero2");
                var request = new Writer(Code.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                second.Send(request);
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                // The join tab lists the one request, and accepting it brings the guild to two
                // guilders.
                Play.Tap("InfoGroup/Tab/Join");
                Play.Until(() => 1 == field.GuildMenu.Control.InfoGroup.GuilderList.ListItem.Count, "Hero2's request shown");
                Play.Tap("Item(Clone)/AcceptButton");
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");
                // Escape closes the guild window, and the wait lets it close before the quick
                // contents are opened.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(30);

                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control && field.EliteWaitRoom.Control.PrivateRoom.MasterObject.activeSelf
                    && !field.EliteWaitRoom.Control.PublicRoomGameObject.activeSelf, "the private room");
                NGameObject.NControl.NEliteWaitRoom.InvitePopup popup = field.EliteWaitRoom.Control.InvitePopup;
                Play.Tap("PrivateRoom/BtnInvite");
                Play.Until(() => popup.gameObject.activeSelf, "the invite popup");
                // The popup opens on a list that holds no one, since Hero2 is no friend here; the
                // guild tab must be chosen to list Hero2.
                Assert.Empty(popup.ListInvite.ListItem);
                Play.Tap("InvitePopup/Tab/Guild");
                Play.Until(() => 1 == popup.ListInvite.ListItem.Count, "Hero2 in the guild tab");
                var row = (NGameObject.NControl.NEliteWaitRoom.EliteInviteItem)popup.ListInvite.ListItem[0].Item;
                Assert.Equal("Hero2", row.TextName.Label.text);
                UnityEngine.Input.Tap(row.BtnInviteEnable.gameObject);
                Play.Wait(2);
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                Play.Until(() => chat.Any(data => "You invited Hero2." == data.Msg), "the invitation in the chat");
                // An invite from the guild tab is logged as CQ_InviteGuilder, not CQ_InviteFriend.
                Assert.True(Play.ServerSaid("CQ_InviteGuilder: Hero1 invites Hero2 to the room of elite dungeon 27701"));
                // Only the invite's first two fields are read here, which is enough to check the
                // master's name.
                Reader invite = second.Expect(Code.Game.Elite.SN_Invite);
                ulong masterNo;
                string masterName;
                invite.Read(out masterNo);
                invite.Read(out masterName);
                Assert.Equal("Hero1", masterName);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Slain in the mini dungeon (a snail hit twice strikes back twice), the player gets the
        // dungeon's revive popup: its buff freezer check stays off without a freezer in the bag,
        // and its revive stands the player again where it lies and closes the popup.
        [Fact]
        public void TheMiniDungeonsRevivePopupRevivesTheSlainPlayer()
        {
            Isolated.Run(typeof(EliteRepliesTests), nameof(MiniDungeonRevive));
        }

        private static void MiniDungeonRevive()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The entry popup's PlayTime1 choice, its enter button and its confirm lead to the
                // dungeon's screen.
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != field.NewMiniDungeonPopup?.Control, "the entry popup");
                Play.Tap("PlayTime1");
                Play.Tap("BtnEnter");
                Play.Tap("BtnConfirm");
                Play.Until(() => null != field.NewMiniDungeon?.Control, "the dungeon's screen");
                NGameObject.NControl.NMiniDungeon.NewRevivePopup popup = field.NewMiniDungeon.Control.RevivePopup;
                // The revive popup belongs to the dungeon's screen and stays hidden while the
                // player lives.
                Assert.False(popup.gameObject.activeSelf);

                // Waiting for two meets lines makes sure the dungeon's monsters are in place
                // before the walk starts.
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("Hero1 meets 2 monsters and drops")), "the dungeon's snails");
                Play.Wait(30);
                // The walk's pace is the clock's: the button is held until the snail at 300 is in reach.
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Absolute.x >= 200);
                // A one-frame attack; the snail's strike back leaves Hero1 at health 50 in the
                // server's log.
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("Hero1 health 50"), "the first strike back");
                Hold("AttackButton", 1);
                // This wait has its own limit of 20000, for the slain snail to stand again.
                Play.Until(() => Play.ServerSaid("1 monsters stand again"), "the snail standing again", 20000);
                Play.Wait(30);
                // The next attack draws a second strike back of 50, which kills Hero1 at health 50
                // and opens the revive popup.
                Hold("AttackButton", 1);
                Play.Until(() => popup.gameObject.activeSelf, "the revive popup");
                Assert.True(Play.ServerLines.Any(line => line.Contains("it strikes back for 50, Hero1 dies")));

                // With no freezer in the bag, tapping the freezer's use button leaves its check
                // icon off.
                Play.Tap("BuffFreezerItemUseButton");
                Assert.False(popup.CheckIconObject.activeSelf);
                Play.Tap("RevivePopup/BtnConfirm");
                Play.Until(() => !popup.gameObject.activeSelf, "the popup closed");
                // The server's line records the revive in the mini dungeon and a single death.
                Assert.True(Play.ServerLines.Any(line => line.Contains("QA_MinidungeonRevive: Hero1 revives in the mini dungeon at") && line.Contains("died 1 time(s)")));
                Play.Until(() => !field.PC.ActionNew.IsDead, "the player standing again");
                // The field's EliteEffect is null again once the revive's effect has played.
                Play.Until(() => null == field.EliteEffect, "the revive's effect played and closed");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
