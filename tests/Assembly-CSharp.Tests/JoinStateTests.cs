/*
 * Builds up character state in a full play session, moves channel, and checks that the state
 * survives the rejoin. The one fact passes the private scenario to Isolated.Run by name. The
 * scenario starts Play and enters the field. It then uses console commands and taps to fill the HP
 * quick slot, the skill quick slot and the jewel deck. Next it calls MoveChannel and checks the
 * rebuilt client state and the server's log lines. Play.Stop in finally ends the session even when
 * an Until or an Assert throws.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class JoinStateTests
    {
        // A channel move joins the field again, whose join carries what the server keeps of the
        // character: the potion on the HP quick slot still shows there and its tap drinks it, the
        // skill on the skill quick slot stays, the learned skills are in the deck so none is
        // bought again, and the jewel deck keeps the pages its ticket added.
        [Fact]
        public void AChannelMoveKeepsTheQuickSlotsSkillsAndJewelPages()
        {
            Isolated.Run(typeof(JoinStateTests), nameof(ChannelMoveKeepsState));
        }

        private static void ChannelMoveKeepsState()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // The skill quick slot step later taps Icon0, so the job's skill 22202 must be in
                // the deck before anything else is set up.
                Play.Until(() => null != Logic.Static.Entity.User.SkillDeck.SearchRoot(22202), "the job's skill learned");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 23110 5");
                Play.Command("Inventory Item 34700 1");
                Play.CloseConsole();
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list");
                Play.Tap("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0");
                // Tapping the inactive button opens the registration list, and its first row goes
                // to quick slot 0. That is the key read back after the move.
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0), "the potion on slot 0");

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.TapBagItem("Icon_JewelPageTicket");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("jewelpageexpand(Clone)/Btn_Confirm"), "the page expansion popup");
                Play.Tap("jewelpageexpand(Clone)/Btn_Confirm");
                // Waiting for both the 4-page total and the closed popup makes sure the ticket's
                // reply is applied before Escape closes the bag.
                Play.Until(() => 4 == Logic.Static.Entity.User.JewelDeck.TotalPage && null == field.JewelPageExpand, "the deck of 4 pages");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.Bag, "the bag closed");

                Play.Tap("SkillMenu/Button");
                Play.Until(() => null != field.SkillMenu && null != field.SkillMenu.Control, "the skill menu");
                Play.Tap("Icon0/Btn");
                Play.Tap("Slot0/BtnRegist");
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.SkillTree.ContainsKey(0), "the skill on quick slot 0");

                Play.MoveChannel();
                // MoveChannel builds the field again, so the variable is read anew. Otherwise the
                // lambdas and the slot lookup below would look at the old field's object.
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != field.MainInterface && null != field.MainInterface.Control, "the main interface");
                var slot = field.MainInterface.Control.ControlContainer.HPPotionSlot;
                // ActiveSet showing means the slot holds an item. Tapping ActiveButton must then
                // drink it rather than open the registration list, which the null popup assert
                // checks.
                Play.Until(() => slot.ActiveSet.activeInHierarchy, "the potion shown on the HP quick slot");
                Play.Tap("HPPotionSlot/ActiveButton");
                Play.Until(() => Play.ServerSaid("CQ_UsePotion: Hero1 drinks 23110"), "the slot's potion drunk");
                Assert.Null(field.ShortcutsRegistPopup);
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight potion;
                Assert.True(Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(0, out potion));
                Assert.Equal(23110, potion.Index);
                Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill;
                Assert.True(Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue(0, out skill));
                Assert.Equal(22202, skill.Index);
                Assert.NotNull(Logic.Static.Entity.User.SkillDeck.SearchRoot(22202));
                Assert.Equal(4, Logic.Static.Entity.User.JewelDeck.TotalPage);
                // The wait lets late server replies arrive, so the log checks cover the whole
                // session. There must be no refused buy, and skill 22202 must be learned exactly
                // once.
                Play.Wait(60);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("CQ_Buy: refused"));
                Assert.Single(Play.ServerLines, line => line.Contains("learns skill 22202"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
