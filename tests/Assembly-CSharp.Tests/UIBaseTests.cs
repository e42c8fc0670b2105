/*
 * Exercises three UI components on bare GameObjects with no scene: a vertical list that clones its
 * template item into the scroll view and stacks the clones by size plus interval, a depth manager
 * that orders window panels and moves a shared input blocker, and a text component that must
 * rewrite a number after a string. Each test builds its own objects, so no state passes between
 * tests.
 */
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UIBaseTests
    {
        /// <summary>
        /// Builds a panel on a fresh GameObject at the given depth; the depth test starts every
        /// window at 0, so any order seen afterwards comes only from the manager.
        /// </summary>
        private static UIPanel Window(string name, int depth)
        {
            UIPanel panel = new GameObject(name).AddComponent<UIPanel>();
            panel.depth = depth;
            return panel;
        }

        [Fact]
        public void ListAddsCopiesOfItsItemLaidOutByTheItemsDefaultSize()
        {
            UIListItem template = new GameObject("Item").AddComponent<UIListItem>();
            template.DefaultSize = new Vector2(0f, 100f);
            CUIListNew list = new GameObject("List").AddComponent<CUIListNew>();
            list.ScrollView = new GameObject("ScrollView").AddComponent<UIScrollView>();
            list.ScrollView.movement = UIScrollView.Movement.Vertical;
            list.Item = template;
            list.Interval = 10f;

            UIListItem first = list.Add(new UIBase.NComponent.NList.ListItem());
            UIListItem second = list.Add(new UIBase.NComponent.NList.ListItem());

            Assert.Equal(2, list.Count);
            Assert.NotSame(template, first);
            Assert.NotSame(first, second);
            Assert.Same(list.ScrollView.transform, second.transform.parent);
            Assert.Equal(new Vector2(0f, 100f), list.Search(1).Size);
            // Worked layout: the first clone sits at y 0, and the second is moved down by the
            // template's height 100 plus the interval 10, giving y -110.
            Assert.Equal(0f, first.transform.localPosition.y);
            Assert.Equal(-110f, second.transform.localPosition.y);
        }

        [Fact]
        public void DepthManagerRaisesEachWindowAboveTheLastAndBlocksBeneathTheTopOneThatNeedsIt()
        {
            InputBlocker blocker = new GameObject("InputBlocker").AddComponent<InputBlocker>();
            blocker.Panel = Window("Blocker", 0);
            DepthManager manager = new GameObject("UIDepthManager").AddComponent<DepthManager>();
            UIPanel popup = Window("Popup", 0);
            UIPanel hud = Window("Hud", 0);

            manager.Raise(popup.gameObject, true);
            manager.Raise(hud.gameObject, false);

            Assert.True(hud.depth > popup.depth);
            Assert.Equal(hud.depth, manager.GetTopPanelDepth());
            // The blocker sits one step under the popup raised with true, not under the hud raised
            // later with false, so it covers only what lies beneath the popup.
            Assert.Equal(popup.depth - 1, blocker.Panel.depth);
            Assert.True(blocker.Panel.gameObject.activeSelf);

            // Dropped and raised again, as a popup does to come back on top.
            manager.Drop(popup.gameObject);
            Assert.False(blocker.Panel.gameObject.activeSelf);
            manager.Raise(popup.gameObject, true);

            // Being more than hud.depth + 1 means popup.depth - 1, where the blocker goes, is
            // still above the hud.
            Assert.True(popup.depth > hud.depth + 1);
            Assert.Equal(popup.depth - 1, blocker.Panel.depth);
            Assert.True(blocker.Panel.gameObject.activeSelf);
        }

        [Fact]
        public void TextShowsTheNumberAgainAfterAnotherText()
        {
            CUIText text = new GameObject("Text").AddComponent<CUIText>();
            text.Label = text.gameObject.AddComponent<UILabel>();

            text.SetText(5L);
            text.SetText("Max");
            // Setting the first number again after a string must write the label, which would
            // otherwise still read "Max".
            text.SetText(5L);

            Assert.Equal("5", text.Label.text);
        }
    }
}
