/*
 * Unity component for a pet auto-potion slot that shows an icon with a count, or a blank, and
 * covers the slot while inactive. A mark object is moved onto one of the Point buttons, and that
 * point's text gets the active colors. SetActive resets every point to the inactive colors, so
 * LocateMark must run after it to show a highlight again. PointTree exposes a map from auto-potion
 * flyweights to points, which this class never fills itself.
 */
namespace NGameObject.NControl.NTransactionSet.NPet
{
    using Flyweight = Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class AutoPotionStatus : MonoBehaviour
    {
        public CUIButton ItemButton;
        public CUISprite Icon;
        public CUISprite Cover;
        public CUIText Count;
        public CUIButton ItemRegistButton;
        public CUIButton Mark;
        /// <summary>
        /// Filled in the Unity inspector; LocateMark and SetActive recolor every entry.
        /// </summary>
        public List<Point> PointList;
        private Dictionary<Flyweight, Point> pointTree = new Dictionary<Flyweight, Point>();
        /// <summary>
        /// Text and outline colors for the marked point; the inactive pair is used for all other
        /// points.
        /// </summary>
        private static readonly Color ACTIVE_FONT_COLOR = new Color(0.93333334f, 0.6f, 0.17254902f);
        private static readonly Color ACTIVE_FONT_OUTLINE_COLOR = Color.white;
        private static readonly Color INACTIVE_FONT_COLOR = Color.white;
        private static readonly Color INACTIVE_FONT_OUTLINE_COLOR = Color.black;

        public void LocateMark(Point target)
        {
            this.Mark.transform.position = target.Button.transform.position;
            target.Text.SetColor(ACTIVE_FONT_COLOR);
            target.Text.SetOutline(ACTIVE_FONT_OUTLINE_COLOR);
            // Points are compared by reference, so only the target keeps the active colors.
            foreach (Point point2 in this.PointList)
            {
                if (target != point2)
                {
                    point2.Text.SetColor(INACTIVE_FONT_COLOR);
                    point2.Text.SetOutline(INACTIVE_FONT_OUTLINE_COLOR);
                }
            }
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                // The cover hides the slot, so it is turned off while the slot is active.
                this.Cover.Disable();
            }
            else
            {
                this.Cover.Enable();
            }
            this.Mark.SetState(active, true);
            foreach (Point point in this.PointList)
            {
                point.Text.SetColor(INACTIVE_FONT_COLOR);
                point.Text.SetOutline(INACTIVE_FONT_OUTLINE_COLOR);
            }
        }

        public void SetSlot(string iconName, int count)
        {
            this.Icon.SetSprite(iconName, false);
            // The count is cast to long to pick the numeric SetText overload.
            this.Count.SetText((long) count, false);
        }

        public void SetSlotEmpty()
        {
            // An empty slot shows the "blank64" sprite and an empty count text.
            this.Icon.SetSprite("blank64", false);
            this.Count.SetText(string.Empty, false);
        }

        public Dictionary<Flyweight, Point> PointTree
        {
            get
            {
                return this.pointTree;
            }
        }

        /// <summary>
        /// Serializable so Unity can show and save the PointList entries in the inspector.
        /// </summary>
        [Serializable]
        public class Point
        {
            public CUIButton Button;
            public CUIText Text;
        }
    }
}
