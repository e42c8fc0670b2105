/*
 * Arrow HUD driven by the nested LogicObject. Creating a LogicObject attaches a Component, places
 * its GameObject under the given parent and starts an asynchronous prefab load. OnLoadSuccess
 * parents the loaded arrow, moves it to the UIMain layer and wires its button handlers. Callers
 * set active state, target, angles, close button and description on the LogicObject at any time,
 * and Component.Update copies them onto the loaded HUD each frame. OnDestroy unloads the prefab.
 */
using NBase;
using NBase.NObject.NFlyweight;
using NGameProcess.NField.NHandler.NControl.NNavigation;
using UnityEngine;

namespace UIBase.NHud
{
  public class NavigationArrow : IHud
  {
    #region -Logic
    public class LogicObject : ALogicObject
    {
      //! Component
      class Component : NBase.ALogicObjectComponent2<LogicObject>
      {
        /// <summary>
        /// Unloads the prefab and drops the HUD reference when the component goes away.
        /// </summary>
        public override void OnDestroy()
        {
          if (this.LogicObject == null) {
            return;
          }

          NBase.NProcess.NPerform.Resource.Unload(this.LogicObject.resource);
          this.LogicObject.resource = null;
          this.LogicObject.hud = null;
        }
        public override void Update()
        {
          if (this.LogicObject == null) {
            return;
          }

          if (this.LogicObject.resource == null) {
            return;
          }

          NavigationArrow hud = this.LogicObject.hud;
          // Nothing is applied until OnLoadSuccess has set hud. Values set on the LogicObject
          // before then are kept and applied on the first frame after loading.
          if (null == hud) {
            return;
          }

          // State is copied onto the HUD every frame. isActive starts false, so the loaded arrow
          // stays off until SetActive(true) is called.
          hud.Arrow.transform.localEulerAngles = this.LogicObject.LocalEulerAngles;
          hud.Attach(this.LogicObject.attachTarget, this.LogicObject.attachOffset);
          if (hud.gameObject.activeSelf != this.LogicObject.isActive) {
            hud.gameObject.SetActive(this.LogicObject.isActive);
          }
          if (hud.CloseButton.gameObject.activeSelf != this.LogicObject.EnableCloseButton) {
            hud.CloseButton.gameObject.SetActive(this.LogicObject.EnableCloseButton);
          }

          #region -表示Descriptionの可否切り替え
          // The description and its background are hidden while the user's NavigateWorld flag is
          // on or quest navigation is playing, and shown otherwise. Each object is switched only
          // when its state differs.
          if (Logic.Static.Entity.User.Property.Control.NavigateWorld) {
            if (hud.Description.gameObject.activeSelf) {
              hud.Description.gameObject.SetActive(false);
            }
            if (hud.DescriptionBackground.gameObject.activeSelf) {
              hud.DescriptionBackground.gameObject.SetActive(false);
            }
          }
          else if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
          {
            if (hud.Description.gameObject.activeSelf) {
              hud.Description.gameObject.SetActive(false);
            }
            if (hud.DescriptionBackground.gameObject.activeSelf) {
              hud.DescriptionBackground.gameObject.SetActive(false);
            }
          }
          else {
            if (!hud.Description.gameObject.activeSelf) {
              hud.Description.gameObject.SetActive(true);
            }
            if (!hud.DescriptionBackground.gameObject.activeSelf) {
              hud.DescriptionBackground.gameObject.SetActive(true);
            }
          }
          #endregion

          // A new Description is laid out once and then cleared. The label is emptied and set to
          // 30 by 30 before the text goes in, and the background takes the label width plus 10.
          // The close button sits 20 units right of the label's right edge, so a label at x 0 with
          // width 80 puts it at x 60.
          if (this.LogicObject.Description != null) {
            hud.Description.SetText(string.Empty, false);
            hud.Description.Label.width = 30;
            hud.Description.Label.height = 30;
            hud.Description.SetText(this.LogicObject.Description, true);
            hud.DescriptionBackground.Sprite.SetDimensions(hud.Description.Label.width + 10, hud.Description.Label.height);
            hud.CloseButton.transform.localPosition = new Vector3(
              hud.Description.gameObject.transform.localPosition.x + hud.Description.Label.width / 2 + 20f,
              hud.Description.gameObject.transform.localPosition.y,
              hud.Description.gameObject.transform.localPosition.z);
            this.LogicObject.Description = null;
          }
        }
      }

      bool isActive;
      public string Description { get; set; }
      UnityEngine.GameObject attachTarget;
      UnityEngine.Vector3 attachOffset;
      public UnityEngine.Vector3 LocalEulerAngles { get; set; }
      public bool EnableCloseButton { get; set; }
      NBase.NObject.Resource.GameObject resource;
      NavigationArrow hud;
      /// <summary>
      /// The parameterless constructor is private, so callers must give a path and a parent.
      /// </summary>
      private LogicObject() : base()
      {
      }
      public LogicObject(string path, UnityEngine.GameObject parent) : base()
      {
        #region -Give Component
        NBase.ALogicObjectComponent2<LogicObject>.Combine<Component>(parent, this, "NavigationArrowObject");
        #endregion

        // The logic GameObject sits under parent at its origin with unit scale, and the arrow
        // prefab is later loaded into it.
        this.GameObject.transform.parent = parent.transform;
        this.GameObject.transform.localPosition = Vector3.zero;
        this.GameObject.transform.localScale = Vector3.one;

        Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);

        // resource is stored at once, but hud stays null until OnLoadSuccess runs.
        this.resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset, null, this.OnLoadSuccess, null, false, 1000, false);
      }

      private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
      {
        resource.Value.transform.parent = this.GameObject.transform;
        resource.Value.transform.localScale = Vector3.one;

        // The layer change runs after parenting, so it also reaches the loaded arrow and its
        // children.
        NGameObject.NObject.NField.Layer.ChangeLayersRecursively(this.GameObject.transform, NGameObject.NObject.NField.Layer.UIMain);
        hud = resource.Value.GetComponent<NavigationArrow>();
        hud.SelectButton.Handler = new Select();
        hud.CloseButton.Handler = new Close();
      }

      /// <summary>
      /// テスト用、説明文の取得
      /// </summary>
      public string GetDescriptionString()
      {
        // Returns an empty string until loading finishes.
        if (null == this.hud) {
          return string.Empty;
        }

        return this.hud.Description.Label.text;
      }

      public void SetActive(bool isActive)
      {
        // SetActive and Attach only store values; Component.Update applies them.
        this.isActive = isActive;
      }

      public void Attach(UnityEngine.GameObject attachTarget, UnityEngine.Vector3 attachOffset)
      {
        this.attachTarget = attachTarget;
        this.attachOffset = attachOffset;
      }
    }
    #endregion

    public UIBase.NComponent.CUIButton SelectButton;
    public UIBase.NComponent.CUIButton CloseButton;
    public UnityEngine.GameObject Arrow;
    public UIBase.NComponent.CUISprite DescriptionBackground;
    public UIBase.NComponent.CUIText Description;
  }
}
