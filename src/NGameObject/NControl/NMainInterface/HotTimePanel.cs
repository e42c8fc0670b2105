/*
 * Holds a paged hot-time panel's widgets and data: a list of HotTime entries that each pair a
 * hot-time UI table row with an integer value, the current page number, and a set of slots that
 * Slot.Initialize resets to a blank state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Swift.Infra.Clock;

using ClientLogic.Table.NFlyweight.NUI;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class HotTimePanel : MonoBehaviour
    {
        public CUIButton ToggleButton;
        public CUIButton LeftButton;
        public CUIButton RightButton;
        public CUIText PageStatus;
        public CUIText Count;
        public GameObject NewMark;
        public GameObject Panel;

        public List<Slot> SlotList;

        public class HotTime
        {
            public HotTimeUI.Flyweight Flyweight;
            public int Value;
        }

        private List<HotTime> list = new List<HotTime>();

        private int currentPage;

        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                currentPage = value;
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers fill and clear the panel's
        /// entries through it.
        /// </summary>
        public List<HotTime> List
        {
            get
            {
                return list;
            }
        }

        /// <summary>
        /// Serializable lets Unity show and save each slot's fields inside SlotList in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class Slot
        {
            public CUISprite Icon;
            public CUIText Name;
            public CUIText Description;

            public void Initialize()
            {
                Icon.SetSprite("blank64");

                Name.SetText(string.Empty);
                Description.SetText(string.Empty);
            }
        }
    }
}
