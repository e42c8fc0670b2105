/*
 * Drives screen post-processing effects keyed by effect type. PostFx creates or reuses one IPostFx
 * component per type on its own GameObject, records optional auto-leave timing, and ticks each
 * effect from its own Update. When an effect finishes fading out it calls back into PostFx, which
 * queues its key. LateUpdate then destroys that component, drops the entry, and disables PostFx
 * once none are left so its updates stop. PostFxGray is one such effect: a timed fade-in, hold and
 * fade-out whose Value scales a grayscale blit in OnRenderImage. Each public entry point does
 * nothing when the device lacks image-effect support.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.Fx
{
    public class PostFx : MonoBehaviour
    {
        /// <summary>
        /// At most one entry per effect type; entering a type that is already present reuses its
        /// entry and its component.
        /// </summary>
        private Dictionary<IPostFx.EPostFx, PostItem> PostFxItemDic = new Dictionary<IPostFx.EPostFx, PostItem>();
        /// <summary>
        /// Keys of effects that have finished. They are filled through the finish callback, often
        /// while Update is enumerating PostFxItemDic, and emptied in LateUpdate so the dictionary
        /// is not changed mid-enumeration.
        /// </summary>
        private List<IPostFx.EPostFx> PostFxItemReleaseList = new List<IPostFx.EPostFx>();

        /// <summary>
        /// Ends every effect at once, with no fade, releasing each one's material and texture.
        /// </summary>
        private void OnDestroy()
        {
            if (null != PostFxItemDic)
            {
                var iter = PostFxItemDic.GetEnumerator();
                while (iter.MoveNext())
                {
                    var item = iter.Current.Value;
                    if (null == item)
                        continue;
                    if (null == item.postFx)
                        continue;

                    // With its default argument OnFinished also fires the finish callback, which
                    // only appends to the release list; the entries themselves go with the Clear
                    // below.
                    item.postFx.OnFinished();
                }
                PostFxItemDic.Clear();
            }
        }

        private void Update()
        {
            if (null == PostFxItemDic)
                return;

            var iter = PostFxItemDic.GetEnumerator();
            while (iter.MoveNext())
            {
                var item = iter.Current.Value;
                if (null == item)
                    continue;
                if (null == item.postFx)
                    continue;

                // 자동 제거...
                if (item.autoLifeTimeEnable)
                {
                    // IsPlaying turns true only once the fade-in reaches its hold phase, so the
                    // lifetime counts from then. For example, autoTime 3 with fadeTime 0.5 starts
                    // the leave about 3.5 s after OnEnter.
                    if (item.postFx.IsPlaying)
                    {
                        item.autoLifeTimeCur += Time.deltaTime;
                        if (item.autoLifeTimeCur >= item.autoLifeTime)
                        {
                            // Cleared first so the leave starts once. The effect then fades over
                            // fadeTimeLeave, which starts at 1 second, and its Update is skipped
                            // for this frame.
                            item.autoLifeTimeEnable = false;
                            OnLeave(iter.Current.Key, item.fadeTimeLeave);
                            continue;
                        }
                    }
                }

                // Advances the effect's fade; an effect that ends here fires
                // OnPostFxItemDicRemove, which only queues its key.
                item.postFx.Update();
            }
        }

        private void LateUpdate()
        {
            if (PostFxItemReleaseList == null)
                return;
            if (null == PostFxItemDic)
                return;

            for (int i = 0; i < PostFxItemReleaseList.Count; i++)
            {
                var eth = PostFxItemReleaseList[i];
                if (!PostFxItemDic.ContainsKey(eth))
                    continue;

                var item = PostFxItemDic[eth];
                if (null != item)
                {
                    if (null != item.postFx)
                    {
                        // Removes the effect component from the GameObject immediately, so a later
                        // OnEnter for the same type adds a new one.
                        GameObject.DestroyImmediate(item.postFx);
                    }
                }

                PostFxItemDic.Remove(eth);
            }

            PostFxItemReleaseList.Clear();

            // Disabling stops Update and LateUpdate until an OnEnter sets enabled again.
            if (PostFxItemDic.Count == 0)
            {
                this.enabled = false;
            }
        }

        /// <summary>
        /// Per-effect bookkeeping for the auto-leave timer: autoLifeTimeCur accumulates seconds
        /// while the effect plays and calls OnLeave once it reaches autoLifeTime.
        /// </summary>
        private class PostItem
        {
            public IPostFx postFx = null;
            
            public bool autoLifeTimeEnable = false;
            public float autoLifeTime = 0f;
            public float autoLifeTimeCur = 0f;
            public float fadeTimeLeave = 1f;
        }

        public void OnEnter(IPostFx.EPostFx ePostFx, float fadeTime, bool auto = false, float autoTime = 0f)
        {
            if (!IsSupportsImageEffects)
                return;

            // Types other than Gray and Mask, including None, fall through both checks and are
            // ignored.
            if (IPostFx.EPostFx.Gray == ePostFx)
            {
                OnEnterGray(fadeTime, auto, autoTime);
            }
            if (IPostFx.EPostFx.Mask == ePostFx)
            {
                // Mask is entered with a fixed texture resource path; call OnEnterMask directly to
                // pass another.
                OnEnterMask(fadeTime, "DynamicTexture/PostFx/PostFx_Test", auto, autoTime);
            }
        }

        public void OnEnterGray(float fadeTime, bool auto = false, float autoTime = 0f)
        {
            if (!IsSupportsImageEffects)
                return;

            PostItem item = null;
            var fx = IPostFx.EPostFx.Gray;
            if (!PostFxItemDic.ContainsKey(fx))
            {
                item = new PostItem();
                PostFxItemDic.Add(fx, item);
            }
            else
            {
                item = PostFxItemDic[fx];
            }

            // Re-entering restarts the auto-leave timer from zero, even for an effect already on
            // screen.
            item.autoLifeTimeEnable = auto;
            item.autoLifeTime = autoTime;
            item.autoLifeTimeCur = 0f;

            item.postFx = this.GetComponent<PostFxGray>();
            if (null == item.postFx)
            {
                item.postFx = this.gameObject.AddComponent<PostFxGray>();
            }

            // PostFxGray.OnEnter first resets the component without firing its callback, so a
            // re-entered effect is not queued for removal; the callback passed here is what later
            // queues it.
            item.postFx.OnEnter(fadeTime, OnPostFxItemDicRemove);
            // Re-enables PostFx in case LateUpdate disabled it after the last effect was released.
            if (!this.enabled)
            {
                this.enabled = true;
            }
        }

        public void OnEnterMask(float fadeTime, string texturePath, bool auto = false, float autoTime = 0f)
        {
            if (!IsSupportsImageEffects)
                return;

            // A null or empty path adds no entry.
            if (string.IsNullOrEmpty(texturePath))
                return;

            PostItem item = null;
            var fx = IPostFx.EPostFx.Mask;
            if (!PostFxItemDic.ContainsKey(fx))
            {
                item = new PostItem();
                PostFxItemDic.Add(fx, item);
            }
            else
            {
                item = PostFxItemDic[fx];
            }

            item.autoLifeTimeEnable = auto;
            item.autoLifeTime = autoTime;
            item.autoLifeTimeCur = 0f;

            item.postFx = this.GetComponent<PostFxMask>();
            if (null == item.postFx)
            {
                item.postFx = this.gameObject.AddComponent<PostFxMask>();
            }

            item.postFx.OnEnter(fadeTime, OnPostFxItemDicRemove);
            item.postFx.SetTextureResources(texturePath);
            if (!this.enabled)
            {
                this.enabled = true;
            }
        }

        public void OnLeave(IPostFx.EPostFx ePostFx, float fadeTime)
        {
            if (!IsSupportsImageEffects)
                return;

            // Unknown types are ignored; the entry stays in the dictionary until the effect
            // reports that it has finished fading out.
            if (!PostFxItemDic.ContainsKey(ePostFx))
                return;

            var item = PostFxItemDic[ePostFx];
            if (null != item)
            {
                if (null != item.postFx)
                {
                    item.postFx.OnLeave(fadeTime);
                }
            }
        }

        /// <summary>
        /// Starts a fade-out on every current effect; each is removed on its own as it finishes.
        /// </summary>
        public void OnLeaveAll(float fadeTime)
        {
            if (!IsSupportsImageEffects)
                return;

            var iter = PostFxItemDic.GetEnumerator();
            while (iter.MoveNext())
            {
                var item = iter.Current.Value;
                if (null == item)
                    continue;
                if (null == item.postFx)
                    continue;

                item.postFx.OnLeave(fadeTime);
            }
        }

        public void OnPostFxItemDicRemove(IPostFx.EPostFx ePostFx)
        {
            if (null == PostFxItemReleaseList)
                return;

            // A key already queued is not added again, so LateUpdate destroys each component at
            // most once per pass.
            if (PostFxItemReleaseList.Contains(ePostFx))
                return;

            PostFxItemReleaseList.Add(ePostFx);
        }

        private bool IsSupportsImageEffects { get { return SystemInfo.supportsImageEffects; } }
    }

    /// <summary>
    /// Base for a single screen effect. It holds the effect's type, its current strength Value, the
    /// material and texture it owns, and the callback PostFx uses to learn that the effect has
    /// ended.
    /// </summary>
    public abstract class IPostFx : MonoBehaviour
    {
        public enum EPostFx
        {
            None = 0,
            Gray = 1,
            Mask = 2,
        }

        public EPostFx PostFxType { get; protected set; }
        public float Value { get; protected set; }
        public Material Mtrl { get; protected set; }
        public NBase.NObject.Resource.Texture Texture { get; protected set; }

        // Play 중이거나 정지 중인 모든 상태 ( 알파값이 0보다 클때...)
        public bool IsPlaying { get; protected set; }

        public delegate void OnFinishedDelegate(EPostFx ePostFx);
        /// <summary>
        /// Receives PostFxType when OnFinished runs with onFinishedRun true.
        /// </summary>
        public OnFinishedDelegate OnFinishedDelegates;

        public abstract bool OnEnter(float fadeTime = 0f, OnFinishedDelegate OnFinishedDelegates = null);
        public abstract void Update();
        public abstract void OnLeave(float fadeTime = 0f);
        /// <summary>
        /// Releases the owned material and texture and zeroes Value, so rendering falls back to a
        /// plain copy. Passing false resets without notifying the owner, which OnEnter uses when
        /// restarting.
        /// </summary>
        public virtual void OnFinished(bool onFinishedRun = true)
        {
            if (null != Mtrl)
            {
                GameObject.DestroyImmediate(Mtrl);
            }
            if (null != Texture)
                NBase.NProcess.NPerform.Resource.Unload(Texture);

            this.Mtrl = null;
            this.Value = 0f;
            this.Texture = null;

            this.IsPlaying = false;

            if (onFinishedRun && OnFinishedDelegates != null)
                OnFinishedDelegates(this.PostFxType);
        }

        public virtual void SetTextureResources(string path)
        {

        }

        protected Material CreateMaterial(string shaderName)
        {
            // Returns null when Shader.Find finds no shader by that name.
            var shader = Shader.Find(shaderName);
            if (null == shader)
                return null;

            // Create Material
            return new Material(shader);
        }
    }

    /// <summary>
    /// Grayscale effect whose State runs Enter, then Stand, then Leave once OnLeave is called, then
    /// Finished, and back to None after OnFinished.
    /// </summary>
    public class PostFxGray : IPostFx
    {
        private enum EState
        {
            None = 0,
            Enter,
            Stand,
            Leave,
            Finished,
        }
        private EState State { get; set; }
        private float FadeTime { get; set; } // 페이드 타임...
        private float FadeTimeCur { get; set; } // 페이드 타임...

        public override bool OnEnter(float fadeTime = 0f, OnFinishedDelegate OnFinishedDelegates = null)
        {
            // Drops any previous material and resets state without firing the callback, so
            // entering again restarts the fade-in from zero.
            OnFinished(false);

            this.PostFxType = EPostFx.Gray;
            this.Mtrl = CreateMaterial("MapleM/PostFx_Gray");
            // Without the shader, State stays None, so Update does nothing and the effect never
            // reports finishing.
            if (null == this.Mtrl)
                return false;

            this.State = EState.Enter;
            this.FadeTime = fadeTime;
            this.FadeTimeCur = 0f;
            this.IsPlaying = false;
            this.OnFinishedDelegates = OnFinishedDelegates;
            return true;
        }

        public override void Update()
        {
            if (State == EState.Enter)
            {
                FadeTimeCur += Time.deltaTime;
                if (FadeTimeCur >= FadeTime)
                    State = EState.Stand;
                // Value ramps from 0 to 1. With FadeTime 0.5 and 0.1 s frames it goes 0.2, 0.4,
                // 0.6, 0.8, 1. A FadeTime of 0 with a positive frame time gives positive infinity,
                // which Clamp01 turns into 1 on the first frame.
                var value = Mathf.Clamp01(FadeTimeCur / FadeTime);
                this.Value = value;
            }
            else if (State == EState.Stand)
            {
                // IsPlaying is set only here and cleared only by OnFinished, so it stays true
                // through the Leave fade.
                this.IsPlaying = true;
            }
            else if (State == EState.Leave)
            {
                FadeTimeCur += Time.deltaTime;
                if (FadeTimeCur >= FadeTime)
                    State = EState.Finished;
                // Falls from 1 to 0 however far the fade-in got, so leaving mid fade-in first
                // jumps to nearly full strength.
                var value = Mathf.Clamp01(1f - (FadeTimeCur / FadeTime));
                this.Value = value;
            }
            else if (State == EState.Finished)
            {
                // Runs one Update after Value reached 0, firing the finish callback and returning
                // State to None.
                OnFinished();
            }
            else
            {
            }
        }

        public override void OnLeave(float fadeTime = 0f)
        {
            // Replaces whatever phase is running; the fade-out always counts from zero.
            State = EState.Leave;
            FadeTime = fadeTime;
            FadeTimeCur = 0f;
        }

        public override void OnFinished(bool onFinishedRun = true)
        {
            base.OnFinished(onFinishedRun);

            State = EState.None;
            FadeTime = 0f;
            FadeTimeCur = 0f;
        }

        // 화면 출력...
        private void OnRenderImage(RenderTexture scr, RenderTexture dest)
        {
            // With Value 0 or no material, the frame is copied unchanged, so a faded-out effect
            // leaves the image as it is.
            if (null != Mtrl && 0f < Value)
            {
                Mtrl.SetFloat("_Value", Value);
                Graphics.Blit(scr, dest, Mtrl);
            }
            else
            {
                Graphics.Blit(scr, dest);
            }
        }
    }
}
