/*
 * Quest dialog list row with a select button, a title and start/complete icons, plus the task
 * flyweight it shows.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;

using UnityEngine;
using Logic.NTable.NFlyweight.NQuest;


namespace NGameObject.NControl.NQuestDialog
{
    public class QuestDialogItem : UIListItem
    {
        public CUIButton SelectButton;
        public CUIText TitleText;
        public GameObject StartIcon;
        public GameObject CompleteIcon;

        public Task.BinaryFlyweight TaskFlyweight { get; set; }
    }
}
