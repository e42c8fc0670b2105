/*
 * Holds the scene references and selection state for a quest menu. These include depth panels,
 * give-up and navigation buttons in enabled and disabled forms, NPC portrait slots, numbered quest
 * lists and two nested popups. SetRecommendQuest chooses between a normal layout and an event
 * layout by activating one depth panel and one pair of numbered lists. It then repoints
 * RecommendQuestList and QuestList at that pair, so code reading those two fields reaches the
 * visible lists.
 */
namespace NGameObject.NControl
{
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;
    using NGameObject.NObject;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NStrategy;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Logic.NFeature;
    using Logic.NTable.NFlyweight.NQuest;
    using NGameObject.NObject.NField.NControl;
    using ClientLogic.Table.NFlyweight.NEffect;
    using NGameProcess.NStatic;
    using NGameProcess.NStatic.NFunction;

    public class QuestMenu : IControl
    {
        public GameObject Depth0;
        public GameObject Depth1;
        public GameObject Depth1_2;
        public GameObject Depth2;

        public CUIButton CloseButton;
        public CUIButton GiveupEnableButton;
        public CUIButton GiveupDisableButton;
        public CUIButton NavigationEnableButton;
        public CUIButton NavigationDisableButton;
        public GameObject EpicIcon;
        public GameObject EventIcon;
        public GameObject NormalIcon;
        public CUIText TitleText;
        public CUIText EnableLevelText;
        public CUIText DisableLevelText;
        public CUIText NpcNameText;
        public GameObject NpcAttachPoint;
        public GameObject NpcInfoSet;
        /// <summary>
        /// RecommendQuestList and QuestList are reassigned by SetRecommendQuest, so any value set
        /// in the Inspector is replaced on the first call.
        /// </summary>
        public CUIListNew RecommendQuestList;
        public CUIListNew RecommendQuestList1;
        public CUIListNew RecommendQuestList2;
        public CUIListNew QuestList;
        public CUIListNew QuestList1;
        public CUIListNew QuestList2;
        public CUIListNew InfoList;
        public GameObject RecommendEmptySet;
        public GameObject QuestEmptySet;
        public GameObject QuestEnableSet;
        public GameObject QuestDisableSet;
        public CUIText QuestDisableText;
        public GameObject MenuSet;

        public NGameObject.NControl.NQuestMenu.QuestGiveupPopup QuestGiveupPopup;
        public NGameObject.NControl.NQuestMenu.QuestNavigationPopup QuestNavigationPopup;

        /// <summary>
        /// Plain auto-properties with no logic; being reference types, they start null.
        /// </summary>
        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight RecommendTask { get; set; }
        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight RecommendEventTask { get; set; }
        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight SelectedTask { get; set; }
        public Creature PortraitCreature { get; set; }
        public Creature PlayerCloneOnNPCCreature { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public override void SetTutorial()
        {
        }

        /// <summary>
        /// Everything is hidden before one set is shown, so switching between event and normal
        /// layouts never leaves both active. Depth0 and Depth2 are not touched.
        /// </summary>
        public void SetRecommendQuest(bool eventTask)
        {
            Depth1.SetActive(false);
            Depth1_2.SetActive(false);
            this.RecommendQuestList1.gameObject.SetActive(false);
            this.RecommendQuestList2.gameObject.SetActive(false);
            this.QuestList1.gameObject.SetActive(false);
            this.QuestList2.gameObject.SetActive(false);

            // With eventTask true, Depth1_2 and the lists numbered 2 are shown and become the
            // working lists. With false, Depth1 and the lists numbered 1 do.
            if (eventTask)
            {
                Depth1_2.SetActive(true);
                this.RecommendQuestList2.gameObject.SetActive(true);
                this.QuestList2.gameObject.SetActive(true);
                this.RecommendQuestList = this.RecommendQuestList2;
                this.QuestList = this.QuestList2;
            }
            else
            {
                Depth1.SetActive(true);
                this.RecommendQuestList1.gameObject.SetActive(true);
                this.QuestList1.gameObject.SetActive(true);
                this.RecommendQuestList = this.RecommendQuestList1;
                this.QuestList = this.QuestList1;
            }
        }
   }
}
