/*
 * Checks server pushes that change the user's or account's state and must show in the client:
 * cristals left after a lobby slot purchase, megaphone shouts returning into the chat, a
 * level-based account blessing and a friend's spent elite ticket. Each fact runs a private method
 * through Isolated.Run, and each method starts the client with Play.Start, enters the field as
 * Hero1 and calls Play.Stop in finally. The friend test also drives a second connection from
 * PartyTests.Second, writing and reading raw packets to act as Hero2.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UserPushesTests
    {
        // A slot bought in the lobby for cristals (500 of the 800 that the console gave): the server
        // stand-in's SN_ChangeCrystal puts the cristals left on the character select's label.
        [Fact]
        public void TheLobbySlotBuyShowsTheCristalsLeft()
        {
            Isolated.Run(typeof(UserPushesTests), nameof(LobbySlotBuy));
        }

        private static void LobbySlotBuy()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Cash 500");
                // The console adds 500 and the wait needs the account cash to reach 800, the
                // figure the lobby label must show later.
                Play.Until(() => 800 == Logic.Static.Entity.Account.Cash, "the cristals given");
                Play.CloseConsole();
                // Escape is pressed up to three times, with a pause before each, until the exit
                // popup's select button exists; the Until after the loop fails the test if it
                // never appears.
                for (int i = 0; i < 3 && null == UnityEngine.GameObject.Find("exitpopup(Clone)/SelectButton"); i++)
                {
                    Play.Wait(20);
                    Play.Key(UnityEngine.KeyCode.Escape);
                }
                Play.Until(() => null != UnityEngine.GameObject.Find("exitpopup(Clone)/SelectButton"), "the exit popup");
                Play.Tap("exitpopup(Clone)/SelectButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("BuySlotButton"), "the lobby's slot to buy");
                // Kept across the purchase so the final wait watches this same label go from 800
                // to 300, the cash the server reports left.
                NGameObject.NControl.CharacterSelect select = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
                Assert.Equal("800", select.CashText.Label.text);

                Play.Tap("BuySlotButton");
                Play.Wait(30);
                // The second tap hits the button of the same name inside the LobbyPopup clone
                // opened by the first.
                Play.Tap("LobbyPopup(Clone)/BuySlotButton");
                Play.Until(() => Play.ServerSaid("QA_BuyCharacterSlot: 4 slots, cash 300"), "the slot bought");
                Play.Until(() => "300" == select.CashText.Label.text, "the cristals left shown");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A three line megaphone (36601) sent empty opens the fail popup and nothing goes out; its
        // lines go out for one megaphone and come back (SN_UseMegaphoneThreeLine) into the chat; a
        // high megaphone's (36600) line comes back with the user's channel (SN_UseMegaphoneHight).
        [Fact]
        public void TheThreeLineAndHighMegaphonesShout()
        {
            Isolated.Run(typeof(UserPushesTests), nameof(ThreeLineAndHigh));
        }

        private static void ThreeLineAndHigh()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Two of each megaphone are given, so after one use of each the server lines below
                // report 1 left.
                Play.Command("Inventory Item 36600 2");
                Play.Wait(20);
                Play.Command("Inventory Item 36601 2");
                Play.Until(() => Play.ServerSaid("Item : 36601 x2"), "the megaphones given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_ThreeLineMegaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.MegaphoneThreeLine && null != field.MegaphoneThreeLine.Control, "the three line input");
                // Submitting with both lines empty must open the fail popup; the count asserted
                // later shows this submit sent nothing.
                Play.Tap("megaphonethreeline(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneFailPopup && null != field.MegaphoneFailPopup.Control, "the empty lines' fail popup");
                Play.Tap("megaphonefailpopup(Clone)/SubmitButton");
                Play.Tap("FisrtInputBoutton");
                Play.Type("one");
                Play.Tap("SecondInputBoutton");
                Play.Type("two");
                Play.Tap("megaphonethreeline(Clone)/SubmitButton");
                Play.Wait(30);
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                // The chat's data values are taken once and polled by both waits, which look for a
                // megaphone entry with Hero1's name and the exact message.
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                // The two typed lines come back joined by a newline, while the server logs them
                // joined with a slash.
                Play.Until(() => chat.Any(data => data.Megaphone.Use && data.Msg == "one\ntwo" && data.Name == "Hero1"), "the lines in the chat");
                // Exactly one matching server line rules out a second send, such as one from the
                // empty submit.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseMegaphoneThreeLine: Hero1 shouts \"one / two\" with 36601, heard by 1, 1 left")));

                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_HighMegaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The wait also needs the popup's HightTextGroup active before its input is
                // tapped.
                Play.Until(() => null != field.MegaphoneNH && null != field.MegaphoneNH.Control && field.MegaphoneNH.Control.HightTextGroup.activeSelf, "the high megaphone's input");
                Play.Tap("InputBoutton");
                Play.Type("hello all");
                Play.Tap("megaphonenh(Clone)/SubmitButton");
                Play.Wait(30);
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                Play.Until(() => chat.Any(data => data.Megaphone.Use && data.Msg == "hello all" && data.Name == "Hero1"), "the high shout in the chat");
                Assert.True(Play.ServerSaid("QA_UseMegaphoneHight: Hero1 shouts \"hello all\" from channel 1 with 36600, heard by 1, 1 left"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The first slot's character reaching the CharacterSlotAbility row's level 10 (the console's
        // level, 5 first, which reaches none) gives the account that row's blessing (BlessingAttack1)
        // from the server stand-in's SN_UpdateBlessing.
        [Fact]
        public void ALevelOfTheSlotAbilityGivesItsBlessing()
        {
            Isolated.Run(typeof(UserPushesTests), nameof(LevelBlessing));
        }

        private static void LevelBlessing()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // The account's blessing object is kept and polled through IsEnable, so both
                // checks watch the same object.
                var blessing = Logic.Static.Entity.Account.Blessing;
                Play.OpenConsole();
                Play.Command("Inventory Level 5");
                Play.Until(() => 5 == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "level 5");
                // The pause gives the server time to push a blessing after level 5; none being
                // enabled then shows level 5 is below the row's level.
                Play.Wait(30);
                Assert.False(blessing.IsEnable());
                Play.Command("Inventory Level 10");
                Play.Until(() => blessing.IsEnable(), "the blessing");
                // Assert.Single fails unless exactly one blessing is listed, and its code must be
                // BlessingAttack1; the Change flag must also be set.
                Assert.Equal("BlessingAttack1", Assert.Single(blessing.List).Code.Value);
                Assert.True(blessing.Change);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A friend (Hero2) spending its elite ticket on a run's start tells Hero1 (the server
        // stand-in's SN_FriendChangeTicket), whose elite room's invite then lists no friend.
        [Fact]
        public void AFriendsSpentEliteTicketLeavesTheInviteList()
        {
            Isolated.Run(typeof(UserPushesTests), nameof(FriendTicket));
        }

        private static void FriendTicket()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // Hero2 enters as a second connection whose packets the test writes and reads
                // directly.
                var second = PartyTests.Second.Enter("Hero2");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("FriendMenu/Button");
                // The single entry in the user list is Hero2, whose select button is tapped to
                // start the friend invite.
                Play.Until(() => null != field.UserList.Control && 1 == field.UserList.Control.UserListSet.UserListGroup.ListItem.Count, "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // Hero2 answers as a client would: the asker's number read from SN_FriendRequest
                // is written back into QA_FriendAccept.
                Swift.Infra.Network.Packet.Reader request = second.Expect(Logic.NProtocol.NCode.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                var accept = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.User.QA_FriendAccept);
                accept.Write(askerNo);
                second.Send(accept);
                var friends = Logic.Static.Entity.User.Friend.Tree.Values;
                // Hero2 must show as an online friend holding one elite ticket first, so the later
                // drop to zero is a real change.
                Play.Until(() => friends.Any(friend => null != friend.FriendData && friend.FriendData.Online && 1 == friend.FriendData.EliteTicketCount), "Hero2 a friend with a ticket");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(30);

                var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Elite.CQ_Create);
                // Hero2 creates an elite room for dungeon 27701 and must get SA_Create back before
                // sending CQ_Start, which the server logs as spending the ticket and telling one
                // friend.
                create.Write(27701);
                second.Send(create);
                second.Expect(Logic.NProtocol.NCode.Game.Elite.SA_Create);
                second.Send(new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Elite.CQ_Start));
                Play.Until(() => Play.ServerSaid("CQ_Start: Hero2 starts elite dungeon 27701 (world 27722), 0 ticket(s) left, told to 1 friend(s)"), "Hero2's run");
                Play.Until(() => friends.Any(friend => null != friend.FriendData && 0 == friend.FriendData.EliteTicketCount), "Hero2's ticket spent");

                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                // Two entries in the dungeon list show the elite lobby has loaded before the
                // create button is tapped.
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control && field.EliteWaitRoom.Control.PrivateRoom.MasterObject.activeSelf, "the private room");
                // Taken before the invite tap so the next wait can poll this popup's activeSelf.
                NGameObject.NControl.NEliteWaitRoom.InvitePopup popup = field.EliteWaitRoom.Control.InvitePopup;
                Play.Tap("PrivateRoom/BtnInvite");
                Play.Until(() => popup.gameObject.activeSelf, "the invite popup");
                Play.Wait(10);
                // With Hero2's ticket at 0, the invite list must stay empty after a short pause
                // for it to fill.
                Assert.Empty(popup.ListInvite.ListItem);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
