/*
 * A quest card row whose height grows with its status text. Initialize clears the texts, passives,
 * button handler and Task for reuse. Relocation then resizes the row to fit the status label and
 * repositions its parts.
 */
namespace NGameObject.NControl.NMainInterface.NQuestPanel
{
    using static Logic.NFeature.NProperty.Quest;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class ListItem : UIListItem
    {
        public CUISprite Focus;
        public CUISprite MainLine;
        public CUIText Level;
        public CUIText Title;
        public CUIText Status;
        public CUIButton Button;
        public GameObject RecommendEffect;
        public UIWidget FakeWidget;
        private List<Passive> passiveList = new List<Passive>();

        public void Initialize()
        {
            this.Focus.Disable();
            this.Level.SetText(string.Empty);
            this.Title.SetText(string.Empty);
            this.Status.SetText(string.Empty);
            this.passiveList.Clear();
            this.Button.Handler = null;
            this.Task = null;
            this.RecommendEffect.SetActive(false);
        }

        /// <summary>
        /// height is DefaultSize.y plus how far the status label's height exceeds its font size.
        /// Example: DefaultSize.y 60, label height 48 and fontSize 24 give an extra 24 and a height
        /// of 84. The fake widget, focus sprite and BoxCollider all take 84, and the main line sits
        /// 42 below the focus position. Level and Title move to y 24 and Status to y 8. All halving
        /// is integer division, so odd values round toward zero. This object needs a BoxCollider.
        /// </summary>
        public void Relocation(out int height)
        {
            int defaultHeight = (int)DefaultSize.y;
            int num2 = this.Status.Label.height - this.Status.Label.fontSize;
            height = defaultHeight + num2;
            this.FakeWidget.height = height;
            this.Focus.Sprite.height = height;
            BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
            Vector3 size = component.size;
            size.y = height;
            component.size = size;
            Vector3 vector4 = this.Focus.gameObject.transform.localPosition;
            vector4.y -= height / 2;
            this.MainLine.transform.localPosition = vector4;
            int num3 = num2 / 2;
            int num4 = 12 + num3;
            Vector3 vector = this.Level.transform.localPosition;
            vector.y = num4;
            this.Level.transform.localPosition = vector;
            int num5 = 12 + num3;
            Vector3 vector2 = this.Title.transform.localPosition;
            vector2.y = num5;
            this.Title.transform.localPosition = vector2;
            int num6 = -4 + num3;
            Vector3 vector3 = this.Status.transform.localPosition;
            vector3.y = num6;
            this.Status.transform.localPosition = vector3;
        }

        public List<Passive> PassiveList
        {
            get
            {
                return this.passiveList;
            }
        }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight Task { get; set; }
    }
}
