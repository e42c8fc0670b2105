/*
 * Holds the scene references for a quest dialog with three panels. MenuSet has a name and a quest
 * list. TalkSet and CommandSet each have left and right variants of a name, body text and attach
 * point. The command variants carry their own accept and refuse buttons, each paired with an icon
 * and a text. SetBackButton pushes every entry of CloseButtons.
 */
namespace NGameObject.NControl
{
    using UnityEngine;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using UIBase;
    using UIBase.NComponent;
    using NGameObject.NObject;
    using NGameProcess.NStatic;
    using NGameProcess.NStatic.NFunction;

    public class QuestDialog : IControl
    {
        public GameObject MenuSet;
        public GameObject MenuAttachPoint;
        public CUIText MenuNameText;
        public CUIListNew MenuQuestList;

        public GameObject TalkSet;
        public GameObject TalkLeftSet;
        public GameObject TalkRightSet;
        public GameObject TalkLeftAttachPoint;
        public GameObject TalkRightAttachPoint;
        public CUIText TalkLeftNameText;
        public CUIText TalkRightNameText;
        public CUIText TalkLeftBodyText;
        public CUIText TalkRightBodyText;
        public CUIText TalkTitleText;
        /// <summary>
        /// TalkTitle is a CUITextDouble kept alongside the plain TalkTitleText; CommandTitle below
        /// pairs with CommandTitleText the same way.
        /// </summary>
        public CUITextDouble TalkTitle;
        public GameObject TalkStartIcon;
        public GameObject TalkCompleteIcon;
        public CUIButton TalkNextButton;
        public CUIButton TalkAcceptButton;
        public CUIButton TalkCompleteButton;
        public CUIButton TalkRefuseButton;
        public CUIButton TalkConfirmButton;
        public CUIButton TalkReturnButton;

        public GameObject CommandSet;
        public GameObject CommandLeftSet;
        public GameObject CommandRightSet;
        public GameObject CommandLeftAttachPoint;
        public GameObject CommandRightAttachPoint;
        public CUIText CommandLeftNameText;
        public CUIText CommandRightNameText;
        public CUIText CommandLeftBodyText;
        public CUIText CommandRightBodyText;
        /// <summary>
        /// The left and right command buttons mirror each other field for field: a refuse and an
        /// accept button, each with an icon and a text.
        /// </summary>
        public CUIButton CommandLeftRefuseButton;
        public CUISprite CommandLeftRefuseIcon;
        public CUIText CommandLeftRefuseText;
        public CUIButton CommandLeftAcceptButton;
        public CUISprite CommandLeftAcceptIcon;
        public CUIText CommandLeftAcceptText;
        public CUIButton CommandRightRefuseButton;
        public CUISprite CommandRightRefuseIcon;
        public CUIText CommandRightRefuseText;
        public CUIButton CommandRightAcceptButton;
        public CUISprite CommandRightAcceptIcon;
        public CUIText CommandRightAcceptText;
        public CUIButton CommandReturnButton;

        public CUIText CommandTitleText;
        public CUITextDouble CommandTitle;
        public GameObject CommandStartIcon;
        public GameObject CommandCompleteIcon;

        /// <summary>
        /// Each button is pushed onto StackBackButton in array order, so an empty array pushes
        /// none.
        /// </summary>
        public CUIButton[] CloseButtons;

        public override void SetBackButton()
        {
            foreach(var button in CloseButtons)
            {
                StackBackButton.Push(button);
            }
        }
    }
}
