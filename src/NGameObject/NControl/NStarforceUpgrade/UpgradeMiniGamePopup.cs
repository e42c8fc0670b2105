/*
 * Runs one round of the upgrade timing minigame. Initialize resets the cursor tweens, buttons and
 * effects, and sizes the lucky bar. Update waits for the start effect, then shows the moving
 * cursor and the active stop button while the countdown effect plays. When the countdown ends,
 * Update calls Stop itself. Stop freezes the cursor and judges success by whether the cursor lies
 * inside the lucky bar's collider. Update then waits out a pending delay and reports the result to
 * StarforceUpgrade.OnFinishUpgradeMiniGame, and Initialize must run before each round because it
 * clears the stop flag and the elapsed time.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 강화 미니게임 팝업 컨트롤입니다.
    /// </summary>
    public class UpgradeMiniGamePopup : MonoBehaviour
    {
        #region External

        /// <summary>
        /// 설명 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText Desc = null;

        /// <summary>
        /// 아이템 아이콘 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite ItemIcon = null;

        /// <summary>
        /// 미니 게임 정지 활성화 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton StopEnableButton = null;

        /// <summary>
        /// 미니 게임 정지 비활성화 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton StopDisableButton = null;

        /// <summary>
        /// 시작 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim StartEffect = null;

        /// <summary>
        /// 카운트 다운 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim CountDownEffect = null;

        /// <summary>
        /// 정지 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim StopEffect = null;

        /// <summary>
        /// 성공 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim LuckyEffect = null;

        /// <summary>
        /// 게이지바 표시줄 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim CursorEffect = null;

        /// <summary>
        /// 성공 구간을 보여주는 행운바 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite LuckyBar = null;

        /// <summary>
        /// 커서 이동 방식을 지정하는 노드를 얻거나 설정합니다.
        /// </summary>
        public TweenPosition CursorTweener = null;

        /// <summary>
        /// 커서이펙트 이동 방식을 지정하는 노드를 얻거나 설정합니다.
        /// </summary>
        public TweenPosition CursorEffectTweener = null;

        #endregion

        #region Member

        /// <summary>
        /// Set by Stop and cleared only by Initialize; while true, Update skips the countdown
        /// branch and only counts time toward the finish callback.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Seconds accumulated from frame deltaTime since Stop was called.
        /// </summary>
        private float stopElapse = 0.0f;

        #endregion

        #region Method
        /// <summary>
        /// luckyBarSize becomes both the sprite width and the collider's x size, so the hit area
        /// matches the drawn bar. tweenDuration goes to both tweeners, so the cursor and its effect
        /// move in step.
        /// </summary>
        public void Initialize(int luckyBarSize, float tweenDuration, string desc)
        {
            this.MinigameSuccess = false;
            this.stop = false;
            this.stopElapse = 0.0f;

            this.Desc.SetText(desc, false);

            // The factor is rewound and the object is placed at the tween's from position. The
            // cursor restarts at its start point and stays still until Update enables the tween.
            this.CursorTweener.tweenFactor = 0;
            this.CursorTweener.duration = tweenDuration;
            this.CursorTweener.enabled = false;
            this.CursorTweener.gameObject.transform.localPosition = this.CursorTweener.from;

            this.CursorEffectTweener.tweenFactor = 0;
            this.CursorEffectTweener.duration = tweenDuration;
            this.CursorEffectTweener.enabled = false;
            this.CursorEffectTweener.gameObject.transform.localPosition = this.CursorEffectTweener.from;

            // The cursor stays hidden until the countdown starts; Update uses its active state to
            // enable the tween only once.
            this.CursorTweener.gameObject.SetActive(false);

            // During the start effect only the disabled stop button shows, so the player cannot
            // stop before the cursor moves.
            this.StopDisableButton.gameObject.SetActive(true);
            this.StopEnableButton.gameObject.SetActive(false);

            this.StartEffect.Initialize();
            this.CountDownEffect.Initialize();
            this.StopEffect.Initialize();
            this.LuckyEffect.Initialize();
            this.CursorEffect.Initialize();

            this.StopEffect.gameObject.SetActive(false);
            this.LuckyEffect.gameObject.SetActive(false);
            this.CursorEffect.gameObject.SetActive(false);
            this.CountDownEffect.gameObject.SetActive(false);
            // Only the start effect is active; Update does nothing else until its IsFinished turns
            // true.
            this.StartEffect.gameObject.SetActive(true);

            this.LuckyBar.Sprite.width = luckyBarSize;
            BoxCollider LuckyBarBoxCollider = this.LuckyBar.GetComponent<BoxCollider>();

            // The sprite width is always set, but the collider is resized only when one is
            // present.
            if (null != LuckyBarBoxCollider)
            {
                LuckyBarBoxCollider.size = new Vector3(luckyBarSize, LuckyBarBoxCollider.size.y, LuckyBarBoxCollider.size.z);
            }
        }

        /// <summary>
        /// Stop
        /// </summary>
        public void Stop()
        {
            this.stop = true;

            // 커서 정지
            this.CursorTweener.enabled = false;

            if (this.CountDownEffect.gameObject.activeInHierarchy)
                this.CountDownEffect.gameObject.SetActive(false);

            // 정지 이펙트
            this.StopEffect.gameObject.SetActive(true);
            // The stop effect is drawn where the cursor froze.
            this.StopEffect.gameObject.transform.localPosition = this.CursorTweener.gameObject.transform.localPosition;

            // Stop버튼 비/활성화
            if (this.CursorEffect.gameObject.activeInHierarchy)
                this.CursorEffect.gameObject.SetActive(false);
            if (this.StopEnableButton.gameObject.activeInHierarchy)
                this.StopEnableButton.gameObject.SetActive(false);
            if (!this.StopDisableButton.gameObject.activeInHierarchy)
                this.StopDisableButton.gameObject.SetActive(true);

            //성공여부 판단

            this.MinigameSuccess = false;
            BoxCollider LuckyBarBoxCollider = this.LuckyBar.GetComponent<BoxCollider>();

            // The cursor's world position is tested against the collider's world bounds, so the x,
            // y and z extents must all contain it. For example, with luckyBarSize 100 and unit
            // scale, a cursor up to 50 units either side of the bar's centre on x counts as a hit.
            bool Success = LuckyBarBoxCollider.bounds.Contains(this.CursorTweener.gameObject.transform.position);

            if (Success)
            {
                this.MinigameSuccess = true;
                this.LuckyEffect.gameObject.SetActive(true);
                // The lucky effect takes only the cursor's x and keeps its own y and z.
                this.LuckyEffect.gameObject.transform.localPosition = new Vector3(this.CursorTweener.gameObject.transform.localPosition.x, this.LuckyEffect.gameObject.transform.localPosition.y, this.LuckyEffect.gameObject.transform.localPosition.z);
            }
        }
        #endregion

        #region MonoInherited

        [HideInInspector]
        private bool MinigameSuccess = false;

        [HideInInspector]
        private int MiniGameStopPendingTick = 1000; // 멈추고 난 이후 팝업이 내려갈때까지의 시간 (Default 1초:1000밀리초)

        public void Update()
        {
            if (this.stop)
            {
                // The delay is converted to seconds, for example 1000 becomes 1.0f.
                float StopPendingTick = this.MiniGameStopPendingTick / 1000f; //값을 초단위로 변경.
                // 정지 상태일 때 update 될 수 있는 소지 막기 위해서 stop값을 체크하여 firecallback을 한다.
                this.stopElapse += Time.deltaTime;

                // The comparison is strict, so with 1.0 s the callback fires on the first frame
                // where the accumulated time passes 1.0. The stop flag stays true, so this check
                // repeats on later frames until Initialize clears it.
                if (StopPendingTick < this.stopElapse)
                    NGameProcess.NField.NFunction.StarforceUpgrade.OnFinishUpgradeMiniGame(this.MinigameSuccess);
            }
            else
            {
                // Nothing else happens until the start effect has finished playing.
                if (!this.StartEffect.IsFinished)
                    return;

                //카운트 다운 동작 
                if (!this.CountDownEffect.IsFinished)
                {
                    // While the countdown plays, each object is switched on only if it is
                    // inactive, so the tweens are enabled once and not restarted every frame.
                    if (!this.CountDownEffect.gameObject.activeInHierarchy)
                        this.CountDownEffect.gameObject.SetActive(true);

                    if (!this.CursorTweener.gameObject.activeInHierarchy)
                    {
                        this.CursorTweener.gameObject.SetActive(true);
                        this.CursorTweener.enabled = true;
                    }

                    if (!this.CursorEffect.gameObject.activeInHierarchy)
                    {
                        this.CursorEffect.gameObject.SetActive(true);
                        this.CursorEffectTweener.enabled = true;
                    }

                    if (this.StopDisableButton.gameObject.activeInHierarchy)
                        this.StopDisableButton.gameObject.SetActive(false);
                    if (!this.StopEnableButton.gameObject.activeInHierarchy)
                        this.StopEnableButton.gameObject.SetActive(true);

                }
                else
                {
                    // The countdown ran out without the player stopping. The cursor and its effect
                    // are turned off, and Stop judges success from the cursor's last position.
                    if (!this.StopDisableButton.gameObject.activeInHierarchy)
                        this.StopDisableButton.gameObject.SetActive(true);
                    if (this.StopEnableButton.gameObject.activeInHierarchy)
                        this.StopEnableButton.gameObject.SetActive(false);
                    if (this.CursorEffect.gameObject.activeInHierarchy)
                        this.CursorEffect.gameObject.SetActive(false);
                    if (this.CursorTweener.enabled)
                        this.CursorTweener.enabled = false;

                    if (!this.stop)
                        this.Stop();

                }
            }
        }
        #endregion
    }
}
