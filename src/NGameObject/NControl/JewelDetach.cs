/*
 * A jewel detach popup with item name, icon and price, and confirm, cancel and close buttons. Once
 * EffectStart is set, LateUpdate waits for EffectAnim to be seen animating and then stopping.
 * Close then unloads the field's JewelDetach and nulls the reference. Btn_Cancel is pushed as the
 * back button.
 */
using UnityEngine;
using NBase.NObject.NFlyweight;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class JewelDetach : IControl
	{
		public CUIText ItemName;
		public CUIText Price;
		public CUIButton Btn_Confirm;
		public CUIButton Btn_Cancel;
		public CUIButton Btn_Close;
		public CUIItemIcon ItemIcon;

		public string SoundPath;
		public string EffectName;
		public CUIPackedSprite EffectAnim;
		public bool EffectStart;
		
		/// <summary>
		/// Records that the effect actually ran, so the popup does not close before the animation
		/// begins.
		/// </summary>
		bool EffectAnimating;

		public override void SetTutorial()
		{

		}

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Cancel);
		}

		public void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.JewelDetach>.Unload(field.JewelDetach);
			field.JewelDetach = null;
		}

		private void LateUpdate()
		{
			if (EffectStart == false)
			{
				return;
			}

			// Nothing closes while the effect is still animating; this frame only records that it
			// is running.
			if (EffectAnim.Sprite.IsAnimating() == true)
			{
				EffectAnimating = true;
				return;
			}

			if (EffectAnimating == false)
			{
				return;
			}
			
			// Both flags are reset before Close so the close sequence runs only once.
			EffectStart = false;
			EffectAnimating = false;
			Close();
		}
	}
}
