/*
 * Gives Hero1 two coupons of item 31800 through the console, opens the gacha shop's free view and
 * draws from the free slot three times. The first two draws must each be paid by a coupon and show
 * the coupon on the confirm popup. The third is paid at zero cristals, with no coupon shown.
 * Afterwards the coupon count is zero, the slot's coupon sprite is hidden, and a fourth tap opens
 * no confirm popup.
 */
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GachaCouponTests
    {
        // Gacha coupons in the bag make the free slot show the coupon and pay for the free draws,
        // one each, before the tab's free time; once both coupons and the free time are used, the
        // free draw opens no confirm popup.
        [Fact]
        public void CouponsPayForFreeDraws()
        {
            Isolated.Run(typeof(GachaCouponTests), nameof(CouponDraws));
        }

        private static void CouponDraws()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Item 31800 2");
                Play.Until(() => Play.ServerSaid("Item : 31800 x2"), "the coupons given");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("Npc_Gacha");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                var gacha = field.Gacha.Control;
                Play.Wait(30);
                Input.Tap(gacha.ButtonFree.gameObject);
                // The free slot taps below need the shop's current flyweight to be the free one.
                Play.Until(() => gacha.currentGachaShopFly == gacha.FreeGachaFlyweight, "the free shop");
                Play.Until(() => gacha.FreeWeaponOnUseCouponSprite.gameObject.activeSelf, "the free slot's coupon");
                // Each entry is the payment the server must log for one draw, in order: the first
                // round waits for "QA_Gacha: Hero1 draws 1 from gacha 31600/0 for coupon 31800, 1
                // left, cristals 300".
                foreach (string paid in new[] { "coupon 31800, 1 left", "coupon 31800, 0 left", "0 cristals" })
                {
                    Input.Tap(gacha.OneTimeFreeEquip.gameObject);
                    Play.Until(() => null != field.GachaConfirmPopup && null != field.GachaConfirmPopup.Control, "the confirm popup");
                    // The coupon sprite shows exactly when the draw is paid by coupon, so it is
                    // shown, shown, then hidden over the three rounds.
                    Assert.Equal(paid.StartsWith("coupon"), field.GachaConfirmPopup.Control.CouponSprite.gameObject.activeSelf);
                    Input.Tap(field.GachaConfirmPopup.Control.ButtonConfirm.gameObject);
                    Play.Until(() => Play.ServerSaid("QA_Gacha: Hero1 draws 1 from gacha 31600/0 for " + paid + ", cristals 300"), "the draw for " + paid);
                    Play.Until(() => null != field.GachaResultPopup && null != field.GachaResultPopup.Control && field.GachaResultPopup.Control.UnderFrame.activeSelf
                        && null != GameObject.Find("GachaCardRoot"), "the card");
                    Input.Tap(field.GachaResultPopup.Control.ButtonConfirm.gameObject);
                    // Each round ends with the result popup gone, so the next round starts from
                    // the shop.
                    Play.Until(() => null == field.GachaResultPopup, "the result popup closed");
                }
                Assert.Equal(0, NGameProcess.NField.NFunction.Gacha.GetCouponCount());
                Assert.False(gacha.FreeWeaponOnUseCouponSprite.gameObject.activeSelf);
                Input.Tap(gacha.OneTimeFreeEquip.gameObject);
                // After a fixed wait there is still no confirm popup, because the spent slot gives
                // no draw.
                Play.Wait(30);
                Assert.Null(field.GachaConfirmPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
