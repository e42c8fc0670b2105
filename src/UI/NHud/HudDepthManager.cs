//!
//  @file HudDepthManager.cs
//
using System.Collections.Generic;

using UIBase.NHud;

namespace UI.NHud
{
  /// <summary>
  /// Keeps every added HUD in one list. Each LateUpdate it updates their visibility and places them
  /// on screen, using the list index as z, so HUD added later sit at a larger z.
  /// </summary>
  public class HudDepthManager : UnityEngine.MonoBehaviour
  {
    /// <summary>
    /// Raises the depth of every UIWidget under the HUD by the number of HUD already held: with two
    /// held, a widget at depth 5 becomes 7. The object must carry an IHud component.
    /// </summary>
    public void Add(UnityEngine.GameObject hudObject)
    {
      UIBase.NHud.IHud hudComponent = hudObject.GetComponent<UIBase.NHud.IHud>();
      UIWidget[] widgetArray = hudComponent.GetComponentsInChildren<UIWidget>();
      for (int i = 0; i < widgetArray.Length; i++)
      {
        widgetArray[i].depth += listHud.Count;
      }
      this.listHud.Add(hudComponent);
    }
    public void Clear()
    {
      this.listHud.Clear();
    }

    public void LateUpdate()
    {
      // Walks from the end, so removing the current destroyed entry does not move the entries not
      // yet visited.
      for (int i=this.listHud.Count-1; i>=0; --i)
      {
        UIBase.NHud.IHud hud = this.listHud[i];

        #region -無効対象はスキップ
        if (null == hud)
        {
          this.listHud.Remove(hud);
          continue;
        }
        if (null == hud.TargetObject)
          continue;
        #endregion

        if (hud.IsValidRange() == false)
        {
          hud.SetActive(false);
        }
        else if (hud.ForceHide == true) {
          hud.SetActive(false);
        }
        else {
          hud.SetActive(true);
        }

        // SetActive toggles Container, so this check reads the HUD's own object instead.
        if (hud.gameObject.activeSelf == false) {
          continue;
        }

        NGameObject.NObject.NField.Camera cameraNField  = NGameObject.NObject.Static.Instance.Field.Camera;
        UnityEngine.Vector3 screenSpace                 = hud.TargetObject.transform.position;
        // The target position plus offset goes to the game camera's viewport, then back to world
        // space through the UI main camera. Only x and y are kept; z becomes the list index.
        UnityEngine.Vector3 offsetScreenSpace           = cameraNField.GameCamera.WorldToViewportPoint(hud.TargetObject.transform.position + hud._offset);
        UnityEngine.Vector3 uiSpace                     = UIBase.UIMain.Instance.CameraManager.MainCamera.ViewportToWorldPoint(offsetScreenSpace);

        screenSpace.x                                   = uiSpace.x;
        screenSpace.y                                   = uiSpace.y;
        screenSpace.z                                   = (float)i;

        hud.transform.position                          = screenSpace;
      }
    }
    private System.Collections.Generic.List<UIBase.NHud.IHud> listHud = new System.Collections.Generic.List<UIBase.NHud.IHud>();
  }

}
