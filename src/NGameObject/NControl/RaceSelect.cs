/*
 * Shows a race selection screen with texts, a texture, return and create buttons and a race list.
 * Its only code pushes the return button onto the back button stack, so back input behaves like
 * that button.
 */
using UnityEngine;

using NGameObject.NObject.NField;

using UIBase;
using UIBase.NComponent;
using NGameObject;
using NGameObject.NObject;
using NControl = NGameObject.NControl;

namespace NGameObject.NControl
{
	public class RaceSelect : IControl 
	{
        public CUIText Title;
        public CUIText Name;
        public CUIText NameEng;
        public CUIText NameTag;
        public CUIText Description;
        public CUITexture Texture;
        public CUIButton ReturnButton;
        public CUIButton CreateButton;
        public CUIListNew RaceList;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ReturnButton);
        }
    }
}
