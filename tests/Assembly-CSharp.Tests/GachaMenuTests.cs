using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GachaMenuTests
    {
        // The menu bar's gacha entry opens the gacha shop itself, without the store: its ten draw
        // spends the account's cristals at the server stand-in; the shop closed and opened again
        // from the entry, the ten draw with no cristals left opens the lack cristal popup instead.
        [Fact]
        public void TheMenuBarsGachaEntryOpensTheShop()
        {
            Isolated.Run(typeof(GachaMenuTests), nameof(DrawFromTheMenuBar));
        }

        private static void DrawFromTheMenuBar()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GachaShopMenu/Button");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                Assert.Null(field.Store);
                Input.Tap(field.Gacha.Control.TenTimeEquip.gameObject);
                Play.Until(() => null != field.GachaConfirmPopup && null != field.GachaConfirmPopup.Control, "the confirm popup");
                Input.Tap(field.GachaConfirmPopup.Control.ButtonConfirm.gameObject);
                Play.Until(() => 0 == Logic.Static.Entity.Account.Cash && null != field.GachaResultPopup, "the draw");
                Assert.True(Play.ServerSaid("QA_Gacha: Hero1 draws 10 from gacha 29400/0 for 300 cristals, cristals 0"));

                Input.Tap(field.Gacha.Control.CloseButton.gameObject);
                Play.Until(() => null == field.Gacha, "the shop closed");
                Play.Tap("GachaShopMenu/Button");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop again");
                Input.Tap(field.Gacha.Control.TenTimeEquip.gameObject);
                Play.Until(() => null != field.GachaLackCristalPopup, "the lack cristal popup");
                Assert.Null(field.GachaConfirmPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
