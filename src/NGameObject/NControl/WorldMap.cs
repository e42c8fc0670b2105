/*
 * Holds the world map's UI references and constants: the map texture size, sprite names for the
 * filter icons, and the buttons, tabs and texts for channel, map navigation and quest, party,
 * friend, guild and star-force filters.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NWorldMap;

namespace NGameObject.NControl {
    public class WorldMap : IControl {
        public const int MAP_TEXTURE_WIDTH = 1061; // NWorldMap texture width
        public const int MAP_TEXTURE_HEIGHT = 533; // NWorldMap texture height

        /// <summary>
        /// Sprite names paired with the filter buttons below, in the same order: the three quest
        /// states, then party, friend, guild and star-force field.
        /// </summary>
        public const string AVAILABLE_QUEST_ICON = "wm_iconbar_icon02";
        public const string PROGRESS_QUEST_ICON = "wm_iconbar_icon03";
        public const string COMPLETE_QUEST_ICON = "wm_iconbar_icon04";

        public const string PARTY_ICON = "wm_iconbar_icon05";
        public const string FRIEND_ICON = "wm_iconbar_icon06";
        public const string GUILD_ICON = "wm_iconbar_icon07";

        public const string STARFORCE_FIELD_ICON = "wm_iconbar_icon08";

        public CUIText Title;
        public CUIButton SelectChannelButton;
        public CUIText ConnectingChannel;
        public PointContainer PointContainer;
        public CUIAnimation Arrow;
        public CUITexture Map;
        public CUIButton CloseButton;
        public CUIButton WorldMapButton;
        public CUIButton RoadMapButton;
        public CUIButton LeftButton;
        public CUIButton RightButton;
        public CUITab LeftTab;
        public CUIButton DetailButton;

        public CUIButton AvailableQuestButton;
        public CUIButton ProgressQuestButton;
        public CUIButton CompleteQuestButton;
        public CUIButton PartyButton;
        public CUIButton FriendButton;
        public CUIButton GuildButton;
        public CUIButton StarForceFieldButton;
        
        public PartyTabText PartyTabText;

        /// <summary>
        /// Registers CloseButton so that the back key closes the map.
        /// </summary>
        public override void SetBackButton() {
            StackBackButton.Push(CloseButton);
        }
    }
}
