using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemRepliesTests
    {
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        // A warp scroll used from the bag takes the player to its place for one scroll; one above
        // the player's level tells the level it needs and sends nothing.
        [Fact]
        public void TheWarpScrollTakesThePlayerToItsPlace()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(WarpScroll));
        }

        private static void WarpScroll()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                Play.Command("Inventory Item 33900 2");
                Play.Command("Inventory Item 33901 1");
                Play.Until(() => null != BagItem(33901), "the warp scrolls given");
                Play.CloseOldOption();

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Icon_HighWarpScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You need level 30 to use this scroll.", "the level message");
                Assert.Null(Play.ServerLines.FirstOrDefault(line => line.Contains("CQ_UseWarp")));

                Play.TapBagItem("Icon_WarpScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => "Field02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field02");
                Assert.True(Play.ServerSaid("CQ_UseWarp: Hero1 warps by 33900 to place 22102 of Field02, 1 left"));
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(33900)));
            }
            finally
            {
                Play.Stop();
            }
        }

        // An auto hunt potion used from the bag charges its time of auto play for one potion, each
        // use; once the charged time left reaches the charge limit, it tells the limit and sends nothing.
        [Fact]
        public void TheAutoHuntPotionChargesAutoPlayUpToTheLimit()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(AutoHuntPotion));
        }

        private static void AutoHuntPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                Play.Command("Inventory Item 33902 3");
                Play.Until(() => null != BagItem(33902), "the potions given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                foreach (int charged in new int[] { 14400, 28800 })
                {
                    Play.TapBagItem("Icon_AutoHuntPotion");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => charged == Logic.Static.Entity.Account.ExpandStamina && null == field.ItemPopup, "the charge to " + charged);
                }
                Assert.True(Play.ServerSaid("QA_AutoHuntPotion: Hero1 drinks 33902: auto play 14400s to 28800s, 1 left"));

                Play.TapBagItem("Icon_AutoHuntPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "The auto play time is full: at most 360 minutes can be charged.", "the full charge message");
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_AutoHuntPotion")));
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(33902)));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A buff potion used from the bag puts its buff on the player for one potion; one above the
        // player's level tells the level it needs and sends nothing.
        [Fact]
        public void TheBuffPotionPutsItsBuffOnThePlayer()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(BuffPotion));
        }

        private static void BuffPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                Play.Command("Inventory Item 33904 2");
                Play.Command("Inventory Item 33905 1");
                Play.Until(() => null != BagItem(33905), "the potions given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);

                Play.TapBagItem("Icon_HighExpBuffPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You need level 30 to use this.", "the level message");
                Assert.Null(Play.ServerLines.FirstOrDefault(line => line.Contains("CQ_UseBuffPotion")));

                Play.TapBagItem("Icon_ExpBuffPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                var buffs = field.PC.BuffManager.BuffList;
                Play.Until(() => 1 == buffs.Count, "the potion's buff");
                Assert.Equal("ExpPotionBuff", buffs[0].Flyweight.Code);
                Assert.True(Play.ServerSaid("CQ_UseBuffPotion: Hero1 drinks 33904: buff ExpPotionBuff for 60s, shown to 0, 1 left"));
                Play.Until(() => 1 == Logic.NFeature.Item.GetStackCount(BagItem(33904)), "one potion left");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A four line megaphone's window sent empty opens the fail popup and nothing goes out; typed
        // lines and the confirm popup's submit use one megaphone up, and the lines come back into
        // the chat as a megaphone's.
        [Fact]
        public void AFourLineMegaphoneShoutsItsLines()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(FourLineMegaphone));
        }

        private static void FourLineMegaphone()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 33906 2");
                Play.Until(() => null != BagItem(33906), "the megaphones given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag/Tab/Consume");
                Play.Wait(10);
                Play.TapBagItem("Item_FourLineMegaphone");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.Megaphone && null != field.Megaphone.Control && field.Megaphone.Control.gameObject.activeSelf, "the megaphone's window");

                Play.Tap("megaphone(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneFailPopup && null != field.MegaphoneFailPopup.Control, "the empty lines' fail popup");
                Play.Tap("megaphonefailpopup(Clone)/SubmitButton");
                Assert.Null(field.MegaphoneFailPopup);

                Play.Tap("FisrtInputBoutton");
                Play.Type("hi all");
                Play.Tap("SecondInputBoutton");
                Play.Type("bye");
                Play.Tap("megaphone(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneSubmitPopup && null != field.MegaphoneSubmitPopup.Control && field.MegaphoneSubmitPopup.Control.MegaphoneDesc.activeSelf, "the confirm popup");
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                Play.Until(() => chat.Any(data => data.Megaphone.Use && data.Msg == "hi all bye" && data.Name == "Hero1"), "the shout in the chat");
                Assert.Null(field.Megaphone);
                Assert.True(Play.ServerSaid("QA_UseMegaphone: Hero1 shouts \"hi all / bye\" with 33906, heard by 1, 1 left"));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseMegaphone:")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
