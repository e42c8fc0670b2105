/*
 * Reward popup with left and right confirm buttons and their state objects. Update stacks the
 * leftItemInfo labels into a vertical column below the first label.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;
    using UnityEngine;

    public class AttendanceWelcomeRewardPopup : IControl
    {
        public CUIButton CloseButton;
        public CUIButton ConfirmLeftButton;
        public CUIButton ConfirmRightButton;
        public GameObject Complete_Left;
        public GameObject Complete_Right;
        public GameObject DoNotSel_Left;
        public GameObject DoNotSel_Right;
        /// <summary>
        /// Eleven slots are allocated here, and Update uses every one, so each must hold a label.
        /// </summary>
        public UILabel[] leftItemInfo = new UILabel[11];

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }

        public void Update()
        {
            if (null != this.leftItemInfo)
            {
                // Each label is placed 10 units below the bottom of the label before it, keeping
                // its own x and z. For example, label 0 at y 0 with height 30 puts label 1 at y
                // -40.
                for (int i = 0; i < (this.leftItemInfo.Length - 1); i++)
                {
                    float y = this.leftItemInfo[i].gameObject.transform.localPosition.y - this.leftItemInfo[i].height;
                    this.leftItemInfo[i + 1].gameObject.transform.localPosition = new Vector3(this.leftItemInfo[i + 1].gameObject.transform.localPosition.x, y - 10f, this.leftItemInfo[i + 1].gameObject.transform.localPosition.z);
                }
            }
        }
    }
}
