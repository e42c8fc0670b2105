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
        // entry); an equipment above the player's level is refused and shows nothing. The other's
        // new hair from the beauty shop comes to the player's screen the same way.
        [Fact]
        public void ANewLookIsShownToTheOthersInTheWorld()
        {
            Isolated.Run(typeof(MovingRepliesTests), nameof(NewLook));
        }

        // Hero2's agent on the player's screen, from the select box over its body.
        private static Logic.NFeature.IAgent Hero2()
        {
            var button = GameObject.Find("Hero2").GetComponent<UIBase.NComponent.CUIButton>();
            return ((NGameObject.NObject.NField.Agent)button.Key).LogicAgent;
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

                ushort hair = Hero2().Property.Player.Hair.Index;
                Writer customize = new Writer(Logic.NProtocol.NCode.Game.User.QA_CustomizeShape);
                customize.Write((ushort)27502);   // the hair shop, its second look
                customize.Write((ushort)1);
                customize.Write(true);
                customize.Write(false);
                customize.Write((ulong)0);
                second.Send(customize);
                Play.Until(() => hair != Hero2().Property.Player.Hair.Index, "Hero2's new hair on the player's screen");
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("SN_ChangeShape")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
