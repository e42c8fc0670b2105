/*
 * Runs the rename coupon flow through the game's screens. It gives item 27200 by console command,
 * opens it from the bag's Etc tab, and types a one-letter name that is refused. It then types a
 * valid name and checks four results: the player's name, the complete popup's label, the server's
 * line, and that the coupon has left the bag. Field gives the field object that Shown and the
 * assertions read. Shown searches the system messages for an exact text, and TypeName taps the
 * input, types, confirms and then calls Play.Wait(10).
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NicknameTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static bool Shown(string text)
        {
            // Any current message item with exactly this text counts, so an older message still on
            // screen also satisfies the check.
            return Field().SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        private static void TypeName(string name)
        {
            Play.Tap("ChangePopup/InputButton");
            Play.Type(name);
            Play.Tap("ChangePopup/ConfirmButton");
            Play.Wait(10);
        }

        // The rename coupon given into the bag is used from its item popup: its notice, the new
        // name typed (one too short is refused with the game's message and nothing is sent) and
        // confirmed; the server renames the character and takes the coupon, and the complete
        // popup shows the new name.
        [Fact]
        public void ARenameCouponChangesTheNickname()
        {
            Isolated.Run(typeof(NicknameTests), nameof(Rename));
        }

        private static void Rename()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenConsole();
                Play.Command("Inventory Item 27200 1");
                // The bag must hold an item whose flyweight index is 27200 before the bag is
                // opened, so TapBagItem below has the coupon to find.
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27200 == item.Base.Flyweight.Index), "the coupon given");
                Play.CloseConsole();

                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_NicknameCoupon");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != GameObject.Find("NotifyPopup/UseButton"), "the coupon's notice");
                Play.Tap("NotifyPopup/UseButton");

                // The one-letter name is refused on the client: the game's message appears and
                // NicknameChangeConfirmPopup stays null, so no confirm was ever opened.
                TypeName("H");
                Play.Until(() => Shown("That nickname can't be used."), "the short name refused");
                Assert.Null(Field().NicknameChangeConfirmPopup);

                TypeName("Hero9");
                Play.Until(() => null != GameObject.Find("nicknamechangeconfirmpopup(Clone)/ConfirmButton"), "the confirm popup");
                Play.Tap("nicknamechangeconfirmpopup(Clone)/ConfirmButton");
                // Control is checked as well as the popup, so the label read below cannot hit a
                // null Control.
                Play.Until(() => null != Field().NicknameChangeCompletePopup && null != Field().NicknameChangeCompletePopup.Control, "the complete popup");
                Assert.Equal("Hero9", Logic.Static.Entity.User.Property.Player.CharName);
                Assert.Equal("Hero9", Field().NicknameChangeCompletePopup.Control.NewNickname.Label.text);
                // The server's line names the old name, the new name and the coupon's index, and
                // the next assertion shows that index is gone from the bag.
                Assert.True(Play.ServerSaid("QA_NicknameChange: Hero1 is now Hero9, coupon 27200 used"));
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27200 == item.Base.Flyweight.Index);
            }
            finally
            {
                // The finally block makes Stop run whether the steps pass or an assertion throws.
                Play.Stop();
            }
        }
    }
}
