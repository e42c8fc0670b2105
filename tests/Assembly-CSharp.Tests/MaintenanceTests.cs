using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MaintenanceTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static bool MessageShown(string text)
        {
            return System.Array.Exists(Field().SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>(), item => item._text.Label.text == text);
        }

        // A maintenance whose kick time is not ahead shows no alarm; one in five minutes shows the
        // channel's alarm counting down, and its confirm leaves for the open channel 2, where the
        // alarm closes. A kick there puts the player out with no reconnect.
        [Fact]
        public void TheMaintenanceAlarmLeavesForAnotherChannel()
        {
            Isolated.Run(typeof(MaintenanceTests), nameof(MaintenanceAlarm));
        }

        private static void MaintenanceAlarm()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var alarm = Field().MainInterface.Control.MaintenanceAlarm;
                Play.OpenConsole();
                Play.Command("Event Shutdown 0 0");
                Play.Until(() => Play.ServerSaid("Shutdown : channel 1 in 0 min, exit False, told 1"), "the past shutdown");
                // Its notice comes over the network, in its own time on the clock; then frames for
                // an alarm to show.
                Play.Until(() => !Logic.Static.Entity.GameServer.LocalActive.Active, "the past shutdown's notice");
                Play.Wait(30);
                Assert.False(alarm.IsShow);

                Play.Command("Event Shutdown 5 0");
                Play.Until(() => alarm.IsShow, "the maintenance alarm");
                Play.Key(KeyCode.Escape);
                Play.Until(() => alarm.SelectSet.activeSelf, "the alarm's buttons");
                Assert.StartsWith("This channel closes for maintenance in 04:5", alarm.Description.Label.text);
                Play.Tap("BtnSelectConfirm");
                Play.Until(() => Logic.Static.Entity.User.Sync && 2 == Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex, "the field in channel 2");
                Assert.True(Play.ServerSaid("CN_InspectAway: Hero1 leaves channel 1 for maintenance to channel 2"));
                Play.Until(() => false == alarm.IsShow, "the alarm closed");

                Play.OpenConsole();
                Play.Command("Session Kick 0");
                Play.Until(() => MessageShown("Disconnected from the server. Please try again."), "the disconnect message");
                Assert.True(MessageShown("You were put out of the server."));
                Play.Wait(60);
                Assert.Null(Field().ReconnectPopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A hitch of some 400 ms on the clock just as the alarm's frame starts to open, past its
        // text's fade, still shows the notice's text and decorations.
        [Fact]
        public void TheMaintenanceAlarmShowsItsTextAfterAHitch()
        {
            Isolated.Run(typeof(MaintenanceTests), nameof(AlarmAfterHitch));
        }

        private static void AlarmAfterHitch()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var alarm = Field().MainInterface.Control.MaintenanceAlarm;
                Play.OpenConsole();
                Play.Command("Event Shutdown 5 0");
                Play.Until(() => alarm.IsShow && 0 < alarm.Top.Sprite.transform.localPosition.y, "the alarm's frame opening");
                System.Threading.Thread.Sleep(400);
                Play.Until(() => alarm.Description.gameObject.activeSelf && alarm.LeftDeco.gameObject.activeSelf && alarm.RightDeco.gameObject.activeSelf, "the alarm's text and decorations");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
