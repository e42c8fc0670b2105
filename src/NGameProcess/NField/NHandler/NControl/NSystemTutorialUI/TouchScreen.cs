/*
 * Advances the system tutorial when the screen is touched. OnUp ignores touches while the skip
 * popup is open, while TouchLock is held or while the page is Pending, and closes the UI when
 * there is no active page; otherwise it takes the lock and starts Routine on the tutorial's
 * MonoBehaviour. Routine runs the page's touch strategy and waits for Pending to clear. It then
 * either builds the next page or, on the last page, hides the UI, plays the clear sound and
 * effect, and completes the subject.
 */
using System;
using System.Collections;
using NGameProcess.NField.NFunction.NStrategy.NSystemTutorial;
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NHandler.NControl.NSystemTutorialUI
{
  public class TouchScreen : NBase.NObject.IHandler
  {
    #region Private Properties
    /// <summary>
    /// Set in OnUp and cleared in Routine when it finds no active page or moves to the next page,
    /// so repeated touches in between start no second Routine on this instance.
    /// </summary>
    private bool TouchLock { get; set; }
    #endregion Private Properties

    #region IHandler

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

      NGameObject.NObject.NField.SystemTutorial systemTutorial
        = field.SystemTutorial;

      if (null != field.SystemTutorialSkipPopup)
      {
        return;
      }

      if (null == systemTutorial.ActiveSubject
        || null == systemTutorial.ActiveSubject.Page)
      {
        NGameProcess.NField.NFunction.SystemTutorial.CloseUI();
        return;
      }

      if (true == this.TouchLock)
      {
        return;
      }

      if (true == systemTutorial.ActiveSubject.Page.Pending)
      {
        return;
      }

      this.TouchLock = true;
      systemTutorial.MonoBehaviour.StartCoroutine(Routine());
    }

    #endregion IHandler

    #region Private Methods

    private IEnumerator Routine()
    {
      NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NObject.NField.SystemTutorial systemTutorial = scene.SystemTutorial;

      if (null == systemTutorial.ActiveSubject
        || null == systemTutorial.ActiveSubject.Page)
      {
        this.TouchLock = false;
        NGameProcess.NField.NFunction.SystemTutorial.CloseUI();
        yield break;
      }

      ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Flyweight curPage =
        systemTutorial.ActiveSubject.Page.Flyweight;

      if (false == curPage.Touch.Null)
      {
        try
        {
          IStrategy strategy = curPage.Touch.Command.Value as IStrategy;
          strategy.Execute(curPage.Touch.Args.Value);
        }
        catch (Exception ex)
        {
          // An exception, including the NullReferenceException from a command that isn't an
          // IStrategy, is logged and Pending is cleared so the wait loop below can end.
          Crittercism.LogHandledException(ex);
          UnityEngine.Debug.Log(ex.StackTrace);
          
          systemTutorial.ActiveSubject.Page.Pending = false;
        }
      }

      while (true == systemTutorial.ActiveSubject.Page.Pending)
      {
        yield return null;
      }

      if (null != curPage.Next)
      {
        // The lock is released before BuildPage so the next page accepts touches.
        this.TouchLock = false;
        NGameProcess.NField.NFunction.SystemTutorial.BuildPage(curPage.Next);
        yield break;
      }
      else
      {
        NGameProcess.NField.NFunction.SystemTutorial.HideUI();

        if (null != systemTutorial.ClearEffectFlyweight)
        {
          if (null != systemTutorial.ClearEffectFlyweight.SoundAsset)
          {
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(
              systemTutorial.ClearEffectFlyweight.SoundAsset, "SystemTutorialClear", 1000);
          }

          NBase.NObject.NFlyweight.Asset effectAsset =
            NGameProcess.NField.NFunction.SystemTutorial.GetEffectVisualAsset(
              systemTutorial.ClearEffectFlyweight);

          if (null != effectAsset)
          {
            // Loads the clear effect under the tutorial's GameObject; once the load completes, it
            // is reparented to the tutorial UI control with zero position, unit scale and the
            // UIMain layer.
            NBase.NObject.Resource.GameObject effectObject
              = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                effectAsset, systemTutorial.GameObject, null, null, false, 1000, false);

            while (false == effectObject.Completed)
            {
              yield return null;
            }

            effectObject.Value.transform.parent
              = scene.SystemTutorialUI.Control.gameObject.transform;
            effectObject.Value.transform.localPosition = UnityEngine.Vector3.zero;
            effectObject.Value.transform.localScale = UnityEngine.Vector3.one;
            effectObject.Value.layer
              = NGameObject.NObject.NField.Layer.UIMain;

            EzPackedSprite sprite = effectObject.Value.GetComponent<EzPackedSprite>();
            if (null != sprite)
            {
              if (false == sprite.IsAnimating())
              {
                sprite.PlayAnim(0);
              }

              UIWidget targetWidget = scene.SystemTutorialUI.Control.Mask.
                GetComponentInChildren<UIWidget>(true);
              if (null != targetWidget)
              {
                // The observer ties the sprite to the first UIWidget found under the mask,
                // including inactive children, with the argument 1.
                UIBase.NUtility.RenderQueueObserver renderQueueObserver
                  = sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
                renderQueueObserver.Observe(targetWidget, 1);
              }

              // The subject is completed only after the animation stops and the effect is
              // unloaded; without a sprite component the effect is unloaded at once.
              while (true == sprite.IsAnimating())
              {
                yield return null;
              }
            }

            NBase.NProcess.NPerform.Resource.Unload(effectObject);
          }
        }

        NGameProcess.NField.NFunction.SystemTutorial.CompleteActiveSubject();
      }
    }
    #endregion Private Methods
  }
}
