using NBase.NObject;
using UIBase.NComponent;
using UnityEngine;

/*
 * @NPC정보 보기.
 */
namespace NGameObject.NControl
{
    /// <summary>
    /// Panel showing an NPC's portrait, name and description, with navigation and close buttons.
    /// </summary>
    public class NPCInfo : IControl
    {
        public GameObject PortraitBox;
        public GameObject PortraitPos;
        public CUIText Name;
        public CUIText DiscriptionText;
        public CUIButton NaviButton;
        public CUIButton CloseButton;

        public GameObject Portrait { get; set; }
        public int RenderQueue { get; set; }
        public uint handle { get; set; }
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight Flyweight { get; set; }

        public override void SetBackButton()
        {
            // The close button is pushed on the back-button stack, so back acts like closing.
            StackBackButton.Push(CloseButton);
        }

        /// <summary>
        /// Clears the render queue and flyweight, then destroys the portrait object; a later use
        /// needs a new Portrait.
        /// </summary>
        public void Close()
        {
            RenderQueue = 0;
            Flyweight = null;

            Destroy(Portrait);
        }

    }
}
