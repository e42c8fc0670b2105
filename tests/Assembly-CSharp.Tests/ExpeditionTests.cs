using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ExpeditionTests
    {
        private static string WorldCode()
        {
            return Logic.Static.Entity.User.Property.World.Flyweight.Code;
        }

        // The quick contents' expedition opens the info popup on the server's expedition table;
        // the hard mode's create is refused below its level with the game's message, the normal
        // mode's creates a room in the wait room's world, whose start spends an entry and moves
        // into the expedition's world with its timer; its ranking shows the damage dealt there, a
        // death there is revived for cristals, and the exit popup's confirm leaves it for Field01;
        // a run whose time is over fails, and with the day's entries spent no room is created.
        [Fact]
        public void CreateStartAndLeave()
        {
            Isolated.Run(typeof(ExpeditionTests), nameof(EnterAndExit));
        }

        private static void EnterAndExit()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Wait(30);
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup");
                Assert.True(Play.ServerSaid("QA_Info: Hero1 opens the expedition (table sent), 2 entries left"));

                Play.Tap("BtnModeRight");
                Play.Tap("BtnCreate");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "Your level is not in this mode's level range."), "the level message");
                Assert.Null(field.ExpeditionWaitRoom);

                Play.Tap("BtnModeLeft");
                Play.Tap("BtnCreate");
                Play.Until(() => "Expedition01Wait" == WorldCode() && null != field.ExpeditionWaitRoom?.Control, "the wait room");
                Assert.Equal("Stone Golem (Normal)", field.ExpeditionWaitRoom.Control.TextExpeditionName.Label.text);
                Play.Wait(60);
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "Expedition01" == WorldCode() && field.MainInterface.Control.ExpeditionTimer.IsOpen(), "the expedition's world and timer");
                Assert.True(Play.ServerSaid("QA_Start: Hero1 starts the expedition at place 27802 for 1 min, 1 entries left"));

                Play.Wait(60);
                Play.Tap("AttackButton", 1);
                Play.Wait(30);
                Play.Tap("ExpeditionRankingButton");
                Play.Until(() => null != field.ExpeditionRankingPopup?.Control, "the ranking popup");
                Assert.True(Play.ServerSaid("QA_RankingOpen: Hero1 opens the expedition ranking: Hero1 damage 12 potions 0"));
                Assert.Equal("12", field.ExpeditionRankingPopup.Control.TextMyValue.Label.text);
                Play.Tap("Tab/Potion");
                Assert.Equal("0", field.ExpeditionRankingPopup.Control.TextMyValue.Label.text);
                Play.Tap("BtnClose");

                Play.Tap("AttackButton", 1);
                Play.Wait(30);
                Play.Tap("AttackButton", 1);
                Play.Until(() => null != field.ExpeditionRevivePopup?.Control, "the revive popup");
                Play.Tap("BtnRevive");
                Play.Until(() => null == field.ExpeditionRevivePopup && 290 == Logic.Static.Entity.Account.Cash, "the revive and its cristals");
                Assert.True(Play.ServerSaid("QA_ReviveCash: Hero1 revives in the expedition for 10 cristals, cristals 290"));

                Play.Tap("ExpeditionExitButton");
                Play.Wait(30);
                Play.Tap("expeditionexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == WorldCode(), "back in Field01");

                // The day's second run fails when its minute is over; the fail popup leaves it.
                Play.Wait(60);
                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Wait(30);
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup again");
                Play.Tap("BtnCreate");
                Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room again");
                Play.Wait(60);
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => null != field.ExpeditionFailPopup?.Control, "the fail popup", 200000);
                Play.Tap("expeditionfailpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == WorldCode(), "back in Field01 again");

                // With the day's entries spent, a create is refused with the game's message.
                Play.Wait(60);
                Play.Tap("MenuButton");
                Play.Tap("QuickContent/Button");
                Play.Wait(30);
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup a third time");
                Play.Tap("BtnCreate");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "No expedition entry is left today."), "the no entry message");
                Assert.Null(field.ExpeditionWaitRoom);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
