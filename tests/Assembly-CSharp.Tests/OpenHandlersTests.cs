using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class OpenHandlersTests
    {
        // A duty row's navigation button shows the way to the duty's world (the snail shells' is
        // Field01): in that world there is no way to show, from Field02 the arrow leads back.
        [Fact]
        public void ADutysNavigationShowsTheWayToItsWorld()
        {
            Isolated.Run(typeof(OpenHandlersTests), nameof(NavigateToTheShellsWorld));
        }

        private static void NavigateToTheShellsWorld()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");

                TapShellsNavigation();
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => Message(field) == "You are there already.", "the empty way's notice");
                Assert.False(field.Navigation.Active);

                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                // The walk's pace is the clock's, so the button is held until the portal is reached, in
                // touches long enough to pass both snails within the unbeatable time after the first one's
                // strike, and short enough to stop in the portal (x 440 to 560).
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Wait(10);
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 2"), "the warp into the second world");
                Play.Until(() => "Field02" == NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code, "the second world open");

                TapShellsNavigation();
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => field.Navigation.Active, "the way shown");
                Assert.Equal("Field01", field.Navigation.ToWorld.Code);
                Play.Until(() => Message(field) == "The way is shown: follow the arrow.", "the way's notice");
            }
            finally
            {
                Play.Stop();
            }
        }

        private static void TapShellsNavigation()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.Tap("MenuButton");
            Play.Tap("Duty/Button");
            Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the duty popup");
            var popup = field.CombinedDutyPopup.Control;
            Input.Tap((popup.CombinedDutyMajorTabList.ListItem[2].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem).Button.gameObject);
            Play.Wait(2);
            var row = popup.DutyUIList.ListItem.Select(item => item.Item as NGameObject.NControl.NCombinedDuty.CombinedDutyListItem).Single(item => 25301 == item.DutyIndex);
            Input.Tap(row.BtnNavigation.gameObject);
            Play.Wait(2);
        }

        private static string Message(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }
    }
}
