/*
 * A jewel change popup that closes itself after its effect. Once EffectStart is set, LateUpdate
 * waits until EffectAnim has been seen animating and then stopping. It then unloads the field's
 * JewelChangePopup and clears that reference. The set's cancel button is the back button.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
	public class JewelChangePopup : IControl
	{
		public NTransactionSet.JewelChange jewelChange;

		public string SoundPath;
		public string EffectName;
		public CUIPackedSprite EffectAnim;
		public bool EffectStart;
		
		/// <summary>
		/// Records that the animation was seen running, so frames before it starts do not trigger
		/// the close.
		/// </summary>
		bool EffectAnimating;

		public override void SetBackButton()
		{
			StackBackButton.Push(jewelChange.CancleButton);
		}

		public override void SetTutorial()
		{

		}

		public void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.JewelChangePopup>.Unload(field.JewelChangePopup);
			// Nulling the field reference after Unload keeps later code from reaching the unloaded
			// popup through the field.
			field.JewelChangePopup = null;
		}

		private void LateUpdate()
		{
			if (EffectStart == false)
			{
				return;
			}

			if (EffectAnim.Sprite.IsAnimating() == true)
			{
				EffectAnimating = true;
				return;
			}

			if (EffectAnimating == false)
			{
				return;
			}
			
			// Both flags are reset before Close so the close sequence cannot run again on a later
			// frame.
			EffectStart = false;
			EffectAnimating = false;
			Close();
		}
	}
}
