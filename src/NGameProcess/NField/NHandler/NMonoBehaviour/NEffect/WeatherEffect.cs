/*
 * Unity component that loads a weather effect's animation and hands it to the weather control once
 * its sprite exists. It destroys the effect when its end time passes or its agent goes away. Start
 * notes whether an agent was present. Each frame, Update loads the animation if it is absent,
 * waits for the sprite, and attaches it once through AddAnimation and CheckPosition. It then
 * compares the root's EndTime with the server tick. OnDestroy unloads the animation and releases
 * the heavy effect.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using NGameObject;
	using NGameObject.NObject.NField;
	using NGameObject.NObject.NField.NEffect;
	using NGameObject.NObject.NField.NEffect.NCommon;
	using UIBase;
	using UnityEngine;
    using NGameObject.NObject.NField.NControl;

	public class WeatherEffect : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.WeatherEffect>
	{
		/// <summary>
		/// True only if an agent existed at Start; an effect started without one is never destroyed
		/// for lacking it.
		/// </summary>
		private bool checkAgent;
		/// <summary>
		/// Set once the sprite has been attached; AddAnimation clears it on failure so the next
		/// frame tries again.
		/// </summary>
		private bool checkLoadSprite;

		public override void Start()
		{
			if (base.LogicObject == null)
			{
			}
			else
			{
				Visual visual = base.LogicObject.Visual;
				WeatherEffectRoot root = base.LogicObject.Root;
				if (visual.Context.Agent != null)
				{
					this.checkAgent = true;
				}
			}
		}

		public override void Update()
		{
			if (base.LogicObject == null)
			{
			}
			else
			{
				WeatherEffectRoot root = base.LogicObject.Root;
				Visual visual = base.LogicObject.Visual;
				if (this.checkAgent && !NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.CheckAgent(visual.Context.Agent))
				{
					NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.Destroy(base.LogicObject.GameObject, visual);
				}
				else if (visual.Anim == null)
				{
					// A failed load destroys the effect instead of retrying.
					if (!NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.LoadAnim(visual, base.LogicObject.GameObject, true))
					{
						NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.Destroy(base.LogicObject.GameObject, visual);
					}
				}
				else
				{
					if (!this.checkLoadSprite)
					{
						if (null == visual.Anim.Sprite)
						{
							// The sprite has not loaded yet; nothing else runs until it has,
							// including the end-time check.
							return;
						}
						// Set before AddAnimation because that call may clear it again.
						this.checkLoadSprite = true;
						this.AddAnimation();
						if (root.WeatherEffect != null)
						{
							root.WeatherEffect.Control.CheckPosition(base.gameObject, visual.Anim.Sprite);
						}
					}
					if (root.EndTime <= Logic.Static.Entity.ServerTick)
					{
						// Field effects close the field play, and shop preview or store effects
						// close the preview play; any other show type is only destroyed.
						if (root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Field)
						{
							NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectPlay();
						}
						else if (root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview || root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store)
						{
							NGameProcess.NField.NFunction.WeatherEffect.CloseWeatherEffectCristalShopPreviewPlay();
						}
						NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.Destroy(base.LogicObject.GameObject, visual);
						return;
					}
				}
			}
		}

		private void AddAnimation()
		{
			WeatherEffectRoot root = base.LogicObject.Root;
			Visual visual = base.LogicObject.Visual;
			bool flag = root.WeatherEffect.Control.AddAnimation(visual.Anim.LogicObject);
			// On failure the flag is cleared so Update retries next frame. On success the whole
			// hierarchy moves to UIMain for preview or store, or to Default on the field, but only
			// if the root is not already on that layer.
			if (!flag)
			{
				this.checkLoadSprite = false;
			}
			else if (root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.CristalShopPreview || root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Store)
			{
				if (NGameObject.NObject.NField.Layer.UIMain != base.LogicObject.GameObject.layer)
				{
					NGameObject.NObject.NField.Layer.ChangeLayersRecursively(base.LogicObject.GameObject.transform, NGameObject.NObject.NField.Layer.UIMain);
				}
			}
			else if (root.WeatherEffect.Control.ShowType == NGameObject.NObject.NField.NControl.WeatherEffect.ShowType.Field && NGameObject.NObject.NField.Layer.Default != base.LogicObject.GameObject.layer)
			{
				NGameObject.NObject.NField.Layer.ChangeLayersRecursively(base.LogicObject.GameObject.transform, NGameObject.NObject.NField.Layer.Default);
			}
		}

		public override void OnDestroy()
		{
			if (base.LogicObject == null)
			{
			}
			else
			{
				NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.UnloadAnim(base.LogicObject.Visual);
				NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.Common.ReleaseHeavyEffect(base.LogicObject.Visual);
			}
		}
	}
}
