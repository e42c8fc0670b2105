/*
 * Holds the two light animations, the NPC sprites, name and talk texts, the PC attach point and
 * the Blind component of a beauty shop random effect. Its SetBackButton pushes nothing, so no back
 * button is registered.
 */
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// <var>BeautyShopRandomEffect</var> 
    /// </summary>
    public class BeautyShopRandomEffect : IControl
    {
		public UIBase.NComponent.CUISpriteAnim LightEffect1;
		public UIBase.NComponent.CUISpriteAnim LightEffect2;
		
		public UIBase.NComponent.CUISprite NpcAttachPlane;
		public UIBase.NComponent.CUISprite NpcAttachPoint;
		public UIBase.NComponent.CUIText	NpcName;
		public UIBase.NComponent.CUIText	NpcTalk;
		
		public UIBase.NComponent.CUISprite PCAttachPoint;
		
		public NGameObject.NControl.NBeautyShopRandomEffect.Blind Blind;

        /// <summary>
        /// Sets the back button.
        /// </summary>
        public override void SetBackButton()
        {
        }
    }
}
