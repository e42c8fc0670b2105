using System.Text.RegularExpressions;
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
                // The five minutes end on the clock, where the server set the kick time; the alarm
                // counts them down by the game's server time, which goes on Unity's realtime (a 30th
                // of a second a frame here), so it shows them less the lead that time has taken on
                // the clock, at any frame rate, and less the few seconds since the shutdown.
                Match remain = Regex.Match(alarm.Description.Label.text, "^This channel closes for maintenance in ([0-9][0-9]):([0-5][0-9])");
                Assert.True(remain.Success, alarm.Description.Label.text);
                double lead = (Swift.Infra.Clock.Static.ServerTime.LocalTime() - System.DateTime.Now).TotalSeconds;
                Assert.InRange(int.Parse(remain.Groups[1].Value) * 60 + int.Parse(remain.Groups[2].Value) + lead, 290, 301);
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
    }
}
