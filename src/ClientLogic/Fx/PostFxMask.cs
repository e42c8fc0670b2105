/*
 * Drives a full-screen mask effect through a small state machine: OnEnter makes the material and
 * waits, SetTextureResources loads the mask texture asynchronously, and the load callback starts
 * the fade-in. Update then ramps Value from 0 to 1 over FadeTime and holds at Stand until OnLeave.
 * It then ramps Value back to 0 and calls OnFinished(true), which returns the state to None. Each
 * rendered image passes through the material while Value is above zero. WaitingTexture stops a
 * texture that arrives after OnLeave or OnFinished from restarting the fade-in.
 */
using UnityEngine;


using NBase.NObject;
using NBase.NObject.NFlyweight;

using NBase.NProcess;

namespace ClientLogic.Fx
{
    public class PostFxMask : IPostFx
    {
        private enum EState : int
        {
            None = 0,
            Enter,
            Stand,
            Leave,
            Finished
        }
        public PostFxMask() { }
        
        private EState State { get; set; }
        private float FadeTime { get; set; }
        private float FadeTimeCur { get; set; }
        private bool WaitingTexture { get; set; }

        public override bool OnEnter(float fadeTime = 0.0f, IPostFx.OnFinishedDelegate OnFinishedDelegates = null)
        {
            // Resets any previous run without firing its finished callbacks, before the new
            // callbacks are stored.
            OnFinished(false);

            PostFxType = IPostFx.EPostFx.Mask;
            Mtrl = CreateMaterial("MapleM/PostFx_Mask");
            if (null == Mtrl)
                return false;

            State = EState.None;
            WaitingTexture = true;
            FadeTime = fadeTime;
            FadeTimeCur = 0.0f;
            IsPlaying = false;

            this.OnFinishedDelegates = OnFinishedDelegates;
            return true;
        }

        //====================================================================================================
        /// <summary>
        /// Update logic
        /// </summary>
        //====================================================================================================
        public override void Update()
        {
            // With FadeTime 0.5 and 0.2 s elapsed, Value is 0.4; with FadeTime 0, any positive
            // elapsed time divides to infinity, which Clamp01 turns into 1 on the first frame.
            if (EState.Enter == State)
            {
                FadeTimeCur += Time.deltaTime;
                if (FadeTimeCur >= FadeTime)
                    State = EState.Stand;

                float value = Mathf.Clamp01((FadeTimeCur) / FadeTime);
                Value = value;
            }
            else if (EState.Stand == State)
            {
                IsPlaying = true;
            }
            else if (EState.Leave == State)
            {
                // OnLeave reset FadeTimeCur, so this ramp starts from 1 and falls to 0 whatever
                // Value the Enter state had reached.
                FadeTimeCur += Time.deltaTime;
                if (FadeTimeCur >= FadeTime)
                    State = EState.Finished;

                float value = Mathf.Clamp01(1.0f - (FadeTimeCur) / FadeTime);
                Value = value;
            }
            else if (EState.Finished == State)
            {
                OnFinished(true);
            }
        }

        public override void OnLeave(float fadeTime = 0.0f)
        {
            State = EState.Leave;
            // Clearing this makes a texture load that is still in flight ignore its result.
            WaitingTexture = false;
            FadeTime = fadeTime;
            FadeTimeCur = 0.0f;
        }

        public override void OnFinished(bool onFinishedRun = true)
        {
            
            base.OnFinished(onFinishedRun);

            State = EState.None;
            WaitingTexture = false;
            FadeTime = 0.0f;
            FadeTimeCur = 0.0f;
        }

        void OnRenderImage(RenderTexture scr, RenderTexture dest)
        {
            // With a zero Value or no material, the image is copied unchanged so dest is still
            // filled.
            if (null != Mtrl && 0.0f < Value)
            {
                Mtrl.SetFloat("_Value", Value);
                Graphics.Blit(scr, dest, Mtrl);
            }
            else
                Graphics.Blit(scr, dest);
        }

        public override void SetTextureResources(string path)
        {
            // A missing asset ends the effect straight away with a zero-length fade.
            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
            if (null == asset)
            {
                OnLeave(0.0f);
                return;
            }

            Texture = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(asset, null, LoadTextureSuccess, LoadTextureFailure, 1000u);
        }

        private void LoadTextureSuccess(NBase.NObject.Resource.Texture resource)
        {
            if (!WaitingTexture)
                return;

            if (null == Mtrl)
            {
                OnLeave(0.0f);
                return;
            }

            Mtrl.SetTexture("_MaskTex", resource.Value);
            State = EState.Enter;
        }

        private void LoadTextureFailure(NBase.NObject.Resource.Texture resource, string error)
        {
            OnLeave(0.0f);
        }
    }
}
