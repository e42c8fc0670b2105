using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class FneventTests
    {
        private static GameObject Child(GameObject parent)
        {
            var go = new GameObject();
            go.transform.parent = parent.transform;
            return go;
        }

        private static CUIText Text(GameObject parent)
        {
            var go = Child(parent);
            var text = go.AddComponent<CUIText>();
            text.Label = go.AddComponent<UILabel>();
            return text;
        }

        private static CUISprite Sprite(GameObject parent)
        {
            var go = Child(parent);
            var sprite = go.AddComponent<CUISprite>();
            sprite.Sprite = go.AddComponent<UISprite>();
            return sprite;
        }

        [Fact]
        public void EliteDungeonEndScreenShowsClearOrFailWithTheTimesRoleAndOnlyItemsThatExist()
        {
            var root = new GameObject("EliteDungeonClear");
            var screen = root.AddComponent<NGameObject.NControl.EliteDungeonClear>();
            screen.Clear = Child(root);
            screen.Fail = Child(root);
            screen.KeepTimeText = Text(root);
            screen.ClearTimeText = Text(root);
            screen.RoleMarks = new[] { Child(root), Child(root) };
            screen.ItemIcons = new[] { Sprite(root) };

            screen.Open(3600, 125, 1, 0, 0, 0, 0, 0);
            Assert.True(screen.Clear.activeSelf);
            Assert.False(screen.Fail.activeSelf);
            Assert.Equal("60:00", screen.KeepTimeText.Label.text);
            Assert.Equal("02:05", screen.ClearTimeText.Label.text);
            Assert.False(screen.RoleMarks[0].activeSelf);
            Assert.True(screen.RoleMarks[1].activeSelf);
            // No item table row has index 0, so its icon stays hidden.
            Assert.False(screen.ItemIcons[0].gameObject.activeSelf);

            screen.Open(3600, 0, 0, 0, 0, 0, 0, 2);
            Assert.False(screen.Clear.activeSelf);
            Assert.True(screen.Fail.activeSelf);
        }
    }
}
