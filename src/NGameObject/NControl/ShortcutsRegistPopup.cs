/*
 * Holds the shortcut registration popup's parts: paired object and EmptySet objects for items,
 * skill registration, item buffs and fever buffs. It also holds an init slot button with its
 * InitSlotDisable object, a close button and a selection list. CloseButton is the back-button
 * target.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ShortcutsRegistPopup : IControl
    {
        #region Member/Nested
        public GameObject ItemObject = null;
        public GameObject ItemEmptySet = null;
		public GameObject SkillRegistObject = null;
        public GameObject SkillRegistEmptySet = null;
        public GameObject ItemBuffObject = null;
        public GameObject ItemBuffEmptySet = null;
        public GameObject FeverBuffObject = null;
        public GameObject FeverBuffEmptySet = null;
        public CUIButton InitSlotButton = null;
        public GameObject InitSlotDisable = null;

        public CUIButton CloseButton = null;
		public CUIList SelectList = null;
        #endregion

        #region Method
		public override void SetBackButton() 
		{
			StackBackButton.Push(CloseButton);
		}
        #endregion
    }
}
