using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GachaSingleTests
    {
        // The gacha shop's single draw spends the row's price once at the server stand-in; the
        // single card's animation loads the item's icon of the Client.Icon sheet and fits the
        // name to the card frame, then shows the card with the drawn item's name.
        [Fact]
        public void SingleDrawShowsItsCard()
        {
            Isolated.Run(typeof(GachaSingleTests), nameof(SingleDraw));
        }

        private static void SingleDraw()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != GameObject.Find("Npc_Gacha"), "the gacha merchant");
                Play.Tap("Npc_Gacha");
                Play.Until(() => null != field.Gacha && null != field.Gacha.Control, "the gacha shop");
                Input.Tap(field.Gacha.Control.OneTimeEquip.gameObject);
                Play.Until(() => null != field.GachaConfirmPopup && null != field.GachaConfirmPopup.Control, "the confirm popup");
                Input.Tap(field.GachaConfirmPopup.Control.ButtonConfirm.gameObject);
                Play.Until(() => null != field.GachaResultPopup && null != field.GachaResultPopup.Control
                    && field.GachaResultPopup.Control.UnderFrame.activeSelf && null != GameObject.Find("GachaCardRoot"), "the single card");
                Assert.True(Play.ServerSaid("QA_Gacha: Hero1 draws 1 from gacha 29400/0 for 30 cristals, cristals 270"));
                Assert.Equal(270, Logic.Static.Entity.Account.Cash);
                string name = GameObject.Find("GachaCardRoot").transform.Find("CardFrame/Name").GetComponent<TextMesh>().text;
                var names = new[] { "Item_WoodenSword", "Item_IronSword", "Item_LeatherCap", "Item_SilverRing" };
                Assert.Contains(name, names.Select(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
