/*
 * Taps the main interface's shop and dungeon entries and checks what each one opens in the open
 * field. After moving into the mini dungeon, it checks that the shop entries there only post a
 * system message and open nothing. EnterMiniDungeon brings a test into the dungeon, and Message
 * reads the newest line the system message control shows. Each [Fact] runs its private method
 * through Isolated.Run, and every method pairs Play.Start with Play.Stop in finally.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MenuBarTests
    {
        private static string Message()
        {
            // Reads the label of the first MsgItem found under the system message control.
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        /// <summary>
        /// Picks the first play time, enters and confirms. It returns only once both the world's
        /// code is MiniDungeon01 and the dungeon's screen exists, so the caller's next tap lands
        /// inside the dungeon.
        /// </summary>
        private static void EnterMiniDungeon()
        {
            Play.Tap("MiniDungeonMenu/Button");
            // The ?. lets the wait poll while the popup is still null.
            Play.Until(() => null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup?.Control, "the entry popup");
            Play.Tap("PlayTime1");
            Play.Tap("BtnEnter");
            Play.Tap("BtnConfirm");
            Play.Until(() => "MiniDungeon01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && null != NGameObject.NObject.Static.Instance.Field.NewMiniDungeon?.Control, "the dungeon's world");
        }

        // The hair shop entry opens the enter popup of its warp NPC, whose confirm takes the player
        // to the beauty shop's gate by the stylist, whose shop then opens; in the mini dungeon the
        // cosmetic shop entry only tells that the beauty shop is out of reach.
        [Fact]
        public void TheHairShopEntryWarpsToTheBeautyShopOutsideInstanceWorlds()
        {
            Isolated.Run(typeof(MenuBarTests), nameof(HairShop));
        }

        private static void HairShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("HairShopMenu/Button");
                Play.Until(() => null != field.BeautyShopEnterPopup && null != field.BeautyShopEnterPopup.Control, "the enter popup");
                Assert.Equal("Natalie", field.BeautyShopEnterPopup.Control.NPCName.Label.text);
                Play.Tap("beautyshopenterpopup(Clone)/ConfirmButton");
                // The warp is checked by the server's own line, which names place 32600 of
                // Field01.
                Play.Until(() => Play.ServerSaid("QA_EnterBeautyShop: Hero1 enters the beauty shop at place 32600 of Field01"), "the beauty shop's gate");
                // The client has arrived once the walker's relative x reaches 600.
                Play.Until(() => 600f == field.PC.ActionNew.Walker.Relative.x, "the player by the stylist");
                // The confirm that started the warp also closed the enter popup.
                Assert.Null(field.BeautyShopEnterPopup);
                Play.Tap("Npc_Beauty");
                Play.Until(() => null != field.BeautyShop && null != field.BeautyShop.Control, "the beauty shop");
                Play.Tap("beautyshop(Clone)/CloseButton");
                // Waits after closing the shop before tapping the dungeon's menu.
                Play.Wait(30);

                EnterMiniDungeon();
                // Inside the dungeon the cosmetic shop entry is tapped, not the hair shop entry
                // used above.
                Play.Tap("CosmeticShopMenu/Button");
                Play.Until(() => "The beauty shop cannot be reached from here." == Message(), "the unavailable world message");
                Assert.Null(field.BeautyShopEnterPopup);
                // Still one QA_EnterBeautyShop line, so the tap in the dungeon sent no warp
                // request.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_EnterBeautyShop")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The gold leaf shop entry opens the enter popup of the maple seedling, closed by its cancel;
        // in the mini dungeon it only tells that the gold leaf shop is out of reach.
        [Fact]
        public void TheGoldLeafShopEntryOpensTheEnterPopupOutsideInstanceWorlds()
        {
            Isolated.Run(typeof(MenuBarTests), nameof(GoldLeafShop));
        }

        private static void GoldLeafShop()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GoldleafShopMenu/Button");
                Play.Until(() => null != field.GoldLeafShopEnterPopup && null != field.GoldLeafShopEnterPopup.Control, "the enter popup");
                Assert.Equal("Maple Seedling", field.GoldLeafShopEnterPopup.Control.NPCName.Label.text);
                Play.Tap("goldleafshopenterpopup(Clone)/CancelButton");
                // Asserted with no wait: the cancel clears the popup member within the tap.
                Assert.Null(field.GoldLeafShopEnterPopup);

                EnterMiniDungeon();
                Play.Tap("GoldleafShopMenu/Button");
                Play.Until(() => "The gold leaf shop cannot be reached from here." == Message(), "the unavailable world message");
                // No enter popup was made in the dungeon, only the message.
                Assert.Null(field.GoldLeafShopEnterPopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The elite dungeon entry opens the elite lobby; a second tap while it is open asks again,
        // and the answer opens no second lobby.
        [Fact]
        public void TheEliteDungeonEntryOpensOneLobby()
        {
            Isolated.Run(typeof(MenuBarTests), nameof(EliteDungeon));
        }

        private static void EliteDungeon()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("EliteDungeonMenu/Button");
                // The lobby counts as ready only when its dungeon list holds two items.
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");
                // Kept to check that the second tap does not replace the lobby object.
                NGameObject.NObject.NField.NControl.EliteDungeon lobby = field.EliteDungeon;
                Play.Tap("EliteDungeonMenu/Button");
                // The second tap reaches the server, which answers again. The wait lasts until its
                // log holds two such lines.
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("CQ_OpenElite: Hero1 opens the elite dungeons with 1 ticket(s)")), "the second answer");
                // Gives the client frames to act on the second answer before the checks.
                Play.Wait(30);
                Assert.Same(lobby, field.EliteDungeon);
                // Counts EliteDungeon components in the whole scene, so a second lobby would fail
                // here even if the field member still held the first.
                Assert.Single(UnityEngine.Object.FindObjectsOfType<NGameObject.NControl.EliteDungeon>());
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
