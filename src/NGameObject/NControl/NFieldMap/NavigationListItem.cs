/*
 * Drives one row of a navigation list that shows an NPC, monster, star-force monster, boss, quest,
 * friend, guild, party or star-force portal entry, or a party group. Each non-group setter first
 * calls DisablePartyGroup to restore the normal layout and clear leader data. It then sets and
 * records the icon and writes the same text to the normal and selected labels.
 * SetPartyGroupAgentType instead switches to the group layout and stores leader data. SetSelect
 * toggles whichever overlay matches the current layout.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class NavigationListItem : UIListItem
    {
        public global::UIBase.NComponent.CUIButton SelectButton;

        public UIBase.NComponent.CUISprite Icon;
        public UIBase.NComponent.CUIText Description;

        /// <summary>
        /// Overlay that SetSelect shows for normal-layout rows; every normal setter writes the same
        /// text to both Description and DescriptionSelect.
        /// </summary>
        public UnityEngine.GameObject SelectSet;
        public UIBase.NComponent.CUIText DescriptionSelect;

        /// <summary>
        /// The Normal and Group objects come in pairs: DisablePartyGroup shows the normal ones and
        /// hides the group ones, and SetPartyGroupAgentType does the reverse.
        /// </summary>
        public UnityEngine.GameObject BackgroundNormal;
        public UnityEngine.GameObject BackgroundGroup;

        public UnityEngine.GameObject NormalDescription;
        public UnityEngine.GameObject GroupDescription;
        public UnityEngine.GameObject SelectSetGroup;

        public UIBase.NComponent.CUIText PartyCount;
        public UIBase.NComponent.CUIText PartyLeader;
        public UIBase.NComponent.CUIText Party;

        /// <summary>
        /// SetPartyGroupAgentType fills the leader fields; DisablePartyGroup clears LeaderCharNo
        /// and LeaderName but leaves LeaderLevel and LeaderPartyRequest as they were.
        /// </summary>
        public string LeaderName = string.Empty;

        /// <summary>
        /// Sprite name that the last normal setter applied to Icon.
        /// </summary>
        private string iconName;
        private bool selected;

        /// <summary>
        /// SetStarForcePortalType sets this to true; no other method here changes it.
        /// </summary>
        public bool isStarForce = false;
        public string StarForcePortalName;

        public ulong LeaderCharNo = 0;

        public int LeaderLevel = 0;

        public bool LeaderPartyRequest = false;

        /// <summary>
        /// Set by the NPC, quest and star-force portal setters; the other setters leave the
        /// previous value in place.
        /// </summary>
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyFlyweight { get; private set; }

        /// <summary>
        /// Color prefixes for the name part and the level part; the level part is closed with [-]
        /// before the name prefix starts.
        /// </summary>
        private readonly string HEXCODE_NAME = "[888888]";
        private readonly string HEXCODE_LEVEL = "[D8781D]";

        private bool partyGroupItem = false;
        public bool PartyGroupItem { get { return this.partyGroupItem; } }

        private static readonly string NPC_PREFIX_ICON = "roadmap-list-npc";
        private static readonly string MONSTER_PREFIX_ICON = "roadmap-list-monster";
        private static readonly string BOSSMONSTER_PREFIX_ICON = "roadmap-list-boss";
        private static readonly string QUEST_PREFIX_ICON = "roadmap-list-quest";
        private static readonly string FRIEND_PREFIX_ICON = "roadmap-list-friend";
        private static readonly string GUILD_PREFIX_ICON = "roadmap-list-guild";
        private static readonly string PARTY_PREFIX_ICON = "roadmap-list-party";
        private static readonly string STARFORCE_FIELD_PORTAL_PREFIX_ICON = "roadmap-list-SF_potal";
        private static readonly string STARFORCE_FIELD_MONSTER_PREFIX_ICON = "roadmap-list-SF-monster";

        public void SetNpcType(string name, string subName, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight)
        {
            this.DisablePartyGroup();
            DummyFlyweight = dummyFlyweight;
            iconName = NPC_PREFIX_ICON;

            Icon.SetSprite(NPC_PREFIX_ICON);

            // Example: name Guard with sub name Gate gives [888888]Guard [Gate]; an empty sub name
            // leaves [888888]Guard.
            string setName = HEXCODE_NAME + name;

            if (!string.IsNullOrEmpty(subName))
            {
                setName = setName + " [" + subName + "]";
            }

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }



        public void SetMonsterType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = MONSTER_PREFIX_ICON;

            Icon.SetSprite(MONSTER_PREFIX_ICON);

            // Example: level 12 and name Slime give [D8781D]Lv.12[-] [888888]Slime.
            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }


        //스타포스필드
        
        public void SetStarForceMonsterType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = STARFORCE_FIELD_MONSTER_PREFIX_ICON;

            Icon.SetSprite(STARFORCE_FIELD_MONSTER_PREFIX_ICON);

            // Same layout as SetMonsterType with [★] before the name, so level 30 and Slime give
            // [D8781D]Lv.30[-] [888888][★]Slime.
            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME +"[★]" + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }


        /// <summary>
        /// Uses the same text layout as SetMonsterType; only the icon differs.
        /// </summary>
        public void SetBossMonsterType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = BOSSMONSTER_PREFIX_ICON;

            Icon.SetSprite(BOSSMONSTER_PREFIX_ICON);

            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }

        public void SetQuestType(string description, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight)
        {
            this.DisablePartyGroup();
            DummyFlyweight = dummyFlyweight;
            iconName = QUEST_PREFIX_ICON;

            Icon.SetSprite(QUEST_PREFIX_ICON);

            // Quest text gets only the name color prefix and no level part.
            Description.SetText(HEXCODE_NAME + description);
            DescriptionSelect.SetText(HEXCODE_NAME + description);

            SelectSet.SetActive(false);
        }

        public void SetFriendAgentType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = FRIEND_PREFIX_ICON;

            Icon.SetSprite(FRIEND_PREFIX_ICON);

         
            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }

        /// <summary>
        /// Same text layout as SetFriendAgentType with the guild icon; this setter does not change
        /// SelectSet.
        /// </summary>
        public void SetGuildAgentType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = GUILD_PREFIX_ICON;

            Icon.SetSprite(GUILD_PREFIX_ICON);

            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);
        }

        public void SetPartyAgentType(int level, string name)
        {
            this.DisablePartyGroup();
            iconName = PARTY_PREFIX_ICON;

            Icon.SetSprite(PARTY_PREFIX_ICON);

            string setName = HEXCODE_LEVEL + "Lv." + level + "[-] " + HEXCODE_NAME + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }

        public void SetPartyGroupAgentType(int level, string name, int userCount, int userMax, ulong charNo)
        {
            // Marks the row as a group item, so SetSelect uses SelectSetGroup instead of
            // SelectSet.
            this.partyGroupItem = true;

            //시그널 하기위한 리더이름
            this.LeaderCharNo = charNo;
            this.LeaderName = name;
            this.LeaderLevel = level;
            // True only while a slot is free: 3 of 4 gives true, while 4 of 4 or 5 of 4 gives
            // false.
            if (userMax - userCount > 0)
            {
                this.LeaderPartyRequest = true;
            }
            else
            {
                this.LeaderPartyRequest = false;
            }

            BackgroundNormal.SetActive(false);
            NormalDescription.SetActive(false);
            
            // The group layout hides the icon, and DisablePartyGroup shows it again.
            Icon.gameObject.SetActive(false);
            SelectSet.SetActive(false);

            BackgroundGroup.SetActive(true);
            GroupDescription.SetActive(true);
            SelectSetGroup.SetActive(false);


            // The caption for Party is looked up by its language code rather than passed in.
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("UIMapSet_PartyList_Description");
            // Example: 3 users of 4 gives [D8781D]3/4.
            string countName = HEXCODE_LEVEL + userCount + "/" + userMax;
            PartyCount.SetText(countName);

            string leaderNameStr = HEXCODE_NAME + name;
            PartyLeader.SetText(leaderNameStr);

            Party.SetText(binaryFlyweight.Msg.Value);

            SelectSet.SetActive(false);
        }


        /// <summary>
        /// Shows or hides only the overlay of the current layout; the other overlay stays as it is.
        /// </summary>
        public void SetSelect(bool active)
        {
            // 파티 리스트 전용 핸들러 아이템 체크
            if (this.PartyGroupItem == true)
            {
                this.SelectSetGroup.SetActive(active);
            }
            else
            {
                SelectSet.SetActive(active);
            }
  
        }

        public void SetStarForcePortalType(string name,int level, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight)
        {
            this.DisablePartyGroup();
            DummyFlyweight = dummyFlyweight;
            iconName = STARFORCE_FIELD_PORTAL_PREFIX_ICON;

            Icon.SetSprite(STARFORCE_FIELD_PORTAL_PREFIX_ICON);

            this.isStarForce = true;
            this.StarForcePortalName = name;

            // The portal name gets its own color prefix and no level part.
            string setName = "[FF8500]" + name;

            Description.SetText(setName);
            DescriptionSelect.SetText(setName);

            SelectSet.SetActive(false);
        }

        /// <summary>
        /// Restores the normal layout. It hides the group background, description and overlay,
        /// shows the normal ones and the icon, and clears the group flag and the leader number and
        /// name. Each normal setter calls this first, so a reused row drops any group state.
        /// </summary>
        public void DisablePartyGroup()
        {
            this.LeaderCharNo = 0;
            this.LeaderName = string.Empty;
            this.partyGroupItem = false;
            BackgroundGroup.SetActive(false);
            GroupDescription.SetActive(false);
            SelectSetGroup.SetActive(false);
            BackgroundNormal.SetActive(true);
            NormalDescription.SetActive(true);
            Icon.gameObject.SetActive(true);
        }
    }
}
