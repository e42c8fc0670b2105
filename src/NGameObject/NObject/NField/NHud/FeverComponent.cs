/*
 * Drives the fever buff mark's visuals. Start begins two async loads, a one-shot effect and a
 * blink icon, and both share LoadSuccess and LoadFail, which tell them apart by comparing against
 * the handles stored on FeverBuffMark. The blink icon gets a button whose handler is a Use
 * instance and a box collider sized to its sprite, and it stays hidden while the effect handle is
 * still set. Update keeps both objects at the creature's root offset and unloads the effect once
 * its animation stops. After that it shows the blink icon unless the agent is dead, and destroys
 * the whole mark when fever mode starts or the point drops below the active max.
 */
namespace NGameObject.NObject.NField.NHud
{
	using NBase.NObject.NFlyweight;
	using NBase.NProcess.NPerform;
	using UnityEngine;
	using NGameProcess.NField.NHandler.NControl.NFeverBuff;
	
	public class FeverComponent : NBase.ALogicObjectComponent2<FeverBuffMark>
	{
		private EzPackedSprite effectSprite = null;
		
		public FeverComponent()
		{
		}
		
		public override void Start()
		{
			if(null == LogicObject.GameObject)
				return;
			
			gameObject.transform.localPosition = new Vector3(0, 100 , -10);
			gameObject.transform.localScale = Vector3.one;
			// The mark takes the agent's layer, so it renders on the same layer as the agent.
			gameObject.layer = LogicObject.Agent.gameObject.layer;
			
			string file = "Fx/Static/Hud/Icon_FeverBuff/FeverBuff_Effect";
			
			Asset asset = Static.Instance.AssetContainer.Insert(file);
			LogicObject.EffectResource = Resource.AsyncLoadGameObject(asset, LogicObject, LoadSuccess, LoadFail, false);
			
			
			string blink = "Fx/Static/Hud/Icon_FeverBuff/FeverBuff_Blink";
			
			Asset blinkAsset = Static.Instance.AssetContainer.Insert(blink);
			LogicObject.BlinkResource = Resource.AsyncLoadGameObject(blinkAsset, LogicObject, LoadSuccess, LoadFail, false);
		}
		
		private void LoadSuccess(NBase.NObject.Resource.GameObject resource)
		{
			if(null == LogicObject.GameObject)
				return;
			
			resource.Value.transform.parent = gameObject.transform;
			// Update reapplies this offset every frame while the handles are set, so the objects
			// follow changes in the creature's root.
			resource.Value.transform.localPosition = LogicObject.Agent.Creature.GetRootOffset();
			resource.Value.transform.localScale = Vector3.one;
			
			EzPackedSprite sprite = resource.Value.GetComponent<EzPackedSprite>();
			if(null != sprite)
			{
				sprite.PlayAnim(0);
				sprite.gameObject.layer = gameObject.layer;
			}
			
			
			
			// Both loads use these same callbacks, so an identity comparison with the stored
			// handles decides which role the loaded object plays.
			if(resource == LogicObject.EffectResource)
			{
				effectSprite = sprite;
			}
			
			if(resource == LogicObject.BlinkResource)
			{
				UIBase.NComponent.CUIButton button = resource.Value.AddComponent<UIBase.NComponent.CUIButton>();
				button.Handler = new Use();
				
				UnityEngine.BoxCollider collider = resource.Value.AddComponent<UnityEngine.BoxCollider>();
				collider.size = new Vector3(sprite.width, sprite.height);
				
				// While the effect handle is still held the icon starts hidden; Update activates
				// it only after the effect has been unloaded and the handle cleared.
				if(null != LogicObject.EffectResource)
				{
					resource.Value.gameObject.SetActive(false);
				}
				
			}
		}
		
		private void LoadFail(NBase.NObject.Resource.GameObject resource, string error)
		{
			if(null == LogicObject.GameObject)
				return;
			
			// Clearing the failed handle makes Update skip that part, so a failed effect load does
			// not block the blink icon.
			if(LogicObject.EffectResource == resource)
			{
				LogicObject.EffectResource = null;
			}
			if(LogicObject.BlinkResource == resource)
			{
				LogicObject.BlinkResource = null;
			}
		}
		
		public override void Update()
		{
			// While the effect handle is set, every early return in this block also skips the
			// blink section below, so the blink waits for the effect to finish.
			if(null != LogicObject.EffectResource)
			{
				if(null == effectSprite)
					return;
				
				if(false == LogicObject.EffectResource.Completed)
					return;
				
				LogicObject.EffectResource.Value.transform.localPosition = LogicObject.Agent.Creature.GetRootOffset();
				
				if(effectSprite.IsAnimating())
					return;
				
				// The effect is unloaded as soon as its animation stops, and its handle is cleared
				// so later frames fall through to the blink section.
				effectSprite = null;
				Resource.Unload(LogicObject.EffectResource);
				LogicObject.EffectResource = null;
			}
			
			if(null != LogicObject.BlinkResource)
			{
				if(false == LogicObject.BlinkResource.Completed)
					return;
				
				LogicObject.BlinkResource.Value.transform.localPosition = LogicObject.Agent.Creature.GetRootOffset();
				
				
				// For a dead agent the icon is only hidden, and the return skips the fever checks,
				// so the mark is not destroyed while the agent is dead.
				if(LogicObject.Agent.ActionNew.IsDead)
				{
					if(LogicObject.BlinkResource.Value.activeInHierarchy)
					{
						LogicObject.BlinkResource.Value.SetActive(false);
					}
					return;
				}
				if(false == LogicObject.BlinkResource.Value.activeInHierarchy)
				{
					LogicObject.BlinkResource.Value.SetActive(true);
				}
				
				
				if(Logic.Static.Entity.User.FeverBuff.FeverMode)
				{
					FeverBuffMark.Destroy(LogicObject.Agent);
					return;
				}
				// For example, a Point of 80 with a MaxPoint of 100 destroys the mark, so it
				// survives only while the point is at least the max and fever mode is off.
				if(Logic.Static.Entity.User.FeverBuff.Point < Logic.Static.Entity.User.FeverBuff.ActiveFlyweight.MaxPoint.Value)
				{
					FeverBuffMark.Destroy(LogicObject.Agent);
					return;
				}
			}
		}
		
		public override void OnDestroy()
		{
			if(null != LogicObject.EffectResource)
			{
				Resource.Unload(LogicObject.EffectResource);
				LogicObject.EffectResource = null;
			}
			if(null != LogicObject.BlinkResource)
			{
				Resource.Unload(LogicObject.BlinkResource);
				LogicObject.BlinkResource = null;
			}
		}
	}
}
