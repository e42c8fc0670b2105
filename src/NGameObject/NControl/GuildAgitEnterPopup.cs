/*
 * Entry prompt for the guild agit with an NPC attach point, name and description labels, OK,
 * cancel and close buttons, and a settable DummyFlyweight; back maps to CancelButton.
 */
#region

using Logic.NTable.NFlyweight.NDummy;
using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    public class GuildAgitEnterPopup : IControl
    {
        public GameObject NPCAttachPoint;
        public GameObject BackgroundObject;
        public CUIText NPCName;
        public CUIText Desc;
        public CUIButton OkButton;
        public CUIButton CancelButton;
        public CUIButton CloseButton;

        public Dummy.BinaryFlyweight DummyFlyweight { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }

        public override void SetTutorial()
        {
        }
    }
}
