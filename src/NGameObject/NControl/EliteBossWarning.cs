/*
 * Plays the elite boss warning overlay with three textures whose Transform curves are rebuilt from
 * a caller-given size on each show. ShowCloseEffect plays the left and right slides at once.
 * ShowOpenEffect arms a sequence that LateUpdate drives with real time: after the delay it plays a
 * sound and the bottom-left slide. Once that slide stops, it fires the stored destroy callback.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using NBase.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteBossWarning : IControl
    {
        public CUIAnimation LeftAnim;
        public CUIAnimation RightAnim;
        public CUIAnimation BottomLeftAnim;

        public CUITexture LeftTexture;
        public CUITexture RightTexture;
        public CUITexture BottomLeftTexture;

        bool isPlayOpenAnim;
        bool isDelayOpenAnim;
        float openStartTime;
        float delayTime;

        public delegate void CallbackDestroy ();
        public CallbackDestroy destroyCallback;
        Vector2 moveSize = Vector2.zero;

        public override void SetBackButton()
        {
        }

        /// <summary>
        /// Curves are cleared before being set, so repeated shows never stack. Example, size (400,
        /// 300): left and right become 400x300 and move 400 or -400 on x over 0.9 s. Bottom-left
        /// becomes 880x660 and slides from (880, 660) to (0, 0) over 0.3 s.
        /// </summary>
        void PrepareAnimation(Vector2 size)
        {
            moveSize = size;
            LeftTexture.Texture.SetDimensions((int)size.x, (int)size.y);
            RightTexture.Texture.SetDimensions((int)size.x, (int)size.y);
            BottomLeftTexture.Texture.SetDimensions((int)(size.x * 2.2f) , (int)(size.y * 2.2f));
            
            LeftAnim.Anim.clip.ClearCurves();
            RightAnim.Anim.clip.ClearCurves();
            BottomLeftAnim.Anim.clip.ClearCurves();

            LeftAnim.Anim.clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, 0, 0.9f, moveSize.x));
            RightAnim.Anim.clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear (0, 0, 0.9f, -moveSize.x));
            BottomLeftAnim.Anim.clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, moveSize.x * 2.2f, 0.3f, 0 ));
            BottomLeftAnim.Anim.clip.SetCurve(string.Empty, typeof (Transform), "localPosition.y", AnimationCurve.Linear (0, moveSize.y * 2.2f, 0.3f , 0));

			LeftAnim.Reset ();
            RightAnim.Reset();
            // Jumps bottom-left to the clip's end, where its curves place it at (0, 0).
            BottomLeftAnim.SetFrame(BottomLeftAnim.Anim.clip.length);
        }

        public void ShowCloseEffect (Vector2 size)
        {
			PrepareAnimation(size);

			NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_Flow1", true);
			NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

			// Cancels a pending open sequence, so LateUpdate stops and its callback is never
			// fired.
			isPlayOpenAnim = false;
			destroyCallback = null;

			LeftAnim.Play (false);
			RightAnim.Play (false);
            BottomLeftAnim.SetFrame(BottomLeftAnim.Anim.clip.length);
        }

        public void ShowOpenEffect(CallbackDestroy destroyCallback, float delayTime, Vector2 size)
        {
			PrepareAnimation(size);

			isPlayOpenAnim = true;
			isDelayOpenAnim = true;

			// realtimeSinceStartup ignores Time.timeScale, so the delay elapses even at time scale
			// 0.
			openStartTime = UnityEngine.Time.realtimeSinceStartup;
			this.delayTime = delayTime;
			this.destroyCallback = destroyCallback;

			BottomLeftAnim.transform.localPosition = new Vector3 (moveSize.x, moveSize.y);

			BottomLeftAnim.SetFrame (0);
        }

        void LateUpdate()
		{
			if (false == isPlayOpenAnim)
				return;

			// Until the delay passes, neither branch runs. With delayTime 1.5, the first
			// LateUpdate more than 1.5 s after ShowOpenEffect starts the slide.
			if (isDelayOpenAnim && (UnityEngine.Time.realtimeSinceStartup - openStartTime) > delayTime)
			{
				NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/UI/Elite_Flow2", true);
				NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

				isDelayOpenAnim = false;
				LeftAnim.Reset ();
				RightAnim.Reset ();
				BottomLeftAnim.Play(false);
			}
			else if (false == isDelayOpenAnim)
			{
				// Clearing the flag and callback after the call makes the callback fire only once.
				if (BottomLeftAnim.Anim.isPlaying == false)
				{
					destroyCallback ();
					isPlayOpenAnim = false;
					destroyCallback = null;
				}
			}
		}
    }
}
