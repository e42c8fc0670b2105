/*
 * Base for HUD parts that follow a game object on screen. Attach sets the target and offset. Awake
 * caches the UI main camera and the transform, so UIMain must exist by then. Each LateUpdate hides
 * Container when the target is missing, outside IsValidRange or ForceHide is set. Otherwise it
 * converts target plus offset through the game camera's viewport into a point under the UI camera,
 * with z fixed at -0.01.
 */
#region -Includes
using UI.NHud;

#endregion

namespace UIBase.NHud
{
  /// <summary>
  /// HUD基底クラス
  /// </summary>
  public abstract class IHud : UnityEngine.MonoBehaviour
  {

    #region -Interface
    /// <summary>
    /// 強制的に表示させない場合はtrueを設定
    /// </summary>
    public bool ForceHide
    {
      get { return this._forceHide; }
      set { this._forceHide = value; }
    }

    /// <summary>
    /// HudがAttachしているゲームオブジェクト
    /// </summary>
    public UnityEngine.GameObject TargetObject
    {
      get { return this._target; }
    }

    /// <summary>
    /// 基準とするオブジェクトが表示可能な範囲かをチェック
    /// </summary>
    /// <returns>基準とするオブジェクトが未定義もしくは範囲外の場合はfalse</returns>
    public bool IsValidRange()
    {
      if (null == this._target)
        return false;

      NGameObject.NObject.Field field                 = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NObject.NField.Camera cameraNField  = NGameObject.NObject.Static.Instance.Field.Camera;
      UnityEngine.Vector3 viewportPosition            = cameraNField.GameCamera.WorldToViewportPoint(this._target.transform.position + this._offset);

      // A negative viewport z means the point is behind the game camera.
      if (viewportPosition.z < 0.0f)
      {
        return false;
      }
      // Accepts x and y from -1 to 1, which is wider than the visible 0..1. A point up to one
      // screen past the left or bottom edge still counts as in range, while an x of 1.2 does not.
      if (viewportPosition.x < -1.0f || viewportPosition.x > 1.0f)
      {
        return false;
      }
      if (viewportPosition.y < -1.0f || viewportPosition.y > 1.0f)
      {
        return false;
      }
      return true;
    }
    void Awake()
    {
      this._targetCamera    = UIBase.UIMain.Instance.CameraManager.MainCamera;
      // This protected field named transform hides the inherited one; it is set here and used by
      // LateUpdate.
      this.transform        = this.gameObject.transform;
    }

    /// <summary>
    /// 毎フレーム呼ばれる更新処理の登録
    /// </summary>
    public void LateUpdate()
    {
      #region -HUD表示可否更新
      if (this.IsValidRange() == false)
      {
        this.SetActive(false);
      }
      else if (this._forceHide == true)
      {
		this.SetActive( false );
      }
      else
      {
        this.SetActive(true);
      }

      if( null == this._target ) // SetActive()_target呼び出し後に破棄された可能性がある
        return;
      if (this.gameObject.activeSelf == false)
      {
        return;
      }
      #endregion

      #region -HudをAttachColliderに対応した座標に設定
      NGameObject.NObject.NField.Camera cameraNField  = NGameObject.NObject.Static.Instance.Field.Camera;

      // HUD - UICameraに対応したローカル座標 : World座標変換できない仕様のため、フレーム毎に再計算
      this.position               = this._target.transform.position;
      // The target's world position plus offset becomes a game-camera viewport point, then a world
      // point through the cached UI camera.
      UnityEngine.Vector3 viewport= cameraNField.GameCamera.WorldToViewportPoint(this._target.transform.position + this._offset);
	  this.position               = this._targetCamera.ViewportToWorldPoint( viewport );

      this.position.z             = -0.01f;
      this.transform.position     = this.position;
      #endregion
    }

    /// <summary>
    /// キャッシュ済みノード（Container)を参照し、isActiveがfalseの場合に
    /// Hudオブジェクトを非表示状態に遷移させる
    /// </summary>
    public void SetActive(bool isActive)
    {
      // Calls Container.SetActive only when the wanted state differs from activeInHierarchy. If a
      // parent is inactive, SetActive(true) is repeated on every call.
      if (!isActive == this.Container.activeInHierarchy) this.Container.SetActive(isActive);
    }

    /// <summary>
    /// 基準とするオブジェクトと表示パーツのアタッチ
    /// </summary>
    public void Attach(UnityEngine.GameObject target, UnityEngine.Vector3 offset)
    {
      // Takes effect on the next LateUpdate. A null target makes IsValidRange false, which hides
      // Container.
      this._target               = target;
      this._offset               = offset;
    }
#endregion

    /// <summary>
    /// 公開したくない変数はHud継承クラス固有の変数として扱いたいためここにおいておく
    /// </summary>
    public UnityEngine.GameObject Container;
    protected UnityEngine.Camera _targetCamera;
    protected UnityEngine.GameObject _target;
    /// <summary>
    /// Public, and also read by HudDepthManager when it places the HUD.
    /// </summary>
    public UnityEngine.Vector3 _offset;
    protected bool _forceHide;
    protected UnityEngine.Transform transform;
    protected UnityEngine.Vector3 position = new UnityEngine.Vector3();
  }
}
