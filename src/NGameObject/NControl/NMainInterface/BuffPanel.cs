/*
 * Holds the buff panel's serialized UI: icon slots and the layout variants with their paging
 * buttons. It keeps the current page, the active layout and the focused slot for other code to
 * read and set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase;
using UIBase.NUtility;
using UIBase.NComponent;
using NGameObject.NObject.NField;
using NGameProcess.NField;
using NGameObject.NObject.NField.NAgent;
using Logic.NFeature;

namespace NGameObject.NControl.NMainInterface
{
    public class BuffPanel : MonoBehaviour
    {    
        /// <summary>
        /// The four layouts: one or two lines, each with or without a description list.
        /// </summary>
        public enum EBackground
        {
            OneLine,
            OneLineDescription,
            TwoLine,
            TwoLineDescription,
        }

        /// <summary>
        /// One icon slot and the buff it currently shows.
        /// </summary>
        [Serializable]
        public class Slot
        {
            public NGameObject.NObject.NField.NAgent.BuffManager.Buff Buff
            {
                get;
                set;
            }
    
            public CUISprite FocusMark;
            public CUISprite Icon;
            public CUIItemIcon ItemIcon;
            public CUISlider Slider;
            public CUIButton Button;
            public CUIText Counter;
            public UILabel Label;
            public long UpdatePeriodTick;
            public long LastUpdateTick;
            
            /// <summary>
            /// Returns the slot to empty: blank icons, zero slider, no text, hidden counter and
            /// focus mark, and no buff.
            /// </summary>
            public void Initialize()
            {
                this.Icon.SetSprite("blank64", false);
                this.ItemIcon.SetSprite("blank64", false);
                this.Slider.SetValue(0f);
                this.Label.text = string.Empty;
                this.Counter.Disable();
                this.Counter.SetText(string.Empty, false);

                this.FocusMark.Disable();

                this.Buff = null;
            }
        }

        /// <summary>
        /// Container and controls of one layout, chosen by its Type.
        /// </summary>
        [Serializable]
        public class BackgroundSet
        {
            public BuffPanel.EBackground Type;
            public GameObject Container;
            public CUIButton ReleaseButton;
            public CUIButton LeftButton;
            public CUIButton RightButton;
            public CUIText PageStatus;
            public CUIListNew DescriptionList;
        }


        public int CurrentPage
        {
            get{return this.currentPage;}
            set{this.currentPage = value;}
        }
        /// <summary>
        /// Same dictionary instance as the field; it starts empty here, separate from the
        /// serialized BackgroundList.
        /// </summary>
        public Dictionary<EBackground, BuffPanel.BackgroundSet> BackgroundTree
        {
            get{return this.backgroundTree;}
        }

        public EBackground CurrentBackground
        {
            get;
            set;
        }

        public Slot FocusSlot
        {
            get;
            set;
        }

        public CUIButton ToggleButton;
        public CUIText Count;
        public GameObject Panel;
        public List<BuffPanel.Slot> SlotList;
        public List<BuffPanel.BackgroundSet> BackgroundList;

        int currentPage;

        private Dictionary<BuffPanel.EBackground, BuffPanel.BackgroundSet> backgroundTree = new Dictionary<BuffPanel.EBackground, BuffPanel.BackgroundSet>();
    }
}
