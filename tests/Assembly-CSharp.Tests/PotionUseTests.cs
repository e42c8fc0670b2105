/*
 * Uses three kinds of potion from the bag's consume tab. Each test checks the refusal below a
 * required level, or at a full gauge, and the effect once the use is allowed. Give grants items
 * through the console, optionally raises the level and waits for it, then reopens the bag on the
 * consume tab. Use taps an icon and then its use button. BagItem and Shown are the polls the steps
 * wait on: one for a granted item, the other for a system message.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PotionUseTests
    {
        /// <summary>
        /// Returns the first bag item with that flyweight index, or null while none has arrived
        /// yet.
        /// </summary>
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        private static bool Shown(string text)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Any shown message row may match, so the check does not depend on where the message
            // sits in the list.
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // The console gives the items (and the level), then the bag's consume tab is open.
        private static void Give(ushort index, int count, int level = 0)
        {
            Play.OpenConsole();
            Play.Command("Inventory Item " + index + " " + count);
            // A level of 0 or less skips the level command.
            if (0 < level)
            {
                Play.Command("Inventory Level " + level);
                // Waits on the player's level, so a use right after Give already meets the raised
                // level.
                Play.Until(() => level == Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value, "level " + level);
            }
            Play.Until(() => null != BagItem(index), "the items given");
            Play.CloseOldOption();
            Play.OpenBag();
            Play.Tap("bag(Clone)/bag/Tab/Consume");
            Play.Wait(10);
        }

        private static void Use(string icon)
        {
            Play.TapBagItem(icon);
            Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
        }

        // An elixir below its level (5) tells the level and sends nothing; at level 5 it heals half
        // of the health that a monster's strike took, for one elixir.
        [Fact]
        public void AnElixirHealsByItsPercentFromItsLevel()
        {
            Isolated.Run(typeof(PotionUseTests), nameof(Elixir));
        }

        private static void Elixir()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var actor = Logic.Static.Entity.User.Property.Actor;
                Play.Tap("RightButton", 2);
                // Waits, as the label says, for auto play to end before the single attack whose
                // monster strike takes health to 50.
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("AttackButton", 1);
                Play.Until(() => 50 == actor.Health64, "the monster's strike");
                // Two elixirs first; the use is refused because the player is below level 5.
                Give(39950, 2);
                Use("Icon_ShopElixir");
                Play.Until(() => Shown("You need level 5 to use this."), "the level message");
                Assert.False(Play.ServerSaid("QA_UseElixir"));

                // Two Escapes and then a wait until the field's bag is gone, so Give opens a fresh
                // bag.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == NGameObject.NObject.Static.Instance.Field.Bag, "the bag closed");
                // One more elixir together with level 5 makes three in the bag.
                Give(39950, 1, 5);
                Use("Icon_ShopElixir");
                Play.Until(() => 100 == actor.Health64, "the elixir's health");
                Assert.True(Play.ServerSaid("QA_UseElixir: Hero1 drinks 39950: health 50 to 100, mana 100 to 100, 2 left"));
                // Three less the one drunk leaves two, which matches the server's count.
                Play.Until(() => 2 == Logic.NFeature.Item.GetStackCount(BagItem(39950)), "two elixirs left");
            }
            finally
            {
                Play.Stop();
            }
        }

        // A skill potion below its level (5) tells the level and sends nothing; at level 5 each one
        // adds its point to its skill layer's bonus points, which the next field entry tells again.
        [Fact]
        public void ASkillPotionAddsBonusPointsToItsLayer()
        {
            Isolated.Run(typeof(PotionUseTests), nameof(SkillPotion));
        }

        private static void SkillPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var bonus = Logic.Static.Entity.User.SkillDeck.BonusPointTree;
                Give(39951, 2);
                Use("Icon_AutoHuntPotion");
                Play.Until(() => Shown("You need level 5 to use this."), "the level message");
                Assert.False(Play.ServerSaid("QA_UseSkillPotion"));

                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == NGameObject.NObject.Static.Instance.Field.Bag, "the bag closed");
                // Two potions plus one more at level 5 make three in all.
                Give(39951, 1, 5);
                foreach (int point in new[] { 1, 2 })
                {
                    Use("Icon_AutoHuntPotion");
                    // Each drink adds one point to layer 22201 while the count left falls: 1 point
                    // with 2 left, then 2 points with 1 left.
                    Play.Until(() => bonus.ContainsKey(22201) && point == bonus[22201], point + " bonus points");
                    Assert.True(Play.ServerSaid("QA_UseSkillPotion: Hero1 drinks 39951: layer First (22201) bonus points " + point + ", " + (3 - point) + " left"));
                }

                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Key(UnityEngine.KeyCode.Escape);
                // Changing channel enters the field again, and the bonus tree must still read 2
                // after the new entry.
                Play.MoveChannel();
                Assert.Equal(2, Logic.Static.Entity.User.SkillDeck.BonusPointTree[22201]);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A fever potion fills the fever point by its gauge (1, the free fever buff's full point)
        // for one potion; with the point full it tells so and sends nothing.
        [Fact]
        public void AFeverPotionFillsTheFeverPointUntilFull()
        {
            Isolated.Run(typeof(PotionUseTests), nameof(FeverPotion));
        }

        private static void FeverPotion()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var fever = Logic.Static.Entity.User.FeverBuff;
                Give(39952, 2);
                Use("Icon_MoneyBuffPotion");
                // A single potion fills the point to 1, the gauge's full value.
                Play.Until(() => 1 == fever.Point, "the full fever point");
                Assert.True(Play.ServerSaid("QA_UseFeverBuffPotion: Hero1 drinks 39952: fever point 1/1, 1 left"));

                Use("Icon_MoneyBuffPotion");
                Play.Until(() => Shown("The fever gauge is full already."), "the full gauge message");
                // Still one request: the second use was refused on the client.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_UseFeverBuffPotion")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
