/*
 * Tests the reform guild menu's features, one test each: attendance, the banquet, the agit, the
 * notice board, sub leader appointment and buff learning. Every test starts the client with the
 * reform contents and then calls CreateGuild. CreateGuild enters the field as Hero1, runs console
 * commands through Command and makes the guild Dragons, leaving the guild window open on its info
 * group. The tests check the widgets, the system message read by LastMessage and the lines the
 * server logs; the appointment test also brings in more players through PartyTests.Second.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The guild's jobs behind the GuildReform content version, served by the server stand-in.
    public class GuildReformTests
    {
        /// <summary>
        /// This is the same flag string as in GuildReformBuffTests; Play.Start takes it to turn the
        /// reform contents on.
        /// </summary>
        private const string Contents = "--contents GuildReform,GuildSearchReform";

        /// <summary>
        /// Returns the label of the first message item under the system message control, which is
        /// taken as the latest message; it throws while no item is shown.
        /// </summary>
        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The developer console's commands (the option window's old option), closed again.
        private static void Command(params string[] commands)
        {
            // The console is reached through the option window's old option button; the waits let
            // each window come up before the next tap.
            Play.Tap("OptionMenu/Button");
            Play.Wait(30);
            Play.Tap("BtnOldOption");
            Play.Wait(30);
            foreach (string command in commands)
            {
                Play.Tap("commandInputButton");
                Play.Type(command);
                // Each command waits for the server's echo before the next one is typed, so a
                // later command never runs ahead of an earlier one. Each lambda captures its own
                // command, because foreach gives a fresh variable on every pass.
                Play.Until(() => Play.ServerSaid("QA_Command: Hero1 commands \"" + command + "\""), command);
            }
            // Escape and a short wait leave the console before the caller's next tap.
            Play.Key(UnityEngine.KeyCode.Escape);
            Play.Wait(10);
        }

        // Money (and what more commands give) from the console, then the guild window's create
        // popup: the reform's guild costs money, and the window shows it with its reform menu.
        internal static NGameObject.NObject.Field CreateGuild(params string[] more)
        {
            Play.EnterField("Hero1");
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The money command always goes first; for example, CreateGuild("Inventory Cash 1000")
            // runs the money command and then the cash command.
            Command(new[] { "Inventory Money 30000" }.Concat(more).ToArray());
            Play.Tap("GuildMenu/Button");
            Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
            Play.Tap("SearchGroup/CreateButton");
            Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
            Play.Type("Dragons");
            Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
            var info = field.GuildMenu.Control.InfoGroup;
            Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the new guild shown");
            // 30000 money less the 10000 the guild costs leaves 21000, the figure the server logs.
            // Guild number 1 is the number that later join requests send.
            Assert.True(Play.ServerSaid("QA_Create: Hero1 creates guild 1 \"Dragons\" for 10000 money, money 21000"));
            return field;
        }

        // The reform menu's attendance button opens the attendance window, whose attend button
        // counts the player in today; a second attend is refused by the client with its message.
        [Fact]
        public void AMemberAttendsOnceADay()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(Attend));
        }

        private static void Attend()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                Play.Tap("Reform_AttdanceButton");
                Play.Until(() => null != field.GuildAttendance && null != field.GuildAttendance.Control, "the attendance window");
                var control = field.GuildAttendance.Control;
                // A new guild starts with no attendance, so the count reads 0 before the tap.
                Assert.Equal("0", control.TodayAttendanceCount.Label.text);
                Play.Tap("AttendanceButton");
                Play.Until(() => "1" == control.TodayAttendanceCount.Label.text, "the attendance counted");
                Assert.True(Play.ServerSaid("QA_GuildAttendance: Hero1 attends Dragons (1 today)"));
                Play.Until(() => LastMessage(field) == "You attend the guild today.", "the attendance message");

                // The client must refuse the second tap, so the count of QA_GuildAttendance lines
                // stays at 1.
                Play.Tap("AttendanceButton");
                Play.Until(() => LastMessage(field) == "You have attended the guild today already.", "the refusal");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_GuildAttendance: ")));
            }
            finally
            {
                Play.Stop();
            }
        }
    
        // The reform menu's party button opens the banquet popup, whose open button asks to open a
        // banquet: without the config's cristals the server refuses and the fail popup says so;
        // with them the banquet is opened, announced, and the popup then shows its time left.
        [Fact]
        public void AMemberOpensABanquetForCristals()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(OpenBanquet));
        }

        private static void OpenBanquet()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                Play.Tap("Reform_PartyButton");
                Play.Until(() => null != field.GuildBanquetPopup && null != field.GuildBanquetPopup.Control, "the banquet popup");
                Play.Tap("OpenBanquet");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("BanquetStart/BtnConfirm");
                // Without extra cash the account holds 300 cristals, under the 400 a banquet
                // needs, so the server refuses and the fail popup opens.
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control && field.GuildSimplePopup.Control.BanquetStartFaile.gameObject.activeSelf, "the fail popup");
                Assert.Equal("The banquet could not be opened.", field.GuildSimplePopup.Control.BanquetStartFaile.Description.Label.text);
                Assert.True(Play.ServerSaid("QA_BanquetCreate: refused, not enough cristals (300 < 400)"));
                Play.Tap("BanquetStartFaile/BtnConfirm");
                // Both popups are closed by hand before the cash is added, so the later assertion
                // finds no banquet popup left open.
                Play.Tap("guildbanquetpopup(Clone)/Close");
                Assert.Null(field.GuildBanquetPopup);

                // 1000 more cristals bring 300 to 1300, and the banquet's 400 leaves 900, as
                // asserted below.
                Command("Inventory Cash 1000");
                Play.Tap("GuildMenu/Button");
                Play.Wait(30);
                Play.Tap("Reform_PartyButton");
                Play.Until(() => null != field.GuildBanquetPopup && null != field.GuildBanquetPopup.Control, "the banquet popup");
                Play.Tap("OpenBanquet");
                Play.Wait(30);
                Play.Tap("BanquetStart/BtnConfirm");
                Play.Until(() => LastMessage(field) == "Hero1 opens a guild banquet.", "the banquet announced");
                // Only the start of the line is given here, so the banquet's end time is not
                // checked.
                Assert.True(Play.ServerSaid("QA_BanquetCreate: Hero1 opens a banquet of Dragons until"));
                Assert.Equal(900, Logic.Static.Entity.Account.Cash);

                // The window is opened once more so the popup shows the open banquet: the open
                // button hidden, its dummy shown and the remaining time in the label.
                Play.Tap("GuildMenu/Button");
                Play.Wait(30);
                Play.Tap("Reform_PartyButton");
                Play.Until(() => null != field.GuildBanquetPopup && null != field.GuildBanquetPopup.Control, "the banquet popup");
                var popup = field.GuildBanquetPopup.Control;
                Play.Until(() => popup.OpenBanquetDummy.gameObject.activeSelf && !popup.OpenBanquet.gameObject.activeSelf, "the open button replaced");
                Assert.EndsWith(" left", popup.RemainTime.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The reform menu's agit button asks whether to move, and its confirm takes the member into
        // the guild's agit world; asked again there, it is told it is there already.
        [Fact]
        public void AMemberEntersTheAgit()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(EnterAgit));
        }

        private static void EnterAgit()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                Play.Tap("Reform_StrongHoldButton");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("MoveAgit/BtnConfirm");
                // The server opens world 31100 for Hero1 first. The client counts as entered only
                // once its character has entered and the world's logic index is 31100.
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 31100"), "the agit's world opened");
                Play.Until(() => field.PC.ActionNew.IsEnter && 31100 == field.World.Flyweight.Logic.Index, "the agit entered");
                Assert.True(field.GuildAgit.IsOpen);
                Assert.True(Play.ServerSaid("QA_EnterAgit: Hero1 enters the agit of Dragons: place 31100 of world GuildAgit01"));

                // Asking again from inside the agit is refused by the client, so only one
                // QA_EnterAgit line is ever logged.
                Play.Tap("GuildMenu/Button");
                Play.Wait(30);
                Play.Tap("Reform_StrongHoldButton");
                Play.Wait(30);
                Play.Tap("MoveAgit/BtnConfirm");
                Play.Until(() => LastMessage(field) == "You are already in this area.", "the refusal");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_EnterAgit: ")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The notice board tab reads the guild's notices; its write button's popup takes a typed
        // notice (one over the condition's length is refused as typed) and its ok writes it, and the
        // board lists each notice written, the newest first.
        [Fact]
        public void MembersWriteNotices()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(WriteNotices));
        }

        private static void WriteNotices()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                Play.Tap("InfoGroup/Tab/ReformNoticeBoard");
                // Opening the tab reads the notices, and a new guild has none.
                Play.Until(() => Play.ServerSaid("QA_ReadNotice: Hero1 reads 0 notice(s) of Dragons"), "the notices read");
                Play.Tap("Notice_WriteButton");
                Play.Until(() => null != field.NoticeWritePopup && null != field.NoticeWritePopup.Control, "the write popup");
                // 101 characters are one past the 100 allowed, so the text is refused as typed and
                // the popup's text stays empty.
                Play.Type(new string('x', 101));
                Play.Until(() => LastMessage(field) == "The text is too long.", "the refusal");
                Assert.Equal(string.Empty, field.NoticeWritePopup.Control.TextData);

                // After the refusal, the input button is tapped to type a new text.
                Play.Tap("noticewritepopup(Clone)/InputButton");
                Play.Type("Welcome to the Dragons guild");
                Play.Tap("noticewritepopup(Clone)/OkButton");
                Play.Tap("Notice_WriteButton");
                Play.Until(() => null != field.NoticeWritePopup && null != field.NoticeWritePopup.Control, "the write popup");
                Play.Type("Banquet tonight");
                Play.Tap("noticewritepopup(Clone)/OkButton");
                var list = field.GuildMenu.Control.InfoGroup.NoticeList;
                Play.Until(() => 2 == list.ListItem.Count, "both notices listed");
                // Row 0 holds the second notice written, because the newest comes first; the first
                // notice is checked through its server line as notice 1.
                var first = list.ListItem[0].Item as NGameObject.NControl.NGuildMenu.NoticeListItem;
                Assert.Equal("Banquet tonight", first.ContentText.Label.text);
                Assert.True(Play.ServerSaid("QA_WriteNotice: Hero1 writes notice 1 of Dragons: \"Welcome to the Dragons guild\""));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The leader takes three members in on the join tab; a member's row's appoint button opens
        // the appoint group, whose sub master tab and ok make that member a sub leader, listed on
        // the admin tab; past the condition's two sub leaders a third is refused with a message.
        [Fact]
        public void TheLeaderAppointsSubLeaders()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(AppointSubLeaders));
        }

        private static void AppointSubLeaders()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                // The guild is read once here, and its join and member trees are watched as the
                // players ask and are taken in.
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                var others = new System.Collections.Generic.List<PartyTests.Second>();
                foreach (string name in new[] { "Hero2", "Hero3", "Hero4" })
                {
                    var other = PartyTests.Second.Enter(name);
                    others.Add(other);
                    // Each request names guild 1, the number that CreateGuild's guild got.
                    var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                    request.Write(1UL);
                    other.Send(request);
                    // Only one request is pending at a time, because each is accepted before the
                    // next player asks.
                    Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                    Play.Tap("InfoGroup/Tab/ReformJoin");
                    Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                    Play.Tap("Item(Clone)/AcceptButton");
                    // others already holds this player, so others plus the leader counts every
                    // member: 2, then 3, then 4.
                    Play.Until(() => others.Count + 1 == guild.GuilderTree.Count, name + " taken in");
                    // The overall tab is chosen before the next pass taps the join tab again.
                    Play.Tap("InfoGroup/Tab/ReformOverAll");
                }

                var list = field.GuildMenu.Control.InfoGroup.GuilderList;
                foreach (string name in new[] { "Hero2", "Hero3", "Hero4" })
                {
                    // The list needs 4 rows: the leader and the three members.
                    Play.Until(() => 4 == list.ListItem.Count, "the members listed");
                    // Rows are matched by character name, so their order does not matter; rows
                    // without view data are passed over.
                    var row = list.ListItem.Select(item => item.Item as NGameObject.NControl.NGuildMenu.GuilderListItem).First(item => null != item.Guilder.viewData && name == item.Guilder.viewData.charName);
                    // The row's own button object is tapped, because a path would not tell the
                    // rows apart.
                    UnityEngine.Input.Tap(row.ChangeLeaderButton.gameObject, 0);
                    Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control && field.GuildManagePopup.Control.AppointGuroup.gameObject.activeSelf, "the appoint group");
                    Play.Tap("AppointGuroup/SelectAppointType/SubMaster");
                    Play.Tap("AppointGuroup/OkButton");
                    Play.Until(() => null == field.GuildManagePopup, "the appoint group closed");
                    Play.Wait(30);
                }
                // Hero2 and Hero3 fill the two sub leader places, so Hero4's appointment is
                // refused; that leaves two QA_ChangeGrade lines and two members with the subleader
                // grade.
                Play.Until(() => LastMessage(field) == "The guild has all its sub leaders.", "the refusal");
                Assert.True(Play.ServerSaid("QA_ChangeGrade: Hero1 appoints Hero3 a sub leader of Dragons"));
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_ChangeGrade: ")));
                Assert.Equal(2, guild.GuilderTree.Values.Count(one => Logic.NFeature.Guild.Guilder.EGrade.subleader == one.grade));

                Play.Tap("InfoGroup/Tab/ReformAdmin");
                // The admin tab lists 3 rows: the leader and its two sub leaders.
                Play.Until(() => 3 == list.ListItem.Count, "the leader and its sub leaders on the admin tab");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The skill tab shows the GuildBuff sheet's buffs; the focused one's buy button asks, and
        // its confirm is refused without the row's cristals (the cristal shortage popup opens);
        // with them the buff is learnt (its level up then offered), and its use starts its cool
        // time, the use button replaced by the dummy while it lasts.
        [Fact]
        public void TheGuildLearnsAndUsesABuff()
        {
            Isolated.Run(typeof(GuildReformTests), nameof(LearnAndUseBuff));
        }

        private static void LearnAndUseBuff()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = CreateGuild();
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                Play.Until(() => info.GuildBuff.activeSelf && info.BuyBuff.gameObject.activeSelf, "the skill tab");
                // The buff in focus is the first GuildBuff row, shown by its name.
                Assert.Equal("Guild experience", info.BuffName.Label.text);
                Play.Tap("InfoGroup/BuyBuff");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("BuyBuffSkill/BtnConfirm");
                Play.Until(() => null != field.CristalNotEnoughPopup, "the cristal shortage popup");
                // 300 cristals are under the 500 the buff costs, so the server refuses.
                Assert.True(Play.ServerSaid("QA_LearnBuff: refused, not enough cristals (300 < 500)"));
                // Two escapes, each followed by a short wait, clear what the refusal left open
                // before the console is used.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);

                Command("Inventory Cash 1000");
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control, "the guild window");
                // The info group is read again from the reopened window instead of reusing the
                // earlier reference.
                info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                Play.Until(() => info.GuildBuff.activeSelf, "the skill tab");
                Play.Tap("InfoGroup/BuyBuff");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("BuyBuffSkill/BtnConfirm");
                Play.Until(() => info.LevelUpBuff.gameObject.activeSelf && !info.BuyBuff.gameObject.activeSelf, "the buff learnt");
                // The 1000 cash brings 300 to 1300, and the buff's 500 leaves 800, which matches
                // both the server line and Account.Cash.
                Assert.True(Play.ServerSaid("QA_LearnBuff: Hero1 learns guild buff GuildBuffExp1 for 500, 1 buff(s), cristals 800"));
                Assert.Equal(800, Logic.Static.Entity.Account.Cash);

                Play.Tap("InfoGroup/UseBuffButton");
                // While the cool time lasts, the use button is hidden and its dummy shown; the
                // count reflects the one use made today.
                Play.Until(() => info.UseBuffDummyButton.gameObject.activeSelf && !info.UseBuffButton.gameObject.activeSelf, "the cool time");
                Assert.Equal("1/3", info.UseBuffCount.Label.text);
                Assert.True(Play.ServerSaid("QA_UseBuff: Hero1 uses guild buff GuildBuffExp1 of Dragons, 1 use(s) today"));
            }
            finally
            {
                Play.Stop();
            }
        }
}
}
