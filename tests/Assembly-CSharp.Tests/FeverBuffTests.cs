using Xunit;

namespace AssemblyCSharp.Tests
{
    public class FeverBuffTests
    {
        private static void Tap(UnityEngine.GameObject target, int frames = 0)
        {
            UnityEngine.Input.Tap(target, frames);
            Play.Wait(frames + 2);
        }

        // The fever buff window lists the free fever buff, which becomes the player's, and one to
        // buy that the player's money does not reach, so nothing is bought. The snail killed fills
        // the fever point; full, the main interface's use button starts the fever mode.
        [Fact]
        public void AKillFillsTheFeverBuffWhichIsUsed()
        {
            Isolated.Run(typeof(FeverBuffTests), nameof(FillAndUse));
        }

        private static void FillAndUse()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Play.Tap("BtnFerveBuffInfo");
                Play.Until(() => null != field.FeverBuff && null != field.FeverBuff.Control && 2 == field.FeverBuff.Control.UIFeverBuffList.Count, "the fever buff window's rows");
                Assert.Equal("FeverBasic", user.FeverBuff.ActiveFlyweight.Code.Value);

                Tap(field.FeverBuff.Control.UIFeverBuffList[1].BtnBuy.gameObject);
                Play.Wait(10);
                Assert.False(Play.ServerSaid("QA_BuyFeverBuff"));
                Tap(field.FeverBuff.Control.BtnClose.gameObject);
                Assert.Null(field.FeverBuff);

                Tap(UnityEngine.GameObject.Find("RightButton"), 2);
                for (int i = 0; i < 2; i++)
                {
                    Tap(UnityEngine.GameObject.Find("AttackButton"), 1);
                    Play.Wait(30);
                }
                Play.Until(() => 1 == user.FeverBuff.Point, "the full fever point");
                Play.Until(() => field.MainInterface.Control.FeverBuff.FerveBuffUseState.activeInHierarchy, "the use button");

                Play.Tap("BtnFerveBuffUse");
                Play.Until(() => user.FeverBuff.FeverMode, "the fever mode");
                Assert.True(Play.ServerSaid("Hero1 uses fever buff 22201"));
                Play.Until(() => 0 == user.FeverBuff.Point, "the emptied fever point");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
