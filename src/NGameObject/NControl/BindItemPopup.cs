/*
 * Drives a bind-item popup: it shows one of two type objects and an item's localized name and
 * icon, and runs a fade effect. PlayEffect starts the effect. Each LateUpdate then fades four
 * sprites out and back in, and at full opacity it calls LoadComplatePopup with the stored item.
 */
using UnityEngine;

using UIBase.NComponent;
using Logic.NFeature;
using ClientLogic.Table.NFlyweight.NLanguage;
using NBase.NObject.NFlyweight;

namespace NGameObject.NControl
{
	/// <summary>
	/// <var>BindItemPopup</var> 
	/// </summary>
	public class BindItemPopup : IControl
	{
		public enum EType
		{
			KarmaScissors,
			RebirthFlame,
		}


		public UIBase.NComponent.CUISprite BackGroundSprite;

		public UIBase.NComponent.CUISprite ItemIcon;
		public UIBase.NComponent.CUISprite ItemIconBackground;
		public UIBase.NComponent.CUIText   ItemName;

		public UIBase.NComponent.CUIButton ItemChangeButton;
		public UIBase.NComponent.CUIButton Confirm;
		public UIBase.NComponent.CUIButton Close;

		public GameObject KarmaScissors;
		public GameObject RebirthFlame;

		public Item logicItem;

		/// <summary>
		/// True from PlayEffect until the fade-in finishes. While it is false, LateUpdate does
		/// nothing.
		/// </summary>
		public bool isEffect;

		/// <summary>
		/// False during the fade-out phase and true during the fade-in phase.
		/// </summary>
		public bool effectFlag;

		private float interval;

		/// <summary>
		/// Server tick of the last fade step, compared with interval to pace the steps.
		/// </summary>
		private ulong tick;

		/// <summary>
		/// Sets the back button.
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push(Close);
		}
	
		/// <summary>
		/// Clears all three handlers, so the buttons have none until Unlock assigns fresh
		/// instances.
		/// </summary>
		public void Lock()
		{
			Confirm.Handler		= null;
			Close.Handler		= null;
			ItemChangeButton.Handler = null;
		}
	
		public void Unlock()
		{
			Confirm.Handler		= new NGameProcess.NField.NHandler.NControl.NBindItemPopup.Confirm();
			Close.Handler		= new NGameProcess.NField.NHandler.NControl.NBindItemPopup.Close();
			ItemChangeButton.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemPopup.ChangeItem();
		}

		public void SetType(EType type)
		{
			if (EType.KarmaScissors == type)
			{
				this.KarmaScissors.SetActive(true);
				this.RebirthFlame.SetActive(false);
			}
			else
			{
				this.KarmaScissors.SetActive(false);
				this.RebirthFlame.SetActive(true);
			}
		}

		public void SetItem(Item unbindItem)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = unbindItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			string desc						= Language.Static.Instance.GetMessage(flyweight.Language);
			ItemName.SetText(desc, false);
			ItemIcon.SetSpriteCustomSize(flyweight.IconName, 2);
		}

		public void PlayEffect(float interval, Item unbindItem, Asset soundAssetFlyweight)
		{
			
			
			// Recording the tick here makes the first fade step wait one full interval.
			tick							= Logic.Static.Entity.ServerTick;
			this.interval					= interval;
			
		
			isEffect						= true;
			effectFlag						= false;
			logicItem						= unbindItem;
			
			
			if (soundAssetFlyweight != null)
			{
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(soundAssetFlyweight);
			}
			
			
		}

		public void LateUpdate()
		{
			if (false == isEffect)
			{
				return;
			}
			
			if (false == effectFlag)
			{
				FadeOut();
			}
			else
			{
				FadeIn();
			}
			
		}
		
		private void SetAlpha(Color color)
		{
			BackGroundSprite.Sprite.color					= color;
			ItemIcon.Sprite.color							= color;
			ItemIconBackground.Sprite.color					= color;
			ItemChangeButton.Sprite.color					= color;
		}
		
		/// <summary>
		/// The background's alpha stands for all four sprites, because SetAlpha always writes them
		/// together.
		/// </summary>
		private float GetAlpha()
		{
			return BackGroundSprite.Sprite.color.a;
		}
		
		private void FadeIn()
		{
			ulong serverTickCount			= Logic.Static.Entity.ServerTick;
			// Steps only after at least interval ticks have passed. Alpha rises 0.03 per step, and
			// reaching 1.0 is only noticed on the next step, which ends the effect.
			if (interval <= serverTickCount - tick)
			{
				tick						= serverTickCount;
				
				if (1.0f <= GetAlpha())
				{
					isEffect				= false;
				
					NGameProcess.NField.NFunction.BindItem.LoadComplatePopup(logicItem);
				}
				else
				{
					// Red, green and blue are forced to 1, so any tint on the four sprites is
					// replaced by white.
					Color colorAlpha		= new Vector4(1.0f, 1.0f, 1.0f, GetAlpha() + 0.03f);
					SetAlpha(colorAlpha);
				}
			}
			
		}
		
		private void FadeOut()
		{
			ulong serverTickCount			= Logic.Static.Entity.ServerTick;
			if (interval <= serverTickCount - tick)
			{
				tick						= serverTickCount;
				
				// The check runs before the decrement, so at alpha 0.09 the phase switches and
				// alpha still drops to 0.06 before fading in.
				if (0.1f >= GetAlpha())
				{
					effectFlag				= true;
				}
				
				Color colorAlpha			= new Vector4(1.0f, 1.0f, 1.0f, GetAlpha() - 0.03f);
				SetAlpha(colorAlpha);
			}

		}
		

	}
}
