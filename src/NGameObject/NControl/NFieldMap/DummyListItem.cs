/*
 * Fills a list row with one of two looks, NPC or monster: each setter swaps the icon sprite, sets
 * a fixed text color and writes the label text.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class DummyListItem : UIListItem
    {
        public CUISprite Icon;
        public CUIText Description;
        /// <summary>
        /// Color channels are values out of 255 divided by 255, and each setter applies its color
        /// before writing the text.
        /// </summary>
        private readonly Color NPC_FONT_COLOR = new Color(0f, 202f / 255f, 254f / 255f);
        private readonly Color MONSTER_FONT_COLOR = new Color(180f / 255f, 254f / 255f, 0f);

        private static readonly string NPC_PREFIX_ICON = "wm_rm_npc_icon";
        private static readonly string MONSTER_PREFIX_ICON = "wm_rm_monster_icon";

        public void SetNpcType(string name, string subName)
        {
            Icon.SetSprite(NPC_PREFIX_ICON);
            Description.SetColor(NPC_FONT_COLOR);

            // The sub name is added in brackets only when it is neither null nor empty, so
            // ("Guard", "Gate") shows "Guard [Gate]" and ("Guard", null) shows "Guard".
            if (!string.IsNullOrEmpty(subName))
            {
                name = name + " [" + subName + "]";
            }

            Description.SetText(name);            
        }

        public void SetMonsterType(int level, string name)
        {
            Icon.SetSprite(MONSTER_PREFIX_ICON);
            Description.SetColor(MONSTER_FONT_COLOR);
            // The level comes first, so level 5 and name Slime give "Lv.5 Slime".
            Description.SetText("Lv." + level + " " + name);
        }
    }
}
