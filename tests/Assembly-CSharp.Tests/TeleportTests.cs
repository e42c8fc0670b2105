/*
 * Drives a running client through one scripted session to check that a teleport item used from the
 * bag moves the player only to a world other than their own. Teleport runs inside Isolated.Run and
 * always pairs Play.Start with Play.Stop in a finally block. BagItem reads the user's bag by item
 * index. TapPoint taps a road-map point by world code. The waits between taps let the UI and the
 * server's reply settle before the next step reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class TeleportTests
    {
        /// <summary>
        /// Returns the first bag item whose flyweight index equals the given one, or null when none
        /// matches. The waiting lambdas poll for that null to end once the console grant arrives.
        /// </summary>
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        private static void TapPoint(NGameObject.NObject.Field field, string world)
        {
            // First throws when no point has that world code, so the road map must be open with
            // its points loaded. The short wait lets the tap's handler run before the caller taps
            // the teleport button.
            UnityEngine.Input.Tap(field.FieldMap.PointTree.First(point => world == point.Key.Code).Value.PointObject.Button.gameObject);
            Play.Wait(2);
        }

        // A teleport rock used from the bag opens the road map; its teleport to the player's own
        // world shows the current world popup and sends nothing, to Field02 it takes the player
        // there for one rock.
        [Fact]
        public void TheTeleportItemTakesThePlayerToTheChosenWorld()
        {
            Isolated.Run(typeof(TeleportTests), nameof(Teleport));
        }

        private static void Teleport()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // Two taps on the right button, then a wait until the user's control flag is off,
                // bring the session to the auto play's end before the bag is touched.
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                // Two rocks are granted so that one is left after the single teleport to Field02,
                // which the stack count check at the end relies on.
                Play.Command("Inventory Item 29600 2");
                Play.Until(() => null != BagItem(29600), "the teleport rocks given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                Play.Tap("item index:3");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                // The map counts as ready only when it holds two points, Field01 and Field02, the
                // two points this test taps.
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map");
                Assert.Equal(29600, field.FieldMap.TeleportItem.Base.Flyweight.Index);

                TapPoint(field, "Field01");
                Play.Tap("TeleportButton");
                Play.Until(() => null != field.ItemTeleportPopup && null != field.ItemTeleportPopup.Control, "the teleport question");
                Play.Tap("WorldMapConfirm/BtnConfirm");
                Play.Until(() => field.ItemTeleportPopup.Control.CurrentWorld.GameObj.activeSelf, "the current world popup");
                Play.Tap("CurrentWorld/BtnConfirm");
                // The teleport popup is gone after the current world popup closes. The single
                // QA_UseTeleport line asserted later shows that this try sent nothing.
                Assert.Null(field.ItemTeleportPopup);

                TapPoint(field, "Field02");
                Play.Tap("TeleportButton");
                Play.Until(() => null != field.ItemTeleportPopup && null != field.ItemTeleportPopup.Control, "the teleport question");
                Play.Tap("WorldMapConfirm/BtnConfirm");
                // The wait needs both the world code and the user's Sync flag, so the asserts
                // below read state from after the move.
                Play.Until(() => "Field02" == field.World.Flyweight?.Code && Logic.Static.Entity.User.Sync, "Field02");
                Assert.True(Play.ServerSaid("QA_UseTeleport: Hero1 teleports by 29600 to place 22102 of world 2 (dummy 0), 1 left"));
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseTeleport"));
                // Two rocks granted minus the one spent leaves a stack of one.
                Assert.Equal(1, Logic.NFeature.Item.GetStackCount(BagItem(29600)));
                Assert.Null(field.ItemTeleportPopup);
            }
            finally
            {
                // Stop sits in finally so that a timed-out wait or a failed assert still ends the
                // session.
                Play.Stop();
            }
        }
    }
}
