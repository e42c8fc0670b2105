/*
 * Shows an emotion for a limited time by driving the ForceHide flag of IHud. Express clears the
 * flag and starts a Timer on realtimeSinceStartup. Update sets the flag again once the end time
 * has passed, after which the IHud LateUpdate hides Container.
 */
namespace UIBase.NHud
{
  /// <summary>
  /// エモーションを表示する時間を制御するクラス
  /// </summary>
  public class EmotionIcon : IHud
  {
    /// <summary>アニメID</summary>
    public enum eType
    {
      aggro,

    }

    /// <summary>
    /// 指定した秒数の間、指定したエモーションを表示する
    /// </summary>
    public void Express( eType emotion, float timeLength )
    {
      // Each call replaces the timer, so a second call restarts the countdown. Express at 10.0 for
      // 3 seconds hides on the first frame after 13.0. Real time is used, so Time.timeScale does
      // not slow the countdown.
      ForceHide	= false;
      timer		= null;
      timer	= new Timer( UnityEngine.Time.realtimeSinceStartup, timeLength );
    }
    private void Update()
    {
      if( timer == null )
        return;
      if( UnityEngine.Time.realtimeSinceStartup > timer.EndTime )
      {
        ForceHide	= true;
        timer		= null;
      }
    }

    #region -定義
    class Timer
    {
      public Timer( float startTime, float timeLength )
      {
        this.endTime = startTime + timeLength;
      }
      public float EndTime
      {
        get {return this.endTime;}
      }
      float   startTime;
      float   endTime;
    }
    #endregion

    public UIBase.NComponent.CUISpriteAnim AggroAnim;
    Timer timer;
  }
}
