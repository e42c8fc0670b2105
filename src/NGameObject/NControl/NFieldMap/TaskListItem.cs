/*
 * Fills a list row as one of four entries: quest, friend, guild or party. Each setter sets its
 * icon sprite, a fixed text color and the label text. Quest rows show the description as given,
 * while the other three show the level before the name.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class TaskListItem : UIListItem
    {
        public UIBase.NComponent.CUISprite Icon;
        public UIBase.NComponent.CUIText Description;
        /// <summary>
        /// Colors are channel values out of 255, one per entry type, and each setter applies its
        /// color before writing the text.
        /// </summary>
        private readonly Color QUEST_FONT_COLOR = new Color(254f / 255f, 0f, 99f / 255f);
        private readonly Color FRIEND_FONT_COLOR = new Color(101f / 255f, 254F / 255f, 254f / 255f);
        private readonly Color GUILD_FONT_COLOR = new Color(188f / 255f, 120f/ 255f, 254f / 255f);
        private readonly Color PARTY_FONT_COLOR = new Color(254f / 255f, 169f / 255f, 0f);

        private static readonly string QUEST_PREFIX_ICON = "wm_rm_quest_icon copy";
        private static readonly string FRIEND_PREFIX_ICON = "wm_rm_friend_icon copy";
        private static readonly string GUILD_PREFIX_ICON = "wm_rm_guild_icon copy";
        private static readonly string PARTY_PREFIX_ICON = "wm_rm_party_icon copy";

        public void SetQuestType(string description)
        {
            Icon.SetSprite(QUEST_PREFIX_ICON);
            Description.SetColor(QUEST_FONT_COLOR);
            Description.SetText(description);
        }

        public void SetFriendAgentType(int level, string name)
        {
            Icon.SetSprite(FRIEND_PREFIX_ICON);
            Description.SetColor(FRIEND_FONT_COLOR);
            // Example: level 7 and name Slime give Lv.7 Slime; the guild and party setters use the
            // same format.
            Description.SetText("Lv." + level + " " + name);
        }

        public void SetGuildAgentType(int level, string name)
        {
            Icon.SetSprite(GUILD_PREFIX_ICON);
            Description.SetColor(GUILD_FONT_COLOR);
            Description.SetText("Lv." + level + " " + name);
        }

        public void SetPartyAgentType(int level, string name)
        {
            Icon.SetSprite(PARTY_PREFIX_ICON);
            Description.SetColor(PARTY_FONT_COLOR);
            Description.SetText("Lv." + level + " " + name);
        }
    }
}
