/*
 * References for the quest alarm panel: the empty, active and list sets, the title and quest title
 * texts, and the navigation, detail, previous and next buttons. It also holds a passive list, a
 * navigation effect, and QuestFrame and SelectQuest, which are set from code.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NGameObject.NControl.NMainInterface.NQuestAlarm;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class QuestAlarm : MonoBehaviour
    {
        public GameObject EmptySet;
        public GameObject ActiveSet;
        public GameObject ListSet;
        public CUIButton EmptyButton;
        public CUIButton ToggleButton;
        public CUIText TitleText;
        public CUIText QuestTitleText;
        public CUIButton NavigationButton;
        public CUIButton DetailButton;
        public CUIButton PrevButton;
        public CUIButton NextButton;
        public CUIListNew PassiveList;
        public GameObject NavigationEffect;

        public ulong QuestFrame { get; set; }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight SelectQuest { get; set; }
    }
}
