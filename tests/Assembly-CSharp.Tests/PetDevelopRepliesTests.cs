/*
 * Checks, through the suit's pet tab, that a deck pet's auto potion rates, buff potion, buff
 * skill, set buff skill and fever buff are sent to the server, kept and cleared. It also checks
 * that an empty deck slot or an unlearned skill sends nothing. Each scenario enters Hero1's field,
 * gives the kitten (29902) by console command and equips it into deck slot 0 with Equip before
 * opening the tab. Registrations go through the ShortcutsRegistPopup list, whose DicSlot maps a
 * shown row's Index to its entry. Reopening the list after it closes offers InitSlotButton for
 * clearing, and each scenario ends with Play.Stop in finally.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetDevelopRepliesTests
    {
        /// <summary>
        /// Taps a bag row, its equip button and, once the picker shows the given slot, that slot.
        /// The caller does its own wait on the deck.
        /// </summary>
        private static void Equip(string row, string slot)
        {
            Play.Tap(row);
            Play.Wait(30);
            Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
            Play.Until(() => null != GameObject.Find(slot), "the pet slot picker");
            Play.Tap(slot);
        }

        // The suit's pet tab's auto potion rates: with an empty deck slot shown a rate sends
        // nothing; with the kitten's slot shown (a pet that takes auto potions), the HP and MP rates
        // become the AutoPotion row tapped, which the server keeps and sends back at the next field
        // join (a channel move).
        [Fact]
        public void AutoPotionRatesAreSetForAPetThatTakesThemAndKeptByTheServer()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(PotionRates));
        }

        private static void PotionRates()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                var player = Logic.Static.Entity.User.Property.Player;
                Play.OpenConsole();
                Play.Command("Inventory Item 29902 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 29902 == item.Base.Flyweight.Index), "the kitten given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the kitten in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot2");
                var pets = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup;
                // SelectedTab counts from 0, so 1 is Slot2, the empty slot. The wait makes sure
                // the rate tap below lands while that slot is shown.
                Play.Until(() => 1 == (int)pets.SelectedTab, "the second pet slot shown");
                Play.Tap("HPPotionStatus/Rate2/Button");
                Play.Wait(20);
                // With no pet shown, no auto potion line reaches the server, and the HP row stays
                // at 1, the value the player already had.
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("auto potion"));
                Assert.Equal(1, player.HpAutoPotionFlyweight.Index.Value);

                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot1");
                Play.Tap("HPPotionStatus/Rate2/Button");
                // Row 34200 is the row the server's line reads as 30% for Rate2.
                Play.Until(() => 34200 == player.HpAutoPotionFlyweight.Index.Value, "the HP rate set");
                Assert.True(Play.ServerSaid("Hero1 uses its HP auto potion at 30% (row 34200)"));
                Play.Tap("MPPotionStatus/Rate2/Button");
                Play.Until(() => 34200 == player.MpAutoPotionFlyweight.Index.Value, "the MP rate set");
                // There is only one HP line, so setting the MP rate sent nothing about HP.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("HP auto potion")));

                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                // After the channel move the player is read afresh rather than through player. The
                // rates checked are therefore the ones the server sent at the new join.
                Play.MoveChannel();
                Assert.Equal(34200, Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight.Index.Value);
                Assert.Equal(34200, Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight.Index.Value);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The pet tab's buff potion button: with an empty deck slot shown it opens nothing; with the
        // slot of a pet that uses buff potions (the kitten) shown, the buff potion listed from the
        // bag (two given) is registered for the pet's slot, and the list's clear button clears it.
        [Fact]
        public void APetBuffPotionIsRegisteredAndClearedAndAnEmptySlotOpensNothing()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(BuffPotion));
        }

        private static void BuffPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.OpenConsole();
                Play.Command("Inventory Item 29902 1");
                Play.Command("Inventory Item 34201 2");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 34201 == item.Base.Flyweight.Index), "the kitten and the buff potions given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the kitten in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot2");
                Play.Tap("BuffItemButton");
                Play.Wait(20);
                // Slot2 is empty, so the button opens no list.
                Assert.Null(field.ShortcutsRegistPopup);

                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot1");
                Play.Tap("BuffItemButton");
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the buff potion list");
                // Exactly one row is shown, and DicSlot maps that row's Index to item 34201.
                var row = Assert.Single(field.ShortcutsRegistPopup.Control.SelectList.DraggablePanel.ShownList);
                Assert.Equal(34201, field.ShortcutsRegistPopup.DicSlot[row.Index].Flyweight.Index);
                Input.Tap(row.gameObject);
                Play.Until(() => 34201 == deck[0].buffItemIndex, "the buff potion registered");
                Assert.True(Play.ServerSaid("Hero1 registers buff potion 34201 for pet 29902 of pet slot 0"));
                // Besides the success line, no QA_PetBuffItemRegist refusal may appear.
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_PetBuffItemRegist:") && line.Contains("refused"));

                // The list closes by itself after a registration, and the button then reopens it
                // with its clear button.
                Play.Until(() => null == field.ShortcutsRegistPopup, "the list closed");
                Play.Tap("BuffItemButton");
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the list with its clear button");
                Play.Tap("InitSlotButton");
                Play.Until(() => 0 == deck[0].buffItemIndex, "the buff potion cleared");
                Assert.True(Play.ServerSaid("Hero1 clears the buff potion of pet 29902 of pet slot 0"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The pet tab's buff skill button of a pet that uses buff skills (the kitten) lists the
        // job's buff skills: one not learned yet (PetRage, level 5) sends nothing; the learned one
        // (PetGuard) is registered for the pet's slot, and the list's clear button clears it.
        [Fact]
        public void APetBuffSkillIsRegisteredAndClearedAndOneNotLearnedSendsNothing()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(BuffSkill));
        }

        // Likewise the set buff skill button of a pet whose set (PetSetOption PetFriends, its tier of
        // one deck pet) uses a set buff skill.
        [Fact]
        public void APetSetBuffSkillIsRegisteredAndClearedAndOneNotLearnedSendsNothing()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(SetBuffSkill));
        }

        private static void BuffSkill()
        {
            // The getter reads SlotTree[0] each time it is called, so the waits in RegisterSkill
            // see the deck's current value.
            RegisterSkill("BuffSkillButton", "buff skill", () => Logic.Static.Entity.User.PetDeck.SlotTree[0].buffSkillIndex);
        }

        private static void SetBuffSkill()
        {
            RegisterSkill("SetSkillButton", "set buff skill", () => Logic.Static.Entity.User.PetDeck.SlotTree[0].buffSetSkillIndex);
        }

        /// <summary>
        /// Shared by the buff skill and set buff skill tests. button names the pet tab's button,
        /// and what is placed into the expected server lines. registered reads the deck slot field,
        /// which must become 34202 after the tap and 0 after the clear.
        /// </summary>
        private static void RegisterSkill(string button, string what, System.Func<ushort> registered)
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                // Waits until skill 34202 is in the skill deck, so that it lists as learned before
                // the pet is given.
                Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(34202), "the buff skill learned");
                Play.OpenConsole();
                Play.Command("Inventory Item 29902 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 29902 == item.Base.Flyweight.Index), "the kitten given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.ContainsKey(0), "the kitten in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap(button);
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the buff skill list");
                var rows = field.ShortcutsRegistPopup.Control.SelectList.DraggablePanel.ShownList.ToList();
                // The list holds both skills by slotNum with 34202 first, so rows[0] is the
                // learned skill and rows[1] the one not learned yet.
                Assert.Equal(new[] { 34202, 34203 }, rows.Select(row => field.ShortcutsRegistPopup.DicSlot[row.Index].slotNum));
                Input.Tap(rows[1].gameObject);
                Play.Wait(20);
                // Tapping the unlearned row sends no SkillRegist request and leaves the list open.
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("SkillRegist"));
                Assert.NotNull(field.ShortcutsRegistPopup);

                Input.Tap(rows[0].gameObject);
                // Tapping the learned row registers it and closes the list. Reopening the list
                // gives the clear button, which sets the field back to 0.
                Play.Until(() => 34202 == registered(), "the skill registered");
                Assert.True(Play.ServerSaid("Hero1 registers " + what + " 34202 for pet 29902 of pet slot 0"));
                Play.Until(() => null == field.ShortcutsRegistPopup, "the list closed");
                Play.Tap(button);
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the list with its clear button");
                Play.Tap("InitSlotButton");
                Play.Until(() => 0 == registered(), "the skill cleared");
                Assert.True(Play.ServerSaid("Hero1 clears the " + what + " of pet 29902 of pet slot 0"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The pet tab's fever buff button of a pet whose set uses the fever buff (the kitten) lists
        // the player's fever buffs (the basic and the free one, held once the fever buff window
        // opened): a row turns the deck's fever buff on and the clear button off; with an empty
        // slot shown the button opens nothing.
        [Fact]
        public void ThePetFeverBuffIsTurnedOnAndOffAndAnEmptySlotOpensNothing()
        {
            Isolated.Run(typeof(PetDevelopRepliesTests), nameof(FeverBuff));
        }

        private static void FeverBuff()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // deck is the PetDeck itself rather than its SlotTree, because EnableFeverBuff is
                // held by the whole deck and not by one slot.
                var deck = Logic.Static.Entity.User.PetDeck;
                // Opening the fever buff window is what makes the player hold the free fever buff.
                // The wait needs the tree to be non-empty before the window is closed.
                Play.Tap("BtnFerveBuffInfo");
                Play.Until(() => null != field.FeverBuff && null != field.FeverBuff.Control && 0 < Logic.Static.Entity.User.FeverBuff.Tree.Count, "the free fever buff");
                Play.Tap("BtnClose");
                Play.Wait(10);
                Play.OpenConsole();
                Play.Command("Inventory Item 29902 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 29902 == item.Base.Flyweight.Index), "the kitten given");
                Play.CloseConsole();
                Play.OpenBag();
                Equip("item index:5", "Slot1/Button");
                Play.Until(() => deck.SlotTree.ContainsKey(0), "the kitten in the deck");

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot2");
                Play.Tap("FeverButton");
                Play.Wait(20);
                // Slot2 is empty, so no list opens.
                Assert.Null(field.ShortcutsRegistPopup);

                Play.Tap("suit(Clone)/suit/PetGroup/SlotTab/Slot1");
                Play.Tap("FeverButton");
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the fever buff list");
                // The list has one entry for each fever buff the player holds.
                Assert.Equal(Logic.Static.Entity.User.FeverBuff.Tree.Count, field.ShortcutsRegistPopup.DicSlot.Count);
                // Any row turns the flag on, so the test takes the first one shown.
                Input.Tap(field.ShortcutsRegistPopup.Control.SelectList.DraggablePanel.ShownList.First().gameObject);
                Play.Until(() => deck.EnableFeverBuff, "the fever buff on");
                Assert.True(Play.ServerSaid("Hero1 turns the pets' fever buff on"));
                Play.Until(() => null == field.ShortcutsRegistPopup, "the list closed");
                Play.Tap("FeverButton");
                Play.Until(() => null != field.ShortcutsRegistPopup && null != field.ShortcutsRegistPopup.Control, "the list with its clear button");
                Play.Tap("InitSlotButton");
                Play.Until(() => false == deck.EnableFeverBuff, "the fever buff off");
                Assert.True(Play.ServerSaid("Hero1 turns the pets' fever buff off"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
