using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemReplies3Tests
    {
        // A potion put on the main interface's HP quick slot from its list comes off it by the
        // list's clear button (opened by a long press of the filled slot): the server takes it off
        // its quick slots and the slot shows empty, so a tap no longer drinks; an empty slot's
        // list offers no clear button.
        [Fact]
        public void ThePotionQuickSlotsClearButtonEmptiesTheSlot()
        {
            Isolated.Run(typeof(ItemReplies3Tests), nameof(ClearQuickSlot));
        }

        private static void ClearQuickSlot()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var slot = field.MainInterface.Control.ControlContainer.HPPotionSlot;
                Play.OpenConsole();
                Play.Command("Inventory Item 23110 5");
                Play.CloseConsole();
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list");
                Play.Tap("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0");
                Play.Until(() => Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && slot.ActiveSet.activeInHierarchy, "the potion on slot 0");

                // The long press is timed on the clock (650 ms), held here for a thousand frames.
                Play.Tap("HPPotionSlot/ActiveButton", 1000);
                Play.Until(() => null != GameObject.Find("InitSlotButton"), "the list's clear button");
                Play.Tap("InitSlotButton");
                Play.Until(() => null == field.ShortcutsRegistPopup, "the list closed");
                Play.Until(() => Play.ServerSaid("Hero1 takes 23110 off quick slot 0, 0 left on slots"), "the server's clear");
                Assert.False(Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0));
                Assert.True(slot.InActiveSet.activeInHierarchy);
                Assert.False(slot.ActiveSet.activeInHierarchy);

                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list again");
                Assert.Null(GameObject.Find("InitSlotButton"));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_ClearQuickSlot")));
                Assert.Equal(0, Play.ServerLines.Count(line => line.Contains("CQ_UsePotion")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
