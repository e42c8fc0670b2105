/*
 * Checks two equipment features end to end: re-rolling a ring's potential with a cube whose roll
 * must be chosen, and the direct upgrade scroll. RollToChoose is the shared setup for the three
 * cube tests. It gives the ring and cube by console, appraises the ring, re-rolls it and stops at
 * the choice popup, returning the ring and handing back the field through out. Printed pulls
 * option 27400's value from the latest matching server line, so each test can compare the client's
 * trees with what the server rolled. Each scenario runs isolated and ends with Play.Stop in
 * finally.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CubeChoiceAndDirectUpgradeTests
    {
        // The value of option 27400 that the server's line (after its start) printed.
        private static int Printed(string start)
        {
            // Last throws when no line contains start, so Printed must be called after the
            // matching server line exists. The latest line is taken because the same text may
            // appear more than once.
            string line = Play.ServerLines.Last(each => each.Contains(start));
            // The regex takes the digits after 27400=; for example, a line ending in options
            // 27400=15 gives 15. With no match the group's value is empty and int.Parse throws.
            return int.Parse(Regex.Match(line, "27400=([0-9]+)").Groups[1].Value);
        }

        // Appraises the amber ring and rolls it anew with the black cube (a Choosable one),
        // until the choice between its own and the new potential opens.
        private static Logic.NFeature.Item RollToChoose(out NGameObject.NObject.Field field)
        {
            Play.EnterField("Hero1");
            NGameObject.NObject.Field view = NGameObject.NObject.Static.Instance.Field;
            Play.OpenConsole();
            Play.Command("Inventory Item 27400 1");
            Play.Command("Inventory Item 34900 1");
            // Only the cube, given second, is awaited; the Single on the ring below relies on the
            // first command having been handled by then.
            Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 34900 == item.Base.Flyweight.Index), "the cube given");
            Play.CloseConsole();
            Play.OpenBag();
            // Single requires exactly one 27400 in the bag, so a hero who already owned one fails
            // here.
            var ring = Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 27400 == item.Base.Flyweight.Index);
            Play.TapBagItem("Item_AmberRing");
            Play.Tap("Popup_Base/ButtonSet/BtnValuation/Button");
            Play.Until(() => null != view.ItemPopupPotentialValuationPopup && null != view.ItemPopupPotentialValuationPopup.Control, "the appraisal popup");
            Play.Tap("Btn_Confirm");
            // The appraisal counts as done only when GetValued is true and its popup has closed
            // together; the ring's own potential is later compared with the appraisal line.
            Play.Until(() => ring.Equip.GetValued() && null == view.ItemPopupPotentialValuationPopup, "the appraisal");
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnValuationRetry/Button");
            Play.Until(() => null != view.ItemPopupPotentialReValuationPopup && null != view.ItemPopupPotentialReValuationPopup.Control, "the re-roll popup");
            // The cube is picked from the second slot of the select popup; the server's line below
            // reports it as 34900.
            Play.Tap("CubeSelectPopup/Slot2Button");
            Play.Tap("CubeUseButton");
            Play.Until(() => null != view.ItemPopupPotentialReValuationConfirmPopup && null != view.ItemPopupPotentialReValuationConfirmPopup.Control, "the re-roll's confirm");
            Play.Tap("Btn_Confirm");
            Play.Until(() => null != view.ItemPopupPotentialReValuationChoosePopup && null != view.ItemPopupPotentialReValuationChoosePopup.Control, "the choice");
            // The first match covers the cube, the 200 cost, the grade and the start of the
            // options. The money and to-choose part is matched separately because the rolled value
            // lies between them.
            Assert.True(Play.ServerSaid("Hero1 rolls 27400 anew with 34900 for 200: grade 1, options 27400="));
            Assert.True(Play.ServerSaid(", money 700, to choose"));
            // Until the choice the ring keeps its own potential; the roll is only shown beside it.
            Assert.Equal(Printed("appraises 27400"), ring.Equip.PotentialOptionTree[27400]);
            Assert.Equal(Printed("rolls 27400 anew"), ring.Equip.TempPotentialOptionTree[27400]);
            // An out parameter must be assigned before return; view is the field the popups opened
            // on.
            field = view;
            return ring;
        }

        // A Choosable cube's roll waits for the choice: the new one chosen and confirmed becomes
        // the ring's potential, at the server and in the re-roll popup.
        [Fact]
        public void TheNewPotentialOfAChoosableCubeIsKeptWhenChosen()
        {
            Isolated.Run(typeof(CubeChoiceAndDirectUpgradeTests), nameof(ChooseNew));
        }

        private static void ChooseNew()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field;
                var ring = RollToChoose(out field);
                // The roll is read before any choice, so it is the value the choice popup offered.
                int rolled = Printed("rolls 27400 anew");
                // Btn_ConfirmNew picks the new roll and Btn_Confirm sends the choice, so both taps
                // are needed.
                Play.Tap("itempopuppotentialrevaluationchoosepopup(Clone)/Btn_ConfirmNew");
                Play.Tap("itempopuppotentialrevaluationchoosepopup(Clone)/Btn_Confirm");
                // The test waits for the request line and then waits further, giving the reply
                // time to reach the client before the trees are checked.
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("QA_ChooseRevaluation")), "the choice sent");
                Play.Wait(30);
                Assert.True(Play.ServerSaid("Hero1 keeps the new potential of 27400: grade 1, options 27400=" + rolled));
                Assert.Null(field.ItemPopupPotentialReValuationChoosePopup);
                Assert.Equal(rolled, ring.Equip.PotentialOptionTree[27400]);
                Assert.Equal(1, ring.Equip.GetPotentialGrade());
                // The re-roll popup stays open after the choice. Its first option row's text ends
                // with the value, and EndsWith leaves the label's prefix free.
                Assert.EndsWith(rolled.ToString(), field.ItemPopupPotentialReValuationPopup.Control.listOption[0].Value.Label.text);
                // Money stays at the 700 reported after the roll, so the choice itself costs
                // nothing.
                Assert.Equal(700, Logic.Static.Entity.User.Bag.Money);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Leaving the choice without choosing, confirmed, keeps the ring's own potential at the
        // server, and the roll is dropped: the choice is not sent twice.
        [Fact]
        public void LeavingTheChoiceKeepsTheOldPotential()
        {
            Isolated.Run(typeof(CubeChoiceAndDirectUpgradeTests), nameof(LeaveChoice));
        }

        private static void LeaveChoice()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field;
                var ring = RollToChoose(out field);
                int own = Printed("appraises 27400");
                // Closing the choice opens a question, and the choice is sent with the old
                // potential once that question is confirmed.
                Play.Tap("itempopuppotentialrevaluationchoosepopup(Clone)/CloseButton");
                Play.Until(() => null != field.ItemPopupPotentialReValuationNotChoosePopup && null != field.ItemPopupPotentialReValuationNotChoosePopup.Control, "the leave's question");
                Play.Tap("itempopuppotentialrevaluationnotchoosepopup(Clone)/Btn_Confirm");
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("QA_ChooseRevaluation")), "the choice sent");
                Play.Wait(30);
                Assert.True(Play.ServerSaid("Hero1 keeps the old potential of 27400: grade 1, options 27400=" + own));
                Assert.Equal(own, ring.Equip.PotentialOptionTree[27400]);
                // The roll is dropped on the client too, leaving the temporary tree empty.
                Assert.Empty(ring.Equip.TempPotentialOptionTree);
                Assert.Null(field.ItemPopupPotentialReValuationChoosePopup);
                // Single, checked after the further wait, shows the choice went out once.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_ChooseRevaluation"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A roll left to choose when the player goes back to the lobby is offered again at the
        // next field entry (the join's bag carries it), and the new potential chosen there is kept.
        [Fact]
        public void AChoiceLeftOpenIsOfferedAgainAtTheNextEntry()
        {
            Isolated.Run(typeof(CubeChoiceAndDirectUpgradeTests), nameof(ChoiceAgain));
        }

        private static void ChoiceAgain()
        {
            Play.Start(true);
            try
            {
                NGameObject.NObject.Field field;
                var ring = RollToChoose(out field);
                int rolled = Printed("rolls 27400 anew");
                // Escape is pressed three times to reach the exit popup from the open choice.
                Play.Key(KeyCode.Escape);
                Play.Key(KeyCode.Escape);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null != field.ExitPopup && null != field.ExitPopup.Control, "the exit popup");
                Play.Tap("exitpopup(Clone)/SelectButton");
                Play.Until(() => null != GameObject.Find("StartGameButton"), "the lobby's start button");
                // No choice went out before leaving, so the roll is still pending when the hero
                // re-enters.
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_ChooseRevaluation"));
                Play.Tap("StartGameButton");
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Field && Logic.Static.Entity.User.Sync, "the field again");
                // The field is read anew after re-entry rather than reusing the one from before
                // the lobby.
                field = NGameObject.NObject.Static.Instance.Field;
                // On entry the choice comes in PotentialRevaluationChoosePopup, not the bag's
                // ItemPopupPotentialReValuationChoosePopup, so the tap paths below name a
                // different popup.
                Play.Until(() => null != field.PotentialRevaluationChoosePopup && null != field.PotentialRevaluationChoosePopup.Control, "the choice again");
                Play.Tap("potentialrevaluationchoosepopup(Clone)/Btn_ConfirmNew");
                Play.Tap("potentialrevaluationchoosepopup(Clone)/Btn_Confirm");
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("QA_ChooseRevaluation")), "the choice sent");
                Play.Wait(30);
                // The roll was read before leaving, which shows that the roll kept across the
                // lobby trip is the one chosen.
                Assert.True(Play.ServerSaid("Hero1 keeps the new potential of 27400: grade 1, options 27400=" + rolled));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The names of the direct upgrade's rows, the equipment its scroll can raise.
        private static string[] Rows(NGameObject.NControl.DirectUpgradePopup control)
        {
            // Each row's Item is cast directly, so a row of another type throws
            // InvalidCastException instead of being skipped.
            return control.DirectUpgradeSelectItem.List.ListItem.Select(row => ((NGameObject.NControl.NDirectUpgradePopup.DirectUpgradeListItem)row.Item).TextName.Label.text).ToArray();
        }

        // A direct upgrade scroll lists the equipment below its two stars, and the chosen one's
        // confirm spends the scroll and raises it to two stars at the server, which the item and
        // the confirm's effect show; an equipment without stars (the pony) is not offered.
        [Fact]
        public void ADirectUpgradeScrollRaisesTheChosenEquipmentToItsLevel()
        {
            Isolated.Run(typeof(CubeChoiceAndDirectUpgradeTests), nameof(DirectUpgrade));
        }

        private static void DirectUpgrade()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27700 1");
                // Two scrolls are given so that one is left after the use, which the end of the
                // test checks.
                Play.Command("Inventory Item 34901 2");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 34901 == item.Base.Flyweight.Index), "the scroll given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_DirectUpgradeScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.DirectUpgradePopup && null != field.DirectUpgradePopup.Control, "the direct upgrade");
                var control = field.DirectUpgradePopup.Control;
                // The pony, an equipment without stars, is not offered.
                Assert.Equal(new[] { "Wooden Sword", "Iron Sword", "Leather Cap", "Silver Ring", "Silver Ring" }, Rows(control));
                Play.Tap("DirectUpgradeSelectItem/List/ScrollView/Item(Clone)/Select");
                Play.Until(() => control.DirectUpgradeConfirm.gameObject.activeSelf, "the confirm");
                // The confirm's text states the target of 2 stars and a chance of 1000 in 1000.
                Assert.Equal("Raise this equipment to 2 stars? (chance 1000 in 1000)", control.DirectUpgradeConfirm.TextUpgradeLevel.Label.text);
                Play.Tap("DirectUpgradeConfirm/BtnConfirm");
                Play.Until(() => Play.ServerLines.Any(line => line.Contains("QA_UseDirectUpgrade")), "the upgrade sent");
                Play.Until(() => control.DirectUpgradeConfirm.Effect.gameObject.activeSelf, "the confirm's effect");
                Assert.True(Play.ServerSaid("Hero1 uses direct upgrade 34901 on 23101: stars 0 to 2"));
                // Equip.Count holds the stars, raised from 0 to 2 as the server's line says.
                Assert.Equal(2, Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 23101 == item.Base.Flyweight.Index).Equip.Count);
                // One of the two scrolls is spent, so its stack goes from 2 to 1.
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 34901 == item.Base.Flyweight.Index)));
                // Single shows the upgrade was sent only once.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseDirectUpgrade"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
