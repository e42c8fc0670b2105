/*
 * Exposes the widgets of an in-dungeon panel as public fields for other code to assign and drive:
 * life and points, wave status, a list of eye item slots and an exit prompt. The class holds no
 * logic, and both overrides are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NNetPyramid
{
	public class Panel : IControl
	{
        /// <summary>
        /// Serializable so that each entry of EyeItemList can be filled in field by field in the
        /// Unity inspector. One entry groups the button, icon, point text, cooldown slider and
        /// remaining-time text of a single slot.
        /// </summary>
        [Serializable]
        public class EyeItem
        {
            public UIBase.NComponent.CUIButton Button;
            public UIBase.NComponent.CUISprite Icon;
            public UIBase.NComponent.CUIText Point;
            public UIBase.NComponent.CUISlider CoolTime;
            public UIBase.NComponent.CUIText RemainTime;
        }

		public UIBase.NComponent.CUIButton LifePointButton;
		public GameObject LifePointObject;
		public UIBase.NComponent.CUIText Life;
		public UIBase.NComponent.CUIText Point;

		public GameObject WaveObject;
		public UIBase.NComponent.CUIText WaveState;
		public UIBase.NComponent.CUIText WaveRemainTime;

        public UIBase.NComponent.CUIButton EyeItemButton;
		public GameObject EyeItemSlots;
        public List<EyeItem> EyeItemList;

        public UIBase.NComponent.CUIButton ExitButton;
        public GameObject ExitPopup;
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;
		
		public override void SetBackButton()
		{
		}
		
		public override void SetTutorial()
		{
		}
	}
}
