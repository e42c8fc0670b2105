using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class RideTests
    {
        // A vehicle worn from the bag is ridden as the quest menu's navigation sets off, and left
        // as it ends.
        [Fact]
        public void AWornVehicleIsRiddenOnNavigationAndLeftFromTheRideSlot()
        {
            Isolated.Run(typeof(RideTests), nameof(RideAndLeave));
        }

        private static void RideAndLeave()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Command("Inventory Item 27700 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27700 == item.Base.Flyweight.Index), "the pony given");
                Play.CloseConsole();

                Play.Until(() => null != GameObject.Find("QuestBalloon"), "the guide's quest mark");
                Play.Tap("QuestBalloon");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
                var row = field.QuestDialog.Control.MenuQuestList.ListItem[0].Item as NGameObject.NControl.NQuestDialog.QuestDialogItem;
                Input.Tap(row.SelectButton.gameObject);
                Play.Until(() => field.QuestDialog.Control.CommandSet.activeSelf, "the quest's offer");
                Play.Tap("CommandRightAcceptButton");
                Play.Wait(30);
                Play.Tap("TalkConfirmButton");
                // The taken quest's own navigation sets off to the guide, ends at once (the server
                // stand-in's) and opens the guide's dialog again; the pony is worn only after it,
                // so the quest menu's navigation is the first ridden, whatever the frame rate.
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup") && !field.Navigation.Active && null != field.QuestDialog && null != field.QuestDialog.Control, "the taken quest's navigation over");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.QuestDialog, "the dialog closed");
                Play.OpenBag();
                Play.TapBagItem("Item_PonyVehicle");
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Until(() => Logic.Static.Entity.User.Property.Suit.EquipVehicle, "the pony worn");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                // The server stand-in's navigation ends at once: the pony is mounted as it sets off
                // and left at its end, on the server too, so the next navigation mounts it again.
                for (int navigation = 1; navigation <= 2; navigation++)
                {
                    Play.Tap("QuestMenu/Button");
                    Play.Wait(30);
                    Play.Tap("RecommendQuestList1/ScrollView/Item(Clone)/SelectButton");
                    Play.Wait(10);
                    Play.Tap("NavigationEnableButton");
                    Play.Until(() => navigation == Play.ServerLines.Count(line => line.Contains("QA_RideEnter: Hero1 rides vehicle 27700 (ride type 1), shown to 0")), "the ride");
                    Play.Until(() => navigation == Play.ServerLines.Count(line => line.Contains("at 300 on terrain 1, off vehicle 27700 at its end, shown to 0")), "the ride's end");
                    Play.Wait(30);
                    Assert.False(field.PC.ActionNew.IsRide);
                }
                Assert.Equal(Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle, Logic.Static.Entity.User.Property.Suit.RideType);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
