/*
 * Quest give-up confirmation popup holding confirm and cancel buttons, a title, and the quest
 * flyweight it concerns.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable.NFlyweight.NQuest;


namespace NGameObject.NControl.NQuestMenu
{
    public class QuestGiveupPopup : MonoBehaviour
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIText TitleText;

        public Task.BinaryFlyweight QuestFlyweight { get; set; }
    }
}
