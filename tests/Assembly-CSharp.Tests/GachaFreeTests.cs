using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GachaFreeTests
    {
        // The gacha shop's free button picks the GachaShop row marked free; its one time free
        // draw costs no cristals at the server stand-in, whose answer gives the tab's next free
        // time: the free slot counts down to it and a second free draw opens no confirm popup, nor
        // after a channel move, whose field join brings the used draw's time back.
        [Fact]
        public void FreeDrawIsFreeOnce()
        {
            Isolated.Run(typeof(GachaFreeTests), nameof(FreeDraw));
        }

        private static void FreeDraw()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_Gacha"), "the gacha merchant");
                Play.Tap("Npc_Gacha");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                var gacha = field.Gacha.Control;
                Input.Tap(gacha.ButtonFree.gameObject);
                Play.Wait(5);
                Input.Tap(gacha.OneTimeFreeEquip.gameObject);
                Play.Until(() => null != field.GachaConfirmPopup && null != field.GachaConfirmPopup.Control, "the confirm popup");
                Input.Tap(field.GachaConfirmPopup.Control.ButtonConfirm.gameObject);
                Play.Until(() => Play.ServerSaid("QA_Gacha: Hero1 draws 1 from gacha 31600/0 for 0 cristals, cristals 300"), "the free draw");
                Play.Until(() => gacha.CristalCountOnetimeEquipFree.Label.text.StartsWith("Free in 23h"), "the free slot's countdown");
                Play.Until(() => null != field.GachaResultPopup && null != field.GachaResultPopup.Control
                    && field.GachaResultPopup.Control.UnderFrame.activeSelf && null != GameObject.Find("GachaCardRoot"), "the card");
                Input.Tap(field.GachaResultPopup.Control.ButtonConfirm.gameObject);
                Play.Until(() => null == field.GachaResultPopup, "the result popup closed");
                Input.Tap(gacha.OneTimeFreeEquip.gameObject);
                Play.Wait(30);
                Assert.Null(field.GachaConfirmPopup);
                Assert.Equal(300, Logic.Static.Entity.Account.Cash);

                Play.Key(KeyCode.Escape);
                Play.MoveChannel();
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_Gacha"), "the gacha merchant");
                Play.Tap("Npc_Gacha");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                Input.Tap(field.Gacha.Control.ButtonFree.gameObject);
                Play.Wait(5);
                Input.Tap(field.Gacha.Control.OneTimeFreeEquip.gameObject);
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
