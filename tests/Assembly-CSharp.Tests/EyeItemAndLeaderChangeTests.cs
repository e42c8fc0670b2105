/*
 * Drives the game through Play's taps and waits, each scenario run through Isolated.Run with this
 * class and the method's name, to check two popups. The first is the net pyramid panel's eye item
 * popup, which must open on the panel's mode and close without the missing-row log message. The
 * second is the guild leader change notice, reached from a member row's appoint button, whose ok
 * must make the server log the hand-over. Each scenario starts play before a try and stops it in
 * finally, so a failed wait or assertion still shuts the game down.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EyeItemAndLeaderChangeTests
    {
        /// <summary>
        /// Reads the field from the static instance on each call rather than holding it, so each
        /// wait's predicate sees the field as it stands at that moment.
        /// </summary>
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // In the net pyramid the panel's eye item button opens the eye item popup from its Client.UI
        // row (EyeItemPopup) on the panel's mode, and its close button closes it.
        [Fact]
        public void ThePyramidPanelsEyeItemButtonOpensItsPopupFromItsRow()
        {
            Isolated.Run(typeof(EyeItemAndLeaderChangeTests), nameof(EyeItems));
        }

        private static void EyeItems()
        {
            var shown = new List<string>();
            // Every log text is added under a lock on the list, and the final check reads it under
            // the same lock.
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenQuickContents();
                Play.Tap("NetPyramidSlot/Button");
                // Both the object and its Control are checked, so Control is never read on a null
                // object and the entry screen is up before its CreateButton is tapped.
                Play.Until(() => null != Field().NetPyramid && null != Field().NetPyramid.Control, "the pyramid's entry screen");
                Play.Tap("netpyramid(Clone)/CreateButton");
                // The start button is found by its full path under the cloned wait room, so this
                // wait passes only once that room's private start button exists.
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart"), "the wait room");
                Play.Tap("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart");
                Play.Until(() => null != Field().NetPyramidPanel && null != Field().NetPyramidPanel.Control, "the pyramid's panel");
                Play.Tap("EyeItemButton");
                Play.Until(() => null != Field().EyeItemPopup && null != Field().EyeItemPopup.Control, "the eye item popup");
                // The popup must carry the mode index of the panel that opened it.
                Assert.Equal(Field().NetPyramidPanel.ModeIndex, Field().EyeItemPopup.ModeIndex);
                Play.Tap("netpyramideyeitempopup(Clone)/CloseButton");
                // Closing is judged by the field's reference going back to null.
                Play.Until(() => null == Field().EyeItemPopup, "the eye item popup closed");
                // The log must never hold the message given when EyeItemPopup has no table UI row.
                lock (shown) Assert.DoesNotContain("EyeItemPopup is not exist Table UI flyweight.", shown);
            }
            finally
            {
                Play.Stop();
            }
        }

        // In the reform guild window a member row's appoint button opens the appoint group on its
        // first type, the master: its ok opens the leader change notice from its Client.UI row
        // (ChangeLeaderNoticePopup), whose ok hands the guild to that member.
        [Fact]
        public void TheAppointGroupsMasterOpensTheLeaderChangeNoticeWhoseOkHandsTheGuildOver()
        {
            Isolated.Run(typeof(EyeItemAndLeaderChangeTests), nameof(LeaderNotice));
        }

        private static void LeaderNotice()
        {
            // The contents argument is the same one GuildBuffJoinTests passes when it works with
            // guilds.
            Play.Start(true, "--contents GuildReform,GuildSearchReform");
            try
            {
                // CreateGuild returns the field the rest of the scenario works in; the guild
                // entity read next is what the waits count members and requests on.
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild();
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                // Hero2 enters as a second client and sends the join request as a raw packet, so
                // only Hero1's side goes through the UI; the value written is passed as it stands.
                var other = PartyTests.Second.Enter("Hero2");
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                other.Send(request);
                // Hero2's request shows as the single entry in the guild's join tree.
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/ReformJoin");
                Play.Until(() => null != GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                // Accepting moves Hero2 into the member tree, giving two members with Hero1.
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");
                Play.Tap("InfoGroup/Tab/ReformOverAll");
                // The overall tab's member list must hold both rows before Hero2's row is looked
                // up.
                Play.Until(() => 2 == field.GuildMenu.Control.InfoGroup.GuilderList.ListItem.Count, "the members listed");
                // Picks Hero2's row by the character name in its view data, skipping rows without
                // view data; First throws when no row matches, which fails the test.
                var row = field.GuildMenu.Control.InfoGroup.GuilderList.ListItem.Select(item => item.Item as NGameObject.NControl.NGuildMenu.GuilderListItem).First(item => null != item.Guilder.viewData && "Hero2" == item.Guilder.viewData.charName);
                // The button is tapped through its object rather than a path, so the tap reaches
                // Hero2's row and not another Item(Clone) row.
                Input.Tap(row.ChangeLeaderButton.gameObject, 0);
                // The wait needs the appoint group itself active, not just the manage popup,
                // because its OkButton is tapped next.
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control && field.GuildManagePopup.Control.AppointGuroup.gameObject.activeSelf, "the appoint group");
                Play.Tap("AppointGuroup/OkButton");
                Play.Until(() => null != field.ChangeLeaderNoticePopup && null != field.ChangeLeaderNoticePopup.Control, "the leader change notice");
                Play.Tap("changeleadernoticepopup(Clone)/OkButton");
                // The hand-over is judged by the server's log line naming both characters and the
                // guild.
                Play.Until(() => Play.ServerSaid("QA_ChangeLeader: Hero1 hands Dragons to Hero2"), "the guild handed over");
                // The notice must have left the field once its ok was handled.
                Assert.Null(field.ChangeLeaderNoticePopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
