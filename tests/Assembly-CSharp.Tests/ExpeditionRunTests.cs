using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ExpeditionRunTests
    {
        // A started run whose two snails are both slain (one after a cristal revive) is cleared:
        // the server tells so, the notice shows the all-slain text and no time over follows.
        [Fact]
        public void AllMonstersSlainClearTheRun()
        {
            Isolated.Run(typeof(ExpeditionRunTests), nameof(ClearTheRun));
        }

        private static void ClearTheRun()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup");
                Play.Tap("BtnCreate");
                Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room");
                Play.Wait(60);
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "Expedition01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && field.MainInterface.Control.ExpeditionTimer.IsOpen(), "the expedition's world");
                Play.Wait(60);
                for (int hit = 0; hit < 3; hit++)
                {
                    Play.Tap("AttackButton", 1);
                    Play.Wait(30);
                }
                Assert.False(Play.ServerSaid("monster(s): cleared"));
                Play.Until(() => null != field.ExpeditionRevivePopup?.Control, "the revive popup");
                Play.Tap("BtnRevive");
                Play.Until(() => null == field.ExpeditionRevivePopup, "the revive");
                Play.Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("Hero1 has slain the expedition's 2 monster(s): cleared"), "the clear");
                Play.Until(() => "All the monsters are slain." == field.MainInterface.Control.ExpeditionNotify.TextNotify.Label.text, "the clear's notice");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
