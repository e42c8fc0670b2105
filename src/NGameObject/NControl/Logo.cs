/*
 * Holds the logo screen's sprite animation and skip button, and registers no back button.
 */
using NBase.NObject.NFlyweight;
using UIBase;
using UIBase.NComponent;
using UnityEngine;
using NLogic = Logic.Static;

namespace NGameObject.NControl
{
    public class Logo : IControl
	{
        public CUISpriteAnim SpriteAnim;
        public CUIButton SkipButton;

		public override void SetBackButton()
		{
			
		}
	}
}
