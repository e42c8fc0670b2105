using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GachaTests
    {
        // Field01's gacha merchant opens the store on its gacha tab, which opens the gacha shop;
        // the ten draw's confirm spends the row's price ten times at the server stand-in, and the
        // result popup's cards show the ten items drawn into the bag. With no cristals left, the
        // retry opens the lack cristal popup instead of the confirm.
        [Fact]
        public void TenDrawShowsItemsThenLacksCristals()
        {
            Isolated.Run(typeof(GachaTests), nameof(TenDraw));
        }

        private static void TenDraw()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_Gacha"), "the gacha merchant");
                Play.Tap("Npc_Gacha");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                Input.Tap(field.Gacha.Control.TenTimeEquip.gameObject);
                Play.Until(() => null != field.GachaConfirmPopup && null != field.GachaConfirmPopup.Control, "the confirm popup");
                Input.Tap(field.GachaConfirmPopup.Control.ButtonConfirm.gameObject);
                Play.Until(() => null != field.GachaResultPopup && null != field.GachaResultPopup.Control
                    && field.GachaResultPopup.Control.tenTimeGacha.CardList.All(card => card.gameObject.activeSelf && "" != card.ItemName.Label.text), "the ten cards");
                Assert.True(Play.ServerSaid("QA_Gacha: Hero1 draws 10 from gacha 29400/0 for 300 cristals, cristals 0"));
                Assert.Equal(0, Logic.Static.Entity.Account.Cash);
                var names = new[] { "Item_WoodenSword", "Item_IronSword", "Item_LeatherCap", "Item_SilverRing" };
                Assert.All(field.GachaResultPopup.Control.tenTimeGacha.CardList, card => Assert.Contains(card.ItemName.Label.text, names.Select(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage)));
                Assert.Null(field.GachaConfirmPopup);

                Input.Tap(field.GachaResultPopup.Control.ButtonRetry.gameObject);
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
