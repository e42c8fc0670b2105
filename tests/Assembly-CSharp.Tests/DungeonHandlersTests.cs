using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DungeonHandlersTests
    {
        // The mini dungeon entry popup's cristal button opens the cristal charge screen on the
        // server's cristal products (a second tap opens no second screen); a product's purchase is
        // approved by the server and cancelled by the store, so the cristals stay as they were.
        [Fact]
        public void MiniDungeonPopupCristalButtonOpensTheCharge()
        {
            Isolated.Run(typeof(DungeonHandlersTests), nameof(MiniDungeonBuyCash));
        }

        private static void MiniDungeonBuyCash()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup?.Control, "the entry popup");
                Play.Tap("BtnBuyCash");
                var statics = NGameObject.NObject.NStatic.Static.Instance;
                Play.Until(() => null != statics.CristalCharge?.Control, "the cristal charge screen");
                var charge = statics.CristalCharge;
                Play.Tap("BtnBuyCash");
                Play.Wait(10);
                Assert.Same(charge, statics.CristalCharge);
                Assert.Equal(2, charge.PurchaseTree.Count);

                Play.Tap("item index:0");
                Play.Until(() => null != statics.PurchasePopup?.Control, "the purchase popup");
                Play.Tap("ConfirmButton");
                Play.Wait(60);
                Assert.True(Play.ServerSaid("QA_Approval: Hero1 orders cristal_100 (100 cristals), order 1"));
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
