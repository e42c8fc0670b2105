/*
 * Uses consumables and upgrade screens from the bag, one scenario per test, each run through
 * Isolated.Run with Play.Stop in a finally. Items come from console commands, BagItem finds them
 * by row index, and every step waits on a popup, a bag change or a logged server line before its
 * assertions. The server's lines carry the counts and values it used, so the tests compare them
 * with the client's bag, buffs and chat to show that both sides agree. SuccessThenDestroy drives
 * the two star forces that seal an equipment for both transmission tests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemRepliesTests
    {
        /// <summary>
        /// Finds a bag item by its row index, or returns null when none is there. Tests wait on
        /// that null to see an item arrive or vanish, and with several stacks of one row it takes
        /// the tree's first.
        /// </summary>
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
                // The two taps end auto play, and the wait holds until Control.Enable reads false,
                // so the bag is used with auto play off.
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                Play.Command("Inventory Item 33900 2");
                Play.Command("Inventory Item 33901 1");
                // Only the second command's row is awaited; the first row is read later through
                // its stack count.
                Play.Until(() => null != BagItem(33901), "the warp scrolls given");
                Play.CloseOldOption();

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                // The short wait lets the consume tab fill before its icons are tapped.
                Play.Wait(10);
                Play.TapBagItem("Icon_HighWarpScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The level message is awaited on the first system message item; the server check
                // that follows proves the refusal stayed in the client.
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "You need level 30 to use this scroll.", "the level message");
                // Nothing sent: a line of it, were it sent, is awaited a while on the clock.
                Assert.False(Play.ServerSaid("CQ_UseWarp"));

                Play.TapBagItem("Icon_WarpScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Arrival needs both the world's code to become Field02 and User.Sync, so the map
                // load and the resync are done before the log and the stack are checked. The ?.
                // covers a world whose Flyweight is still unset during the load.
                Play.Until(() => "Field02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field02");
                Assert.True(Play.ServerSaid("CQ_UseWarp: Hero1 warps by 33900 to place 22102 of Field02, 1 left"));
                // Two scrolls of this row were given and one was used.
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
                // Each potion adds 14400 seconds, so the charge goes 0 to 14400 to 28800. 28800
                // seconds is 480 minutes, past the 360-minute limit, so the third use after the
                // loop is refused.
                foreach (int charged in new int[] { 14400, 28800 })
                {
                    Play.TapBagItem("Icon_AutoHuntPotion");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    // The wait needs the exact charged total and the item popup closed, so the
                    // next tap opens a fresh popup.
                    Play.Until(() => charged == Logic.Static.Entity.Account.ExpandStamina && null == field.ItemPopup, "the charge to " + charged);
                }
                // Only the second use's line is checked, because it carries both totals of the
                // loop.
                Assert.True(Play.ServerSaid("QA_AutoHuntPotion: Hero1 drinks 33902: auto play 14400s to 28800s, 1 left"));

                Play.TapBagItem("Icon_AutoHuntPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "The auto play time is full: at most 360 minutes can be charged.", "the full charge message");
                // Exactly two lines: the refused third use sent nothing.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_AutoHuntPotion")));
                // Three potions were given and two were drunk.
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
                // Nothing sent: a line of it, were it sent, is awaited a while on the clock.
                Assert.False(Play.ServerSaid("CQ_UseBuffPotion"));

                Play.TapBagItem("Icon_ExpBuffPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The list is held once and read live by the waits and the assertions below.
                var buffs = field.PC.BuffManager.BuffList;
                Play.Until(() => 1 == buffs.Count, "the potion's buff");
                Assert.Equal("ExpPotionBuff", buffs[0].Flyweight.Code);
                Assert.True(Play.ServerSaid("CQ_UseBuffPotion: Hero1 drinks 33904: buff ExpPotionBuff for 60s, shown to 0, 1 left"));
                // Awaited rather than asserted, so the bag's count may update after the buff
                // shows.
                Play.Until(() => 1 == Logic.NFeature.Item.GetStackCount(BagItem(33904)), "one potion left");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A second buff potion of the same row drunk while the first's buff runs replaces it: the
        // server ends the running buff of that Buff Tag first, so the player keeps one buff of that
        // row, the second's, and no fault is logged.
        [Fact]
        public void ASecondBuffPotionReplacesTheRunningBuff()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(SecondBuffPotion));
        }

        private static void SecondBuffPotion()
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
                Play.Until(() => null != BagItem(33904), "the potions given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                // From here on, logged errors and exceptions are collected; Assert.Empty at the
                // end fails the test on any fault raised during the replacement.
                List<string> faults = new List<string>();
                UnityEngine.Application.logMessageReceived += (text, stack, type) => { if (UnityEngine.LogType.Exception == type || UnityEngine.LogType.Error == type) lock (faults) faults.Add(text); };
                // Two views of buffs: the logic tree with handles tells the two buffs apart, and
                // the PC's list is what the player shows.
                var running = Logic.Static.Entity.User.Property.BuffManager.Tree;
                var buffs = field.PC.BuffManager.BuffList;

                Play.TapBagItem("Icon_ExpBuffPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => 1 == buffs.Count, "the first potion's buff");
                // Single throws unless exactly one ExpPotionBuff runs; its handle is kept to
                // recognise the second buff.
                uint first = running.Values.Single(buff => "ExpPotionBuff" == buff.Flyweight.Code).Handle;
                Play.TapBagItem("Icon_ExpBuffPotion");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // Both potions drunk leaves no stack, so BagItem returning null marks the second
                // use done.
                Play.Until(() => null == BagItem(33904), "the second potion drunk");
                Assert.True(Play.ServerSaid("CQ_UseBuffPotion: Hero1 drinks 33904: buff ExpPotionBuff for 60s (replaces the running ExpPotionBuff), shown to 0, 0 left"));
                // A handle other than the first marks the second buff's arrival. The wait after it
                // gives a lingering first buff time to show, so the Single checks below catch a
                // leftover.
                Play.Until(() => running.Values.Any(buff => first != buff.Handle), "the second potion's buff");
                Play.Wait(10);
                Assert.NotEqual(first, running.Values.Single(buff => "ExpPotionBuff" == buff.Flyweight.Code).Handle);
                Assert.Equal("ExpPotionBuff", Assert.Single(buffs).Flyweight.Code);
                Assert.Empty(faults);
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
                // The window must be present and active before its submit button is tapped.
                Play.Until(() => null != field.Megaphone && null != field.Megaphone.Control && field.Megaphone.Control.gameObject.activeSelf, "the megaphone's window");

                // Submitting with no lines typed must open the fail popup instead of sending
                // anything.
                Play.Tap("megaphone(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneFailPopup && null != field.MegaphoneFailPopup.Control, "the empty lines' fail popup");
                Play.Tap("megaphonefailpopup(Clone)/SubmitButton");
                Assert.Null(field.MegaphoneFailPopup);

                // The input button names are used as the scene has them.
                Play.Tap("FisrtInputBoutton");
                Play.Type("hi all");
                Play.Tap("SecondInputBoutton");
                Play.Type("bye");
                Play.Tap("megaphone(Clone)/SubmitButton");
                Play.Until(() => null != field.MegaphoneSubmitPopup && null != field.MegaphoneSubmitPopup.Control && field.MegaphoneSubmitPopup.Control.MegaphoneDesc.activeSelf, "the confirm popup");
                Play.Tap("megaphonesubmitpopup(Clone)/SubmitButton");
                var chat = field.Chat.Control.ChatDataTree.DataDictionary.Values;
                // The chat joins the two lines with a space, as "hi all bye", while the server's
                // line below joins them with " / ".
                Play.Until(() => chat.Any(data => data.Megaphone.Use && data.Msg == "hi all bye" && data.Name == "Hero1"), "the shout in the chat");
                Assert.Null(field.Megaphone);
                Assert.True(Play.ServerSaid("QA_UseMegaphone: Hero1 shouts \"hi all / bye\" with 33906, heard by 1, 1 left"));
                // One megaphone line only: the empty submit sent nothing.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseMegaphone:")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // An unappraised equipment's upgrade popup refuses the toad hammer tab; once appraised, a
        // chosen target and the confirm hand its stars less one and its potential to the target,
        // and the source is gone.
        [Fact]
        public void TheToadHammerHandsTheStarsToTheChosenEquipment()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(ToadHammer));
        }

        private static void ToadHammer()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 33911 1");
                Play.Command("Inventory Item 33912 1");
                Play.Command("Inventory Item 27404 2");
                Play.Until(() => null != BagItem(27404) && null != BagItem(33911), "the sword and scrolls given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                // Each round spends one step upgrade scroll on the Amber Sword, so its star count
                // goes from 1 to 2. Two scrolls were given for these two rounds.
                for (int star = 1; star <= 2; star++)
                {
                    Play.TapBagItem("Item_StepUpgradeScroll");
                    Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                    Play.Until(() => null != field.StepUpgradePopup && null != field.StepUpgradePopup.Control, "the step upgrade");
                    var rows = field.StepUpgradePopup.Control.StepUpgradeSelectItemPopup.List.ListItem.Select(row => (NGameObject.NControl.NStepUpgradePopup.StepUpgradeListItem)row.Item);
                    // Single fails unless exactly one row shows the Amber Sword; the blade's row
                    // has another name.
                    UnityEngine.Input.Tap(rows.Single(row => row.TextName.Label.text == "Amber Sword").Select.gameObject);
                    Play.Wait(2);
                    Play.Until(() => field.StepUpgradePopup.Control.StepUpgradeConfirmPopup.gameObject.activeSelf, "the confirm");
                    Play.Tap("StepUpgradeConfirmPopup/BtnConfirm");
                    // The star comes with the server's items, before its answer that plays the effect
                    // ending in the result.
                    Play.Until(() => star == BagItem(33911).Equip.Count && field.StepUpgradePopup.Control.StepUpgradeResultPopup.gameObject.activeSelf, "the star " + star + " and its result");
                    Play.Tap("StepUpgradeResultPopup/BtnConfirm");
                    Play.Until(() => null == field.StepUpgradePopup, "the step upgrade closed");
                }

                Play.Tap("bag(Clone)/bag/Tab/Equip");
                Play.TapBagItem("Item_AmberSword");
                Play.Tap("Popup_Base/ButtonSet/BtnUpgrade/Button");
                Play.Until(() => null != field.ItemPopupUpgradePopup && null != field.ItemPopupUpgradePopup.Control, "the upgrade popup");
                // Before appraisal the toad hammer tab is refused with a message, and the popup is
                // then closed by the back key.
                Play.Tap("ButtonToadhammerTab");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Only an appraised equipment with stars can use the toad hammer.", "the unappraised message");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.ItemPopupUpgradePopup, "the upgrade popup closed");

                // Both the source sword and the target blade are appraised, since the hammer needs
                // an appraised equipment.
                foreach (ushort sword in new ushort[] { 33911, 33912 })
                {
                    Play.TapBagItem(33911 == sword ? "Item_AmberSword" : "Item_AmberBlade");
                    Play.Tap("Popup_Base/ButtonSet/BtnValuation/Button");
                    Play.Until(() => null != field.ItemPopupPotentialValuationPopup && null != field.ItemPopupPotentialValuationPopup.Control, "the appraisal popup");
                    Play.Tap("Btn_Confirm");
                    Play.Until(() => BagItem(sword).Equip.GetValued() && null == field.ItemPopupPotentialValuationPopup, "the appraisal");
                }
                // The expected grade is the source's grade capped at 2; a source grade of 3, for
                // example, is expected to arrive as 2 in both the log and the target.
                int grade = System.Math.Min((int)BagItem(33911).Equip.GetPotentialGrade(), 2);
                Play.TapBagItem("Item_AmberSword");
                Play.Tap("Popup_Base/ButtonSet/BtnUpgrade/Button");
                Play.Until(() => null != field.ItemPopupUpgradePopup && null != field.ItemPopupUpgradePopup.Control, "the upgrade popup");
                Play.Tap("ButtonToadhammerTab");
                var tab = field.ItemPopupUpgradePopup.Control.ToadHammerTab;
                Play.Until(() => tab.gameObject.activeSelf, "the toad hammer tab");
                Play.Tap("ToadHammerTab/ButtonItemSelect");
                Play.Until(() => null != field.UpgradeToadHammerItemSelect && null != field.UpgradeToadHammerItemSelect.Control, "the target list");
                // Only the blade is offered as a target; the source itself isn't listed.
                Assert.Single(field.UpgradeToadHammerItemSelect.Control.List.ListItem);
                UnityEngine.Input.Tap(((NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer.UpgradeToadHammerListItem)field.UpgradeToadHammerItemSelect.Control.List.ListItem[0].Item).ButtonSelect.gameObject);
                Play.Wait(2);
                Play.Until(() => null != tab.DstItem, "the target");
                Play.Tap("ToadHammerTab/ButtonTransmission");
                Play.Until(() => null != field.UpgradeToadHammerConfirmPopup && null != field.UpgradeToadHammerConfirmPopup.Control, "the confirm popup");
                Play.Tap("ButtonConfirm");
                // The source's removal comes from the server after the answer that opens the result.
                Play.Until(() => null != field.UpgradeToadHammerResultPopup && null != field.UpgradeToadHammerResultPopup.Control && null == BagItem(33911), "the result popup and the source gone");
                // The source's 2 stars arrive on the target less one, as 1 star.
                Assert.True(Play.ServerSaid("QA_ToadHammer: Hero1 hammers 33911 (2 stars) into 33912: 1 stars, potential grade " + grade));
                Assert.Equal(1, BagItem(33912).Equip.Count);
                Assert.Equal(grade, BagItem(33912).Equip.GetPotentialGrade());
                Assert.Null(BagItem(33911));
                Play.Tap("ButtonConfirm");
                Play.Until(() => null == field.UpgradeToadHammerResultPopup, "the result closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A sealed equipment opens on the transmission tab, whose list offers only the unsealed
        // equipment of its row; the confirm popup's cancel sends nothing, its confirm hands the
        // target the sealed one's stars, and the sealed one is gone.
        [Fact]
        public void TheTransmissionHandsASealedEquipmentsStarsToAnother()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(Transmission));
        }

        private static void Transmission()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 33913 2");
                Play.Until(() => null != BagItem(33913), "the swords given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Equip");
                Play.TapBagItem("Item_FragileSword");
                Play.Tap("Popup_Base/ButtonSet/BtnUpgrade/Button");
                Play.Until(() => null != field.ItemPopupUpgradePopup && null != field.ItemPopupUpgradePopup.Control, "the upgrade popup");
                var popup = field.ItemPopupUpgradePopup.Control;
                // A success then a destroy leaves the sword sealed with 1 star, which opens the
                // popup on the transmission tab.
                SuccessThenDestroy(popup);
                Play.Until(() => popup.TransmissionTab.gameObject.activeSelf, "the transmission tab");
                Play.Tap("TransmissionTab/ButtonItemSelect");
                Play.Until(() => null != field.UpgradeTransmissionItemSelect && null != field.UpgradeTransmissionItemSelect.Control, "the target list");
                var rows = field.UpgradeTransmissionItemSelect.Control.List.ListItem;
                // Of the two swords given, only the other, unsealed one is offered.
                Assert.Single(rows);
                UnityEngine.Input.Tap(((NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionListItem)rows[0].Item).ButtonSelect.gameObject);
                Play.Wait(2);
                Play.Until(() => null != popup.TransmissionTab.transmissionItem, "the target");
                Play.Tap("TransmissionTab/ButtonTransmission");
                Play.Until(() => null != field.UpgradeTransmissionConfirmPopup && null != field.UpgradeTransmissionConfirmPopup.Control, "the confirm popup");
                // The cancel must close the confirm popup without sending the transmission.
                Play.Tap("ButtonCancel");
                Play.Until(() => null == field.UpgradeTransmissionConfirmPopup, "the confirm cancelled");
                // Nothing sent: a line of it, were it sent, is awaited a while on the clock.
                Assert.False(Play.ServerSaid("QA_Transmission"));
                Play.Tap("TransmissionTab/ButtonTransmission");
                Play.Until(() => null != field.UpgradeTransmissionConfirmPopup && null != field.UpgradeTransmissionConfirmPopup.Control, "the confirm popup");
                Play.Tap("ButtonConfirm");
                // The sealed one's removal comes from the server after the answer that opens the result.
                Play.Until(() => null != field.UpgradeTransmissionResultPopup && null != field.UpgradeTransmissionResultPopup.Control
                    && 1 == Logic.Static.Entity.User.Bag.ItemTree.Values.Count(item => 33913 == item.Base.Flyweight.Index), "the result popup and the sealed one gone");
                Assert.True(Play.ServerSaid("QA_Transmission: Hero1 hands sealed 33913 (1 stars) to 33913: 1 stars"));
                Logic.NFeature.Item sword = BagItem(33913);
                Assert.Single(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 33913 == item.Base.Flyweight.Index);
                Assert.Equal(1, sword.Equip.Count);
                // The sword that remains is the unsealed target, now holding the sealed one's 1
                // star.
                Assert.False(sword.Equip.IsSealed);
                Play.Tap("ButtonConfirm");
                Play.Until(() => null == field.UpgradeTransmissionResultPopup, "the result closed");
            }
            finally
            {
                Play.Stop();
            }
        }

        // Two star forces on the open upgrade popup: the first succeeds, the second destroys.
        private static void SuccessThenDestroy(NGameObject.NControl.ItemPopupUpgradePopup popup)
        {
            // Each round confirms the star force, stops the star catch once its stop button shows,
            // and closes the result. The callers judge the outcome of both rounds by the
            // transmission tab appearing.
            foreach (string title in new[] { "Success", "Destroy" })
            {
                Play.Tap("UpgradeTab/UpgradeEnableButton");
                Play.Tap("UpgradeAskPopup/ConfirmButton");
                Play.Until(() => popup.UpgradeMiniGamePopup.StopEnableButton.gameObject.activeInHierarchy, "the star catch");
                Play.Tap("UpgradeMiniGamePopup/StopEnableButton");
                Play.Until(() => popup.UpgradeResultPopup.gameObject.activeInHierarchy, "the upgrade's result");
                Play.Tap("UpgradeResultPopup/OkButton");
            }
        }

        // A worn equipment sealed by the star force opens on the transmission tab too, and its list
        // offers the unsealed one of its row in the bag, not the sealed one itself.
        [Fact]
        public void TheTransmissionOfAWornSealedEquipmentOffersNotItself()
        {
            Isolated.Run(typeof(ItemRepliesTests), nameof(WornTransmission));
        }

        private static void WornTransmission()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 33913 2");
                Play.Until(() => null != BagItem(33913), "the swords given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Equip");
                Play.TapBagItem("Item_FragileSword");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                // The sword counts as worn once a suit slot holds an item of its row.
                Play.Until(() => Logic.Static.Entity.User.Property.Suit.SlotTree.Values.Any(slot => 33913 == slot.Item.Base.Flyweight.Index), "the sword worn");
                Logic.NFeature.Item worn = Logic.Static.Entity.User.Property.Suit.SlotTree.Values.First(slot => 33913 == slot.Item.Base.Flyweight.Index).Item;
                // Item popups are closed so that the weapon slot's tap opens a fresh popup for the
                // worn sword.
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                UnityEngine.Input.Tap(UnityEngine.GameObject.Find("suit(Clone)/suit/EquipGroupSet/Weapon"));
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the worn sword's popup");
                Play.Tap("Popup_Base/ButtonSet/BtnUpgrade/Button");
                Play.Until(() => null != field.ItemPopupUpgradePopup && null != field.ItemPopupUpgradePopup.Control, "the upgrade popup");
                var popup = field.ItemPopupUpgradePopup.Control;
                SuccessThenDestroy(popup);
                Play.Until(() => popup.TransmissionTab.gameObject.activeSelf, "the transmission tab");
                // The star force sealed the worn sword in its slot, not a bag copy.
                Assert.True(worn.Equip.IsSealed);
                Play.Tap("TransmissionTab/ButtonItemSelect");
                Play.Until(() => null != field.UpgradeTransmissionItemSelect && null != field.UpgradeTransmissionItemSelect.Control, "the target list");
                var row = Assert.Single(field.UpgradeTransmissionItemSelect.Control.List.ListItem);
                Logic.NFeature.Item offered = ((NGameObject.NControl.NItemPopupUpgradePopup.NTransmission.UpgradeTransmissionListItem)row.Item).LogicItem;
                // The offered target is the bag's sword, not the worn sealed one.
                Assert.NotSame(worn, offered);
                Assert.Same(BagItem(33913), offered);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
