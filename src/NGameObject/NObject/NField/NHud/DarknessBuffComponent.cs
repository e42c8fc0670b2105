/*
 * Shows a looping darkness animation over an agent while the user's battler option flag Darkness
 * is set, and removes the buff once that flag clears. Start parents this component's object under
 * the agent's resource and starts an async load. LoadSuccess attaches the loaded object and plays
 * the "Darkness" animation. Update polls the option only after the load has completed and the
 * sprite was found, then calls DarknessBuff.Destroy on the agent. OnDestroy unloads the handle
 * kept in LogicObject.Resource.
 */
namespace NGameObject.NObject.NField.NHud
{
	using NBase.NObject.NFlyweight;
	using NBase.NProcess.NPerform;
	using UnityEngine;
	using Type = Logic.NTable.NSubFlyweight.Option.Type;
	using NGameProcess.NField.NHandler.NControl.NFeverBuff;
	
	public class DarknessBuffComponent : NBase.ALogicObjectComponent2<DarknessBuff>
	{
		private EzPackedSprite sprite = null;
		
		public DarknessBuffComponent()
		{
		}
		
		public override void Start()
		{
			// Without a game object no load is started, so Update and OnDestroy later find no
			// resource and do nothing.
			if(null == LogicObject.GameObject)
				return;
			
			gameObject.transform.parent = LogicObject.Agent.Resource.transform;
			// These offsets and scale are relative to the agent's resource transform, so every
			// agent's overlay moves together if they change.
			gameObject.transform.localPosition = new Vector3(0, 40, -199);
			gameObject.transform.localScale = new Vector3(17.5f, 17.5f, 0);
			gameObject.layer = Layer.World_Forward;
			
			string file = "UI/Darkness/DarknessEzPackedSprite";
			
			Asset asset = Static.Instance.AssetContainer.Insert(file);
			// The handle is stored on the logic object so Update can check Completed and OnDestroy
			// can unload it.
			LogicObject.Resource = Resource.AsyncLoadGameObject(asset, LogicObject, LoadSuccess, LoadFail);
		}
		
		private void LoadSuccess(NBase.NObject.Resource.GameObject resource)
		{
			if(null == LogicObject.GameObject)
				return;
			
			// After parenting, the local transform is reset so the loaded object sits exactly at
			// this component's origin and scale.
			resource.Value.transform.parent = gameObject.transform;
			
			resource.Value.transform.localPosition = Vector3.zero;
			resource.Value.transform.localScale = Vector3.one;
			resource.Value.layer = Layer.World_Forward;
			
			sprite = resource.Value.GetComponent<EzPackedSprite>();
			
			sprite.PlayAnim("Darkness");
		}
		
		private void LoadFail(NBase.NObject.Resource.GameObject resource, string error)
		{
			if(null == LogicObject.GameObject)
				return;
			
			// Clearing the handle makes Update return early from then on and makes OnDestroy skip
			// the unload.
			LogicObject.Resource = null;
		}
		
		public override void Update()
		{
			if(null == LogicObject.Resource)
				return;
			
			if(false == LogicObject.Resource.Completed)
				return;
			
			if(null == sprite)
				return;
			
			// This is reached only once the resource has loaded and carries an EzPackedSprite.
			Logic.NFeature.NProperty.NBattler.Option option = Logic.Static.Entity.User.Property.Battler.Option;
			bool darkness = option.GetBoolean(Type.EBoolean.Darkness);
			if(false == darkness)
			{
				DarknessBuff.Destroy(LogicObject.Agent);
			}
		}
		
		public override void OnDestroy()
		{
			if(null == LogicObject.Resource)
				return;
			
			// The handle is nulled after unloading, so a second call returns at the null check.
			Resource.Unload(LogicObject.Resource);
			LogicObject.Resource = null;
		}
	}
}
