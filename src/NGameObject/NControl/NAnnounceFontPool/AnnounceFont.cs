using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NAnnounceFontPool
{
    /// <summary>
    /// One pooled announcement over the player, such as "+120 EXP": a head, body and tail label in
    /// a row, or an option icon beside a signed value. It rises and fades through MoveAnimation and
    /// the announce-font manager gives it back to the pool once its time is up.
    /// </summary>
    public class AnnounceFont : MonoBehaviour
    {
        /// <summary>
        /// Colour of an item option change and the icon sprite of the same name.
        /// </summary>
        public class ItemTypeColor
        {
            public Color32 Color;
            public string SpriteName;

            public ItemTypeColor(Color32 color, string spriteName)
            {
                Color = color;
                SpriteName = spriteName;
            }
        }

        // Colours and sizes shared with the other HUD texts: option rise and fall as in the item
        // compare colours, party as in the party chat colour.
        public static readonly Color32 BLACK = new Color32(0, 0, 0, 255);
        public static readonly Color32 EXP_COLOR = new Color32(220, 219, 217, 255);
        public static readonly Color32 PARTY_EXP = new Color32(237, 197, 247, 255);
        public static readonly Color32 METHO_COLOR = new Color32(243, 114, 0, 255);
        public static readonly Color32 OPTION_UP = new Color32(224, 53, 25, 255);
        public static readonly Color32 OPTION_DOWN = new Color32(0, 90, 255, 255);

        public const int HEAD_FONT_SIZE = 16;
        public const int DEFAULT_FONT_SIZE = 22;
        public const int TAIL_FONT_SIZE = 16;

        public static readonly ItemTypeColor AttackOption_Up = new ItemTypeColor(OPTION_UP, "AttackOption_Up");
        public static readonly ItemTypeColor AttackOption_Down = new ItemTypeColor(OPTION_DOWN, "AttackOption_Down");
        public static readonly ItemTypeColor MagicAttackOption_Up = new ItemTypeColor(OPTION_UP, "MagicAttackOption_Up");
        public static readonly ItemTypeColor MagicAttackOption_Down = new ItemTypeColor(OPTION_DOWN, "MagicAttackOption_Down");
        public static readonly ItemTypeColor DefenceOption_Up = new ItemTypeColor(OPTION_UP, "DefenceOption_Up");
        public static readonly ItemTypeColor DefenceOption_Down = new ItemTypeColor(OPTION_DOWN, "DefenceOption_Down");
        public static readonly ItemTypeColor MagicDefenceOption_Up = new ItemTypeColor(OPTION_UP, "MagicDefenceOption_Up");
        public static readonly ItemTypeColor MagicDefenceOption_Down = new ItemTypeColor(OPTION_DOWN, "MagicDefenceOption_Down");

        public CUIText HeadText;
        public CUIText BodyText;
        public CUIText TailText;
        public CUISprite IconSprite;

        /// <summary>
        /// Clears what an earlier use left: texts, fade, icon and label offsets. A pooled font that
        /// already has its MoveAnimation gets it running again.
        /// </summary>
        public void Initialize()
        {
            HeadText.SetText(string.Empty);
            BodyText.SetText(string.Empty);
            TailText.SetText(string.Empty);
            SetAlpha(1.0f);
            IconSprite.gameObject.SetActive(false);
            HeadText.Label.transform.localPosition = Vector3.zero;
            BodyText.Label.transform.localPosition = Vector3.zero;
            TailText.Label.transform.localPosition = Vector3.zero;

            MoveAnimation animation = GetComponent<MoveAnimation>();
            if (null != animation)
                animation.enabled = true;
        }

        /// <summary>
        /// Lays the three labels out in a row centred on the body, space apart.
        /// </summary>
        public void SetText(string head, string body, string tail, float space)
        {
            HeadText.SetText(head);
            BodyText.SetText(body);
            TailText.SetText(tail);

            float bodyHalf = BodyText.Label.width * 0.5f;
            HeadText.Label.transform.localPosition = new Vector3(-(bodyHalf + space + HeadText.Label.width * 0.5f), 0.0f, 0.0f);
            BodyText.Label.transform.localPosition = Vector3.zero;
            TailText.Label.transform.localPosition = new Vector3(bodyHalf + space + TailText.Label.width * 0.5f, 0.0f, 0.0f);
        }

        /// <summary>
        /// An option change: the type's icon and the signed value in the type's colour.
        /// </summary>
        public void SetText(ItemTypeColor itemTypeColor, int value)
        {
            HeadText.SetText(string.Empty);
            TailText.SetText(string.Empty);

            BodyText.SetColor(itemTypeColor.Color);
            BodyText.SetOutline(BLACK);
            BodyText.Label.fontSize = DEFAULT_FONT_SIZE;
            BodyText.SetText((0 <= value ? "+" : string.Empty) + value.ToString());

            IconSprite.SetSprite(itemTypeColor.SpriteName);
            IconSprite.gameObject.SetActive(true);
        }

        public void SetAlpha(float alpha)
        {
            HeadText.SetAlpha(alpha);
            BodyText.SetAlpha(alpha);
            TailText.SetAlpha(alpha);
            IconSprite.SetAlpha(alpha);
        }
    }
}
