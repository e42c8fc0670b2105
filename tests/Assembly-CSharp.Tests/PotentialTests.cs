/*
 * Exercises the potential flows on one ring (27400): appraisal, then a scroll that raises its
 * grade, a stamp that adds an option, or a cube re-roll. Each test starts its own session and
 * grants the ring and one consumable by console. It keeps a reference to the ring's bag item,
 * whose Equip state is polled as the server's answers update it. The scroll and the stamp are
 * first tried before any appraisal, when their equipment lists must be empty, which shows that
 * appraisal is what makes the ring eligible. Expected server lines embed the option value read on
 * the client, so both sides are held to the same roll.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PotentialTests
    {
        // A potential scroll finds no equipment to raise while none is appraised; an equipment's
        // appraisal shows its potential for its grade's money, and the scroll then raises the
        // appraised equipment to the scroll's grade with new options, unappraised again.
        [Fact]
        public void AnAppraisedEquipmentIsRaisedByAPotentialScroll()
        {
            Isolated.Run(typeof(PotentialTests), nameof(ValuationAndScroll));
        }

        private static void ValuationAndScroll()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27400 1");
                Play.Command("Inventory Item 27401 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27401 == item.Base.Flyweight.Index), "the scroll given");
                Play.CloseConsole();
                Play.OpenBag();
                // Single both finds the ring and fails the run unless exactly one copy was
                // granted.
                var ring = Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 27400 == item.Base.Flyweight.Index);

                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_EpicPotentialScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.PotentialScrollItemSelect && null != field.PotentialScrollItemSelect.Control, "the scroll's equipment list");
                // An active DescEmpty shows that the list found no equipment, since the ring is
                // not yet appraised.
                Assert.True(field.PotentialScrollItemSelect.Control.DescEmpty.gameObject.activeSelf);
                // Closing the list and then pressing Escape leaves no popup open before the equip
                // tab is used.
                Play.Tap("potentialscrollitemselect(Clone)/CloseButton");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);

                Play.Tap("bag(Clone)/bag/Tab/Equip");
                Play.TapBagItem("Item_AmberRing");
                Play.Tap("Popup_Base/ButtonSet/BtnValuation/Button");
                Play.Until(() => null != field.ItemPopupPotentialValuationPopup && null != field.ItemPopupPotentialValuationPopup.Control, "the appraisal popup");
                // The appraisal price shown is 100, the same amount the server line below charges.
                Assert.Equal("100", field.ItemPopupPotentialValuationPopup.Control.Price.Label.text);
                Play.Tap("Btn_Confirm");
                // Both parts are needed: the ring must be appraised and the appraisal popup gone,
                // so later taps do not land on it.
                Play.Until(() => ring.Equip.GetValued() && null == field.ItemPopupPotentialValuationPopup, "the appraisal");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "The potential is revealed.", "the appraisal's message");
                // Appraisal gives the ring exactly one option; Single also fails if it gave more.
                var option = ring.Equip.PotentialOptionTree.Single();
                Assert.True(Play.ServerSaid("Hero1 appraises 27400 for 100: grade 1, options 27400=" + option.Value + ", money 900"));
                // 900 is the starting 1000 less the 100 appraisal price.
                Assert.Equal(900, Logic.Static.Entity.User.Bag.Money);

                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_EpicPotentialScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.PotentialScrollItemSelect && null != field.PotentialScrollItemSelect.Control, "the scroll's equipment list");
                // Now inactive: the appraised ring is listed, and its row is tapped next.
                Assert.False(field.PotentialScrollItemSelect.Control.DescEmpty.gameObject.activeSelf);
                Play.Tap("potentialscrollitemselect(Clone)/List/ScrollView/Item(Clone)");
                Play.Until(() => null != field.PotentialScroll && null != field.PotentialScroll.Control, "the scroll window");
                Play.Tap("UseButton");
                Play.Until(() => null != field.PotentialScrollConfirmPopup && null != field.PotentialScrollConfirmPopup.Control, "the scroll's confirm");
                Play.Tap("Btn_Confirm");
                // Grade 2 is the scroll's grade; the ring was at grade 1 after appraisal.
                Play.Until(() => 2 == ring.Equip.GetPotentialGrade(), "the scroll's grade");
                // A raised ring is unappraised again, yet it holds two options.
                Assert.False(ring.Equip.GetValued());
                Assert.Equal(2, ring.Equip.PotentialOptionTree.Count);
                // The expected text stops at the option key, before the rolled values, which the
                // test cannot know in advance.
                Assert.True(Play.ServerSaid("Hero1 uses scroll 27401 on 27400: it rises, grade 2, options 27400="));
                // The open scroll window redraws with the new grade's sprite and shows its
                // unappraised mark.
                Assert.Equal("potential_epic", field.PotentialScroll.Control.PotentialGrade.Sprite.spriteName);
                Assert.True(field.PotentialScroll.Control.Unvalued.activeSelf);
                // The scroll is used up, and a single QA_PotentialScroll line shows the request
                // went out once.
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27401 == item.Base.Flyweight.Index);
                Assert.Single(Play.ServerLines, line => line.Contains("QA_PotentialScroll"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A potential stamp finds no equipment while none is appraised; on the appraised one it
        // adds the potential option it lacks.
        [Fact]
        public void APotentialStampAddsAnOptionToAnAppraisedEquipment()
        {
            Isolated.Run(typeof(PotentialTests), nameof(Stamp));
        }

        private static void Stamp()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27400 1");
                Play.Command("Inventory Item 27405 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27405 == item.Base.Flyweight.Index), "the stamp given");
                Play.CloseConsole();
                Play.OpenBag();
                var ring = Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 27400 == item.Base.Flyweight.Index);

                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_PotentialStamp");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.PotentialStampItemSelect && null != field.PotentialStampItemSelect.Control, "the stamp's equipment list");
                Assert.True(field.PotentialStampItemSelect.Control.DescEmpty.gameObject.activeSelf);
                Play.Tap("potentialstampitemselect(Clone)/CloseButton");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);

                Play.Tap("bag(Clone)/bag/Tab/Equip");
                Play.TapBagItem("Item_AmberRing");
                Play.Tap("Popup_Base/ButtonSet/BtnValuation/Button");
                Play.Until(() => null != field.ItemPopupPotentialValuationPopup && null != field.ItemPopupPotentialValuationPopup.Control, "the appraisal popup");
                Play.Tap("Btn_Confirm");
                // The ring must be appraised first; only then does the stamp's list offer it.
                Play.Until(() => ring.Equip.GetValued() && null == field.ItemPopupPotentialValuationPopup, "the appraisal");
                Play.Wait(30);

                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_PotentialStamp");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.PotentialStampItemSelect && null != field.PotentialStampItemSelect.Control, "the stamp's equipment list");
                Play.Tap("potentialstampitemselect(Clone)/List/ScrollView/Item(Clone)");
                Play.Until(() => null != field.PotentialStamp && null != field.PotentialStamp.Control, "the stamp window");
                Play.Tap("UseButton");
                Play.Until(() => null != field.PotentialStampConfirmPopup && null != field.PotentialStampConfirmPopup.Control, "the stamp's confirm");
                Play.Tap("Btn_Confirm");
                // Two options: the one appraisal gave and the one the stamp adds.
                Play.Until(() => 2 == ring.Equip.PotentialOptionTree.Count, "the stamped option");
                // 27401 is the option key the stamp adds, the one the appraised ring did not have.
                Assert.True(ring.Equip.PotentialOptionTree.ContainsKey(27401));
                Assert.True(Play.ServerSaid("Hero1 stamps 27400 with 27405: options 27400="));
                // The stamp window stays open, showing its confirm button and both option rows.
                Assert.True(field.PotentialStamp.Control.ConfirmButton.gameObject.activeSelf);
                Assert.Equal(2, field.PotentialStamp.Control.listOption.Count(option => option.gameObject.activeSelf));
                // The stamp is consumed and its request sent exactly once.
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27405 == item.Base.Flyweight.Index);
                Assert.Single(Play.ServerLines, line => line.Contains("QA_PotentialStamp"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // An appraised equipment's re-roll asks for a cube first; with the cube its grade's cost
        // names, the confirm rolls its potential anew for the grade's reset money.
        [Fact]
        public void AnAppraisedPotentialIsRolledAnewWithACube()
        {
            Isolated.Run(typeof(PotentialTests), nameof(Revaluation));
        }

        private static void Revaluation()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27400 1");
                Play.Command("Inventory Item 27407 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27407 == item.Base.Flyweight.Index), "the cube given");
                Play.CloseConsole();
                Play.OpenBag();
                var ring = Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 27400 == item.Base.Flyweight.Index);
                Play.TapBagItem("Item_AmberRing");
                Play.Tap("Popup_Base/ButtonSet/BtnValuation/Button");
                Play.Until(() => null != field.ItemPopupPotentialValuationPopup && null != field.ItemPopupPotentialValuationPopup.Control, "the appraisal popup");
                Play.Tap("Btn_Confirm");
                Play.Until(() => ring.Equip.GetValued() && null == field.ItemPopupPotentialValuationPopup, "the appraisal");
                Play.Wait(30);

                Play.Tap("Popup_Base/ButtonSet/BtnValuationRetry/Button");
                Play.Until(() => null != field.ItemPopupPotentialReValuationPopup && null != field.ItemPopupPotentialReValuationPopup.Control, "the re-roll popup");
                // OriginMetho holds the re-roll price for the ring's grade, 200.
                Assert.Equal("200", field.ItemPopupPotentialReValuationPopup.Control.OriginMetho.ToString());
                // Using the cube before choosing one opens the failure popup instead of sending a
                // request.
                Play.Tap("CubeUseButton");
                Play.Until(() => null != field.ItemPopupPotentialReValuationFailPopup && null != field.ItemPopupPotentialReValuationFailPopup.Control, "the cube's request");
                Assert.Equal("[777777]Choose a cube first.", field.ItemPopupPotentialReValuationFailPopup.Control.Message.Label.text);
                // Confirm the failure popup, choose the cube in slot 1 and use it again; this time
                // the confirm popup opens.
                Play.Tap("Btn_Confirm");
                Play.Tap("CubeSelectPopup/Slot1Button");
                Play.Tap("CubeUseButton");
                Play.Until(() => null != field.ItemPopupPotentialReValuationConfirmPopup && null != field.ItemPopupPotentialReValuationConfirmPopup.Control, "the re-roll's confirm");
                Play.Tap("Btn_Confirm");
                Play.Until(() => null != field.ItemPopupPotentialReValuationCompletePopup && null != field.ItemPopupPotentialReValuationCompletePopup.Control, "the re-roll's result");
                var option = ring.Equip.PotentialOptionTree.Single();
                // 700 is the 900 left after appraisal less the 200 re-roll money.
                Assert.True(Play.ServerSaid("Hero1 rolls 27400 anew with 27407 for 200: grade 1, options 27400=" + option.Value + ", money 700"));
                // Unlike the scroll, a re-roll keeps the ring appraised, with its single new
                // option.
                Assert.True(ring.Equip.GetValued());
                Assert.Equal(700, Logic.Static.Entity.User.Bag.Money);
                // The cube is consumed and the re-roll request sent exactly once.
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27407 == item.Base.Flyweight.Index);
                Assert.Single(Play.ServerLines, line => line.Contains("QA_ValuationRetry"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
