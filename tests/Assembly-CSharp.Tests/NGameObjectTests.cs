/*
 * Builds small UI object trees in code and checks three components against them: the language
 * sheet round trip of a label's text, the announce font's layout and option display, and the
 * sprite cache's per-frame quads. Text and Font assemble the labels and icon that AnnounceFont
 * reads, and Font calls Initialize only after all of those parts are assigned.
 */
using NGameObject.NControl;
using NGameObject.NControl.NAnnounceFontPool;
using NGameObject.NObject.NField.NHud.NProceduralHud;
using UIBase.NComponent;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class NGameObjectTests
    {
        /// <summary>
        /// Makes a named child of parent holding a CUIText over its own UILabel; ResizeFreely lets
        /// the label's size follow its text, which the layout test's positions rely on.
        /// </summary>
        private static CUIText Text(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            var text = go.AddComponent<CUIText>();
            text.Label = go.AddComponent<UILabel>();
            text.Label.overflowMethod = UILabel.Overflow.ResizeFreely;
            return text;
        }

        private static AnnounceFont Font()
        {
            var root = new GameObject("AnnounceFont");
            var font = root.AddComponent<AnnounceFont>();
            font.HeadText = Text(root, "Head");
            font.BodyText = Text(root, "Body");
            font.TailText = Text(root, "Tail");
            var icon = new GameObject("Icon");
            icon.transform.parent = root.transform;
            font.IconSprite = icon.AddComponent<CUISprite>();
            font.IconSprite.Sprite = icon.AddComponent<UISprite>();
            font.Initialize();
            return font;
        }

        // A label text with a comma, exported to its prefab's language sheet and read back into the
        // prefab, comes back whole.
        [Fact]
        public void UpdateLanguageReadsBackALabelTextWithACommaWhole()
        {
            var root = new GameObject("LanguageComma");
            var language = root.AddComponent<UpdateLanguage>();
            CUIText text = Text(root, "Label");
            text.DefaultText = "Comma_Label";
            text.Label.text = "Yes, go";
            // The folder the exported sheet goes into is created first, so GenerateTable has
            // somewhere to write.
            System.IO.Directory.CreateDirectory(Application.dataPath + language.GenerateTableToPrefabPath);
            language.GenerateTable();

            // Clearing the label makes the final check prove that the text came back from the
            // sheet and was not simply left over.
            text.Label.text = string.Empty;
            language.GenerateTableToPrefab();

            Assert.Equal("Yes, go", text.Label.text);
        }

        [Fact]
        public void AnnounceFontLaysHeadBodyAndTailOutInARowAroundTheBody()
        {
            AnnounceFont font = Font();

            // Labels are measured at 16 units a character: "+" 16, "120" and "EXP" 48 each.
            font.SetText("+", "120", "EXP", 5.0f);

            Assert.Equal("120", font.BodyText.Label.text);
            // With the body centred at 0 and a gap of 5, the head sits at -(half body 24 + gap 5 +
            // half head 8) = -37 and the tail at 24 + 5 + half tail 24 = 53.
            Assert.Equal(-(24f + 5f + 8f), font.HeadText.Label.transform.localPosition.x);
            Assert.Equal(0f, font.BodyText.Label.transform.localPosition.x);
            Assert.Equal(24f + 5f + 24f, font.TailText.Label.transform.localPosition.x);
            // The plain text overload leaves the icon hidden.
            Assert.False(font.IconSprite.gameObject.activeSelf);
        }

        [Fact]
        public void AnnounceFontShowsAnOptionChangeSignedInItsColourWithItsIcon()
        {
            AnnounceFont font = Font();

            // A negative change shows its minus sign in the OPTION_DOWN colour, and the icon takes
            // the option's name as its sprite.
            font.SetText(AnnounceFont.AttackOption_Down, -5);
            Assert.Equal("-5", font.BodyText.Label.text);
            Assert.Equal((Color)AnnounceFont.OPTION_DOWN, font.BodyText.Label.color);
            Assert.True(font.IconSprite.gameObject.activeSelf);
            Assert.Equal("AttackOption_Down", font.IconSprite.Sprite.spriteName);

            font.SetText(AnnounceFont.MagicDefenceOption_Up, 3);
            // A positive change gains a "+" sign.
            Assert.Equal("+3", font.BodyText.Label.text);
            Assert.Equal("MagicDefenceOption_Up", font.IconSprite.Sprite.spriteName);
        }

        [Fact]
        public void EzSpriteCacheGivesEachAnimationFrameAsACentredQuad()
        {
            var prefab = new GameObject("Effect");
            var packed = prefab.AddComponent<EzPackedSprite>();
            // The quad's corners are half these sizes around the centre: x ±20, y ±10.
            packed.width = 40f;
            packed.height = 20f;
            var anim = new EzTextureAnim();
            anim.name = "Spark";
            anim.spriteFrames = new[]
            {
                new EzCSpriteFrame { uvs = new Rect(0f, 0f, 0.5f, 0.5f) },
                new EzCSpriteFrame { uvs = new Rect(0.5f, 0f, 0.5f, 0.5f) },
            };
            packed.textureAnimations = new[] { anim };
            var material = new Material(Shader.Find("Unlit/Transparent Colored"));
            prefab.AddComponent<MeshRenderer>().sharedMaterial = material;

            var cache = new EzSpriteCache();
            cache.Execute(prefab);

            Assert.Same(material, cache.GetSharedMaterial());
            NGameObject.NObject.NField.NHud.NProceduralHud.Sprite second = cache.Get(1, "Spark");
            // Frame 1's uv rect starts at (0.5, 0) and is 0.5 wide and high, so corner 0 is (0.5,
            // 0) and corner 3 is (1, 0.5).
            Assert.Equal(new Vector2(0.5f, 0f), second.uvs[0]);
            Assert.Equal(new Vector2(1f, 0.5f), second.uvs[3]);
            Assert.Equal(new Vector3(-20f, -10f, 0f), second.toConer[0]);
            Assert.Equal(new Vector3(20f, 10f, 0f), second.toConer[3]);
            // Asking without a frame number gives frame 0.
            Assert.Same(cache.Get(0, "Spark"), cache.Get("Spark"));
            // A frame past the animation's two, or an unknown animation name, gives null.
            Assert.Null(cache.Get(2, "Spark"));
            Assert.Null(cache.Get(0, "Smoke"));

            cache.Clear();
            Assert.Null(cache.Get("Spark"));
        }
    }
}
