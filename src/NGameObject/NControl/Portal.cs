/*
 * Places a warp portal in the field. Constructing a Portal.LogicObject attaches its Component to
 * the parent and names and positions the portal object. It then adds a Portal control, picks an
 * animation name, and starts an asynchronous load of the portal asset. OnLoadSuccess parents the
 * loaded object under the portal. Component.Update plays the pending animation once the loaded
 * object exists, and Component.OnDestroy unloads the resource.
 */
using System;
using System.Text;

using UnityEngine;

using EType = ClientLogic.Table.NFlyweight.NWorld.Warp.EType; using Flyweight = ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight;
using UIBase.NComponent;

using Swift.Infra;

using NBase.NObject;
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;
using NGameObject.NControl;

namespace NGameObject.NControl
{
    public class Portal : IControl
    {
        public override void SetBackButton()
        {
        }

        /// <summary>
        /// The new modifier hides an inherited member named LogicObject.
        /// </summary>
        public new class LogicObject : NBase.ALogicObject
        {
            #region Inner Class
            private class Component : NBase.ALogicObjectComponent2<LogicObject>
            {
                #region Constructor/Destructor
                public Component()
                {
                }
                #endregion

                #region Logic Event Process
                /// <summary>
                /// Unloads the resource and drops the reference; nothing happens if no LogicObject
                /// is attached.
                /// </summary>
                public override void OnDestroy()
                {
                    if (this.LogicObject == null)
                        return;

                    NBase.NProcess.NPerform.Resource.Unload(this.LogicObject.resource);
                    this.LogicObject.resource = null;
                }

                public override void Update()
                {
                    if (this.LogicObject == null)
                        return;

                    // animName acts as a one-shot request: null means there is nothing to play,
                    // and it is cleared after playing below.
                    if (null == this.LogicObject.animName)
                        return;

                    // Waits until the asynchronous load has produced an object; the request stays
                    // pending and is retried on later updates.
                    if (null == this.LogicObject.resource.Value)
                        return;

                    var cuiPackedSprite = this.LogicObject.resource.Value.AddComponent<CUIPackedSprite>();
                    cuiPackedSprite.Sprite = this.LogicObject.resource.Value.GetComponentInChildren<EzPackedSprite>();

                    cuiPackedSprite.PlayAnim(this.LogicObject.animName, null);
                    this.LogicObject.animName = null;
                }
                #endregion
            }
            #endregion

            #region Object Member
            /// <summary>
            /// Pending animation name, set by the constructor or PlayAnim and consumed by
            /// Component.Update.
            /// </summary>
            private string animName = null;

            private NBase.NObject.Resource.GameObject resource = null;
            #endregion

            #region Constructor/Destructor
            /// <summary>
            /// This constructor is private; the public constructor below is the one callable from
            /// outside.
            /// </summary>
            private LogicObject()
            {
            }

            public LogicObject(string path, UnityEngine.GameObject parent, Flyweight warpFlyweight, int x, float y)
            {
                Trace.Assert(null != warpFlyweight);

                // Combine runs first because the lines after it use this.GameObject.
                NBase.ALogicObjectComponent2<LogicObject>.Combine<Component>(parent, this, "PortalObject");

                // The object is named "Warp/<Code>/<Index>"; for example, Code 3 and Index 7 give
                // "Warp/3/7".
                StringBuilder objectName = new StringBuilder();
                objectName.Append("Warp/");
                objectName.Append(warpFlyweight.Code.Value);
                objectName.Append("/");
                objectName.Append(warpFlyweight.Index.Value);
                this.GameObject.name = objectName.ToString();

                // x is an int converted to float, and z is fixed at 200.
                this.GameObject.transform.position = new Vector3(x, y, 200f);

                this.GameObject.AddComponent<Portal>();

                // Other warp types play an animation named after their type. Portal and Portal_Red
                // become Portal when CanUsePortal allows the warp's Logic, and Portal_Red
                // otherwise.
                this.animName = warpFlyweight.Type.ToString();
                if (warpFlyweight.Type == EType.Portal || warpFlyweight.Type == EType.Portal_Red)
                {
                    bool isParame = false;
                    if (NGameProcess.NField.NFunction.Portal.CanUsePortal(warpFlyweight.Logic, out isParame))
                    { 
                        this.animName = EType.Portal.ToString();
                    }
                    else
                    {
                        this.animName = EType.Portal_Red.ToString();
                    }
                }

                Asset portalAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
                // OnLoadSuccess is the success callback; Update cannot play animName until
                // resource.Value is set.
                this.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(portalAsset, null, OnLoadSuccess, null, false, 1000u, false);
            }
            #endregion

            #region Event Process
            /// <summary>
            /// Only stores the name; the animation starts on the first Component.Update after the
            /// asset has loaded.
            /// </summary>
            public void PlayAnim(string animType)
            {
                this.animName = animType;
            }

            private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
            {
                // Parenting is skipped if the portal object is already gone.
                if (null == this.GameObject)
                    return;

                resource.Value.transform.parent = this.GameObject.transform;
                resource.Value.transform.localPosition = Vector3.zero;
            }
            #endregion
        }
    }
}
