/*
 * Uses a step upgrade scroll from the bag and checks what happens on the client and on the server.
 * The console gives the scroll, and the bag's Etc tab uses it to open the popup. Its list popup,
 * confirm popup and result popup are then driven in turn on the same control. A cancelled pick
 * must return to the list without sending a request, and only the later confirm may spend the
 * scroll.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StepUpgradeTests
    {
        // A step upgrade scroll's use lists the equipment below its most stars; a wrong pick is
        // cancelled back to the list, and the chosen one's confirm spends the scroll and adds its
        // star (certain below three stars), which the result shows.
        [Fact]
        public void AStepUpgradeScrollAddsAStarToTheChosenEquipment()
        {
            Isolated.Run(typeof(StepUpgradeTests), nameof(StepUpgrade));
        }

        private static void StepUpgrade()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // Gives one scroll, item 27404; the wait below lets the bag receive it before the
                // bag is opened.
                Play.Command("Inventory Item 27404 1");
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 27404 == item.Base.Flyweight.Index), "the scroll given");
                Play.CloseConsole();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Etc");
                Play.TapBagItem("Item_StepUpgradeScroll");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.StepUpgradePopup && null != field.StepUpgradePopup.Control, "the step upgrade");
                var control = field.StepUpgradePopup.Control;
                // The expected rows, in order, are the equipment that can take a star.
                Assert.Equal(new[] { "Wooden Sword", "Iron Sword", "Leather Cap", "Silver Ring", "Silver Ring" },
                    control.StepUpgradeSelectItemPopup.List.ListItem.Select(row => ((NGameObject.NControl.NStepUpgradePopup.StepUpgradeListItem)row.Item).TextName.Label.text));
                // The second row (Iron Sword) is the wrong pick that the cancel below has to undo.
                Input.Tap(((NGameObject.NControl.NStepUpgradePopup.StepUpgradeListItem)control.StepUpgradeSelectItemPopup.List.ListItem[1].Item).Select.gameObject);
                Play.Wait(2);
                Play.Until(() => control.StepUpgradeConfirmPopup.gameObject.activeSelf, "the confirm");
                Play.Tap("StepUpgradeConfirmPopup/BtnCancel");
                Assert.True(control.StepUpgradeSelectItemPopup.gameObject.activeSelf);

                // The path reaches the first Item(Clone) row, the Wooden Sword, which is index
                // 23101 in the server line.
                Play.Tap("StepUpgradeSelectItemPopup/List/ScrollView/Item(Clone)/Select");
                Play.Until(() => control.StepUpgradeConfirmPopup.gameObject.activeSelf, "the confirm");
                Play.Tap("StepUpgradeConfirmPopup/BtnConfirm");
                Play.Until(() => control.StepUpgradeResultPopup.gameObject.activeSelf, "the result");
                // The result shows one star, and the success set is shown because below three
                // stars the upgrade is certain.
                Assert.Equal("1", control.StepUpgradeResultPopup.TextLevel.Label.text);
                Assert.True(control.StepUpgradeResultPopup.SuccessSet.activeSelf);
                Assert.True(Play.ServerSaid("Hero1 uses step upgrade 27404 on 23101: stars 0 to 1"));
                // A single QA_UseStepUpgrade line proves the cancelled pick sent nothing.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseStepUpgrade"));
                // The Equip count of the sword, 1, is its star count after going from 0 to 1.
                Assert.Equal(1, Logic.Static.Entity.User.Bag.ItemTree.Values.Single(item => 23101 == item.Base.Flyweight.Index).Equip.Count);
                Assert.DoesNotContain(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 27404 == item.Base.Flyweight.Index);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
