/*
 * References for the quest panel: a card list, previous, next and toggle buttons, a new mark, and
 * colours for epic, normal, event, startable and not-startable entries. QuestFrame, the
 * recommended card and the selected quest are set from code.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NGameObject.NControl.NMainInterface.NQuestPanel;
    using UIBase.NComponent;
    using UnityEngine;

    public class QuestPanel : MonoBehaviour
    {
        public CUIListNew CardList;
        public Color32 EpicColor;
        public CUIButton ToggleButton;
        public Color32 NormalColor;
        public Color32 EventColor;
        public GameObject NewMark;
        public GameObject Panel;
        public CUIButton PrevButton;
        public CUIButton NextButton;
        public Color32 StartableColor;
        public Color32 NotStartableColor;

        public ulong QuestFrame { get; set; }

        public NGameObject.NControl.NMainInterface.NQuestPanel.ListItem RecommendCard { get; set; }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight SelectQuest { get; set; }
    }
}
