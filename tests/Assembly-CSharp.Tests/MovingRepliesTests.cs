using System.Linq;
using Swift.Infra.Network.Packet;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MovingRepliesTests
    {
        // The wooden sword put on from the bag's item popup changes the player's look, which the
        // server shows to the other character in its world (SN_ChangeShape, read as at the
        // entry); an equipment above the player's level is refused and shows nothing.
        [Fact]
        public void ANewLookIsShownToTheOthersInTheWorld()
        {
            Isolated.Run(typeof(MovingRepliesTests), nameof(NewLook));
        }

        private static void NewLook()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Until(() => null != GameObject.Find("Hero2"), "Hero2's body");
                Play.OpenBag();
                Play.TapBagItem("Item_WoodenSword");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");

                Reader shape = second.Expect(Logic.NProtocol.NCode.Game.World.SN_ChangeShape);
                uint handle;
                byte type;
                string name;
                shape.Read(out handle);
                shape.Read(out type);
                shape.Read(out name);
                Assert.Equal(Logic.Static.Entity.User.Handle, handle);
                Assert.Equal("Hero1", name);
                Play.Until(() => Play.ServerSaid("SN_ChangeShape: Hero1's new look (2 worn, hair 1) shown to 1"), "the server's line");

                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                Play.TapBagItem("Item_IronSword");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Wait(30);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("SN_ChangeShape")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
