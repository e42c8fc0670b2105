/*
 * Drives the game client through one karma-scissors unbind in a run of its own. It gives the
 * player two scissors and a bound helmet by console command, then walks the bag's popups and
 * checks the bag, the popups the field holds and the lines the server logged. Every step waits on
 * a condition with Play.Until before the next tap, because each popup exists only after the
 * previous action has been handled. Play.Stop in the finally ends the session even when an
 * assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class BindTests
    {
        /// <summary>
        /// Finds the bag item whose flyweight index matches, or null while it has not arrived yet;
        /// the waits below poll this.
        /// </summary>
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        // Karma scissors used from the bag's item popup list the bound items they may unbind; the
        // popup's confirm with none chosen only shows the game's message, and with the bound helmet
        // chosen the send popup's confirm unbinds it for one of the scissors.
        [Fact]
        public void KarmaScissorsUnbindTheChosenItemAndAskForAChoiceFirst()
        {
            Isolated.Run(typeof(BindTests), nameof(Unbind));
        }

        private static void Unbind()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 28600 2");
                Play.Until(() => null != BagItem(28600), "the scissors given");
                Play.Command("Inventory Item 28601 1");
                Play.Until(() => null != BagItem(28601), "the bound helmet given");
                // The helmet must start bound, or the later wait for it to become unbound would
                // pass without any unbinding.
                Assert.True(BagItem(28601).Base.IsBind);
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_KarmaScissors");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.BindItemSelectPopup && null != field.BindItemSelectPopup.Control && null != field.BindItemPopup.Control, "the bind popups");

                Play.Tap("binditempopup(Clone)/Confirm");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Choose the item to unbind first.", "the choice message");
                Assert.Null(field.BindItemSendPopup);

                Play.Tap("binditemselectpopup(Clone)/SelectItemList/ScrollView/Item(Clone)");
                Assert.Equal(28601, field.BindItemPopup.UnBindTargetItem.Base.Flyweight.Index);
                Play.Tap("binditempopup(Clone)/Confirm");
                Play.Until(() => null != field.BindItemSendPopup && null != field.BindItemSendPopup.Control, "the send popup");
                Play.Tap("binditemsendpopup(Clone)/Confirm");
                Play.Until(() => !BagItem(28601).Base.IsBind, "the helmet unbound");
                Assert.True(Play.ServerSaid("QA_UseKarmaScissors: Hero1 unbinds 28601 with 28600, 0 unbind(s) left"));
                // Two scissors were given and one was spent, so one stays in the stack.
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(28600)));
                Play.Until(() => null != field.BindItemComplatePopup && null != field.BindItemComplatePopup.Control, "the complete popup");
                // Exactly one use line is logged, so the first confirm, made with nothing chosen,
                // never reached the server.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseKarmaScissors"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
