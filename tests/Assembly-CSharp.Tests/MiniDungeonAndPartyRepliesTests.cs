/*
 * Calls the mini dungeon, expedition and party reply handlers directly. Each runs against a Field
 * made with no constructor and controls built from bare GameObjects. Sink finds a handler type by
 * name in the controls' assembly and creates it through a non-public constructor. Text makes a
 * CUIText whose Label sits on the same object, and NewField installs the Field statically. Each
 * test keeps the static Field and any user state it changes, and restores them in finally. The
 * party test runs through Isolated.Run and loads the chat prefab.
 */
using System;
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MiniDungeonAndPartyRepliesTests
    {
        private static T Sink<T>(string name)
        {
            Type type = typeof(NGameObject.NControl.NewMiniDungeon).Assembly.GetType("NGameProcess.NField.NHandler.NSwift." + name);
            // Passing true allows a non-public constructor. A wrong name gives a null type, and
            // CreateInstance then throws.
            return (T)Activator.CreateInstance(type, true);
        }

        private static CUIText Text(string name)
        {
            var go = new GameObject(name);
            var text = go.AddComponent<CUIText>();
            // The assertions read Label.text, so every CUIText needs a UILabel.
            text.Label = go.AddComponent<UILabel>();
            return text;
        }

        private static NGameObject.NObject.Field NewField()
        {
            var field = (NGameObject.NObject.Field)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(NGameObject.NObject.Field));
            NGameObject.NObject.Static.Instance.Field = field;
            return field;
        }

        [Fact]
        public void MiniDungeonResultTabsShowThisRunAndTheBestOfEachPlayTime()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            var miniDungeon = Logic.Static.Entity.User.Property.MiniDungeon;
            try
            {
                var field = NewField();
                var control = new GameObject("NewMiniDungeon").AddComponent<NGameObject.NControl.NewMiniDungeon>();
                var popup = new GameObject("ResultPopup").AddComponent<NGameObject.NControl.NMiniDungeon.NewResultPopup>();
                popup.CurrentGroup = new GameObject("Current");
                popup.BestGroup = new GameObject("Best");
                popup.TextKillCount = Text("Kill");
                popup.TextExp = Text("Exp");
                popup.TextMoney = Text("Money");
                popup.TextDamage = Text("Damage");
                popup.TextDeadCount = Text("Dead");
                // Empty lists give the popup no item rows to fill.
                popup.ItemIconList = new List<GameObject>();
                popup.ItemCountList = new List<CUIText>();
                var record = new GameObject("Record").AddComponent<NGameObject.NControl.NMiniDungeon.NResultPopup.BestRecord>();
                // TypeSecond 600 ties this record row to the best score stored under key 600.
                record.TypeSecond = 600;
                record.TextBestKillCount = Text("BestKill");
                record.TextBestExp = Text("BestExp");
                record.TextBestMoney = Text("BestMoney");
                record.TextBestDamage = Text("BestDamage");
                popup.BestRecordList = new List<NGameObject.NControl.NMiniDungeon.NResultPopup.BestRecord> { record };
                control.ResultPopup = popup;
                var wrapper = new NGameObject.NObject.NField.NControl.NewMiniDungeon();
                wrapper.SetControl(control);
                field.NewMiniDungeon = wrapper;

                // The Current tab shows base plus buff: exp 100 + 20 = 120 and money 50 + 5 = 55.
                // The kill count adds the CountTree values, 8 + 2 = 10.
                miniDungeon.collection = new Logic.NFeature.NProperty.MiniDungeon.Collection { Exp = 100, ExpBuff = 20, Money = 50, MoneyBuff = 5 };
                miniDungeon.collection.CountTree.Add(1, 8);
                miniDungeon.collection.CountTree.Add(2, 2);
                // The Best tab adds the buff the same way, 300 + 30 = 330 experience, and shows
                // the 40 kills as stored.
                miniDungeon.BestScoreTree[600] = new Logic.NFeature.NProperty.MiniDungeon.BestScore { Type = 600, MonsterKillCount = 40, Experience = 300, BuffExperience = 30 };

                var sink = Sink<Logic.NEvent.IGameMiniDungeon>("GameMiniDungeon");
                // Switching to Current must show CurrentGroup and hide BestGroup.
                sink.OnResultPopupChangeTab(NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab.Current);
                Assert.True(popup.CurrentGroup.activeSelf);
                Assert.False(popup.BestGroup.activeSelf);
                Assert.Equal("10", popup.TextKillCount.Label.text);
                Assert.Equal("120", popup.TextExp.Label.text);
                Assert.Equal("55", popup.TextMoney.Label.text);

                sink.OnResultPopupChangeTab(NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab.Best);
                Assert.True(popup.BestGroup.activeSelf);
                Assert.Equal("40", record.TextBestKillCount.Label.text);
                Assert.Equal("330", record.TextBestExp.Label.text);
            }
            finally
            {
                // Clear and a fresh Collection leave the user's MiniDungeon empty for later tests.
                miniDungeon.Clear();
                miniDungeon.collection = new Logic.NFeature.NProperty.MiniDungeon.Collection();
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }

        [Fact]
        public void MiniDungeonStopTimerShowsTheRemainingTimeTheNoticeStored()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            var miniDungeon = Logic.Static.Entity.User.Property.MiniDungeon;
            try
            {
                var field = NewField();
                var control = new GameObject("NewMiniDungeon").AddComponent<NGameObject.NControl.NewMiniDungeon>();
                control.Info = control.gameObject.AddComponent<NGameObject.NControl.NMiniDungeon.NewInfo>();
                control.Info.TextRemainMin = Text("Min");
                control.Info.TextRemainSec = Text("Sec");
                var wrapper = new NGameObject.NObject.NField.NControl.NewMiniDungeon();
                wrapper.SetControl(control);
                field.NewMiniDungeon = wrapper;
                // OnStopTimer shows RemainSec as minutes and two-digit seconds: 125 seconds is 2
                // minutes and 5 seconds, shown as "2" and "05".
                miniDungeon.RemainSec = 125;

                Sink<Logic.NEvent.IGameMiniDungeon>("GameMiniDungeon").OnStopTimer();

                Assert.Equal("2", control.Info.TextRemainMin.Label.text);
                Assert.Equal("05", control.Info.TextRemainSec.Label.text);
            }
            finally
            {
                // RemainSec is user state shared with other tests, so it goes back to 0.
                miniDungeon.RemainSec = 0;
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }

        [Fact]
        public void ExpeditionLeaveMessageGivesTheNextMasterTheMasterViewAndTheNewCount()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            try
            {
                var field = NewField();
                var control = new GameObject("ExpeditionWaitRoom").AddComponent<NGameObject.NControl.ExpeditionWaitRoom>();
                control.TextUserCounting = Text("Count");
                control.PrivateRoomGameObject = new GameObject("Private");
                control.PrivateRoom = control.PrivateRoomGameObject.AddComponent<NGameObject.NControl.NExpeditionWaitRoom.PrivateRoom>();
                control.PrivateRoom.MasterObject = new GameObject("Master");
                control.PrivateRoom.EntryObject = new GameObject("Entry");
                control.PrivateRoom.MasterObject.SetActive(false);
                // The room starts with another master, 99, and 4 users, so the leave message must
                // change both.
                var waitRoom = new NGameObject.NObject.NField.NControl.ExpeditionWaitRoom { masterCharNo = 99, userCount = 4 };
                waitRoom.SetControl(control);
                field.ExpeditionWaitRoom = waitRoom;

                long myCharNo = (long)Logic.Static.Entity.User.Property.Player.CharNo;
                // The player's own CharNo is passed as the next master, with a count of 3. The
                // handler must switch to the master view, hide the entry view and write the count.
                Sink<Logic.NEvent.IGameExpedition>("GameExpedition").OnLeaveMessage(myCharNo, "Leaver", 3);

                Assert.True(control.PrivateRoom.MasterObject.activeSelf);
                Assert.False(control.PrivateRoom.EntryObject.activeSelf);
                Assert.Equal(3, waitRoom.userCount);
                // masterCharNo is a ulong, so the long CharNo is cast back for the comparison.
                Assert.Equal((ulong)myCharNo, waitRoom.masterCharNo);
                Assert.Equal("3", control.TextUserCounting.Label.text);
            }
            finally
            {
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }

        [Fact]
        public void PartyJoinRequestIsKeptInTheChatToBeAcceptedWithItsPartyFrame()
        {
            Isolated.Run(typeof(MiniDungeonAndPartyRepliesTests), nameof(PartyJoinRequestInTheChat));
        }

        // The chat loaded from its blank prefab under the UI root, as the field loads it.
        private static void PartyJoinRequestInTheChat()
        {
            var saved = NGameObject.NObject.Static.Instance.Field;
            // Kept so that finally can restore the previous server time.
            var savedTime = Swift.Infra.Clock.Static.ServerTime;
            try
            {
                // A ServerTime is opened and installed before the chat is built.
                var serverTime = new NBase.NObject.ServerTime();
                serverTime.Open(new DateTime(2020, 1, 1));
                Swift.Infra.Clock.Static.ServerTime = serverTime;
                var field = NewField();
                // The UIMain object must exist before the chat prefab is instantiated.
                new GameObject("UIMain").AddComponent<UIBase.UIMain>();
                var control = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/NField/Chat")).GetComponent<NGameObject.NControl.Chat>();
                // The chat starts on the System tab. The party request must still land in
                // ChatDataTree and show QuickChat.
                control.TapType = NGameObject.NControl.NChat.Type.System;
                var chat = new NGameObject.NObject.NField.NControl.Chat();
                chat.SetControl(control);
                field.Chat = chat;
                // LoadComplete runs the field's chat load step on the wrapper, so the handler
                // finds the chat ready.
                NGameProcess.NField.NFunction.NChat.Chat.LoadComplete(chat);

                // The asserts map the arguments as char number 7, party frame 11, infra index 2
                // and channel index 1.
                Sink<Logic.NEvent.IGameParty>("GameParty").OnJoinRequest(7UL, 3u, "Asker", 11u, 2, 1);

                // Assert.Single both requires exactly one chat entry and returns it.
                var data = Assert.Single(control.ChatDataTree.DataDictionary.Values);
                Assert.Equal(NGameObject.NControl.NChat.Type.PartyInvite, data.Type);
                Assert.Equal(NGameObject.NControl.NChat.FormatType.Accept, data.FormatType);
                Assert.Equal(7UL, data.CharNo);
                Assert.Equal(11u, data.PartyInvite.PartyFrame);
                Assert.Equal((ushort)2, data.PartyInvite.infraIndex);
                Assert.Equal((ushort)1, data.PartyInvite.channelIndex);
                Assert.True(control.QuickChat.gameObject.activeSelf);
            }
            finally
            {
                // Both statics are restored even when an assertion fails.
                Swift.Infra.Clock.Static.ServerTime = savedTime;
                NGameObject.NObject.Static.Instance.Field = saved;
            }
        }
    }
}
