/*
 * Loads a navigation goal marker prefab asynchronously under a parent object, then applies name
 * plate visibility and an attach target to it once it exists. LogicObject's public methods only
 * store settings and raise isDirty. The nested Component's Update pushes them onto the loaded
 * prefab's NavigationGoal on a later frame, and its OnDestroy unloads the resource.
 */
using NBase;
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject.NField;
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace UIBase.NHud
{
    public class NavigationGoal : IHud
	{
		public GameObject Icon;
		public GameObject PortalNamePlate;

		public class LogicObject : ALogicObject
		{
			private LogicObject()
			{

			}

			public LogicObject(string path, GameObject parent)
			{
				ALogicObjectComponent2<LogicObject>.Combine<Component>(parent, this, "NavigationGoalLogicObject");

				this.GameObject.transform.parent = parent.transform;
				this.GameObject.transform.localPosition = Vector3.zero;
				this.GameObject.transform.localScale = Vector3.one;

				var asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);

				// Settings made before the load finishes stay in the fields below, and
				// Component.Update applies them once resource.Value is set.
				this.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset, null, this.OnLoadSuccess, null, false, 1000u, false);
			}

			public void EnableNamePlate(bool enable)
			{
				this.enableNamePlate = enable;
				this.isDirty = true;
			}

			public void Attach(GameObject attachTarget, Vector3 attachOffset)
			{
				this.attachTarget = attachTarget;
				this.attachOffset = attachOffset;
				this.isDirty = true;
			}

			private void OnLoadSuccess(Resource.GameObject resource)
			{
				resource.Value.transform.parent = this.GameObject.transform;
				resource.Value.transform.localScale = Vector3.one;

				// Layers change from this.GameObject downward, so the loaded child, parented just
				// above, also moves to UIMain.
				NGameObject.NObject.NField.Layer.ChangeLayersRecursively(this.GameObject.transform, Layer.UIMain);
			}

			private class Component : ALogicObjectComponent2<LogicObject>
			{
				public override void OnDestroy()
				{
					if (this.LogicObject == null)
					{
						return;
					}

					if (this.LogicObject.resource != null)
					{
						NBase.NProcess.NPerform.Resource.Unload(this.LogicObject.resource);
						this.LogicObject.resource = null;
					}
				}

				public override void Update()
				{
					if (this.LogicObject == null)
					{
						return;
					}

					if (!this.LogicObject.isDirty)
					{
						return;
					}

					// Until the prefab has loaded, this returns with isDirty still set, so pending
					// settings are retried each frame.
					if (null == this.LogicObject.resource.Value)
					{
						return;
					}

					var navigationGoal = this.LogicObject.resource.Value.GetComponent<NavigationGoal>();
					navigationGoal.PortalNamePlate.SetActive(this.LogicObject.enableNamePlate);
					if (this.LogicObject.attachTarget != null)
					{
						navigationGoal.Attach(this.LogicObject.attachTarget, this.LogicObject.attachOffset);
					}
					navigationGoal.gameObject.SetActive(true);

					// Clearing the target makes each Attach call apply only once, while the name
					// plate state is reapplied on every dirty pass.
					this.LogicObject.attachTarget = null;
					this.LogicObject.isDirty = false;
				}
			}

			private Resource.GameObject resource;
			private bool isDirty = false;
			private bool enableNamePlate = false;
			private GameObject attachTarget = null;
			private Vector3 attachOffset = Vector3.zero;
		}
	}
}
