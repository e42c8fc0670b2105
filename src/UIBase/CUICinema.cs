/*
 * Plays a slideshow of pages, one at a time, with each page fading in and out and showing its
 * speech lines one after another. Start hides every page group and speech text and queues them in
 * array order, then calls Play. Update advances the current page's clock while State is Play and
 * calls NextPlay when the page's time is up. When the page queue is empty, DestroyCinema stops
 * playback, fires onFinished at most once and closes through Cinema.Close. While playing, the
 * field's system message is kept hidden, and Stop shows it again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NTexture;
using NBase.NProcess.NPerform;
using NGameObject.NControl;


using NResource = NBase.NProcess.NPerform.Resource;

namespace UIBase
{
    namespace NComponent
    {
        public class CUICinema : MonoBehaviour
        {
            [Serializable]
            public class Speech
            {
                /// <summary>
                /// Seconds this speech has been on screen. It is advanced only by UpdateSpeech.
                /// </summary>
                [HideInInspector]
                public float LifeTimeCur = 0f;

                public CUIText Text;

                /// <summary>
                /// Seconds the speech stays visible before UpdateSpeech hides it and moves on to
                /// the next one.
                /// </summary>
                public float LifeTime = 1f;
            }

            [Serializable]
            public class Page
            {
                [HideInInspector]
                public float LifeTimeCur = 0f;

                [HideInInspector]
                public bool FadeOutStart = false;

                /// <summary>
                /// This field is not read by the code in this class.
                /// </summary>
                public string tag = string.Empty;

                public GameObject PageGroup;

                /// <summary>
                /// Table code for a texture loaded when the page starts. If it is non-empty, the
                /// page waits in a non-Play state until the load succeeds or fails.
                /// </summary>
                public string DynamicTextureCode = string.Empty;

                public Animation Ani;

                public UITexture Texture;

                /// <summary>
                /// These timings are measured on the page's own clock. For example, with LifeTime
                /// 3, FadeOutStartTime 2 and FadeOutTime 1, the fade-out starts at 2s and ends at
                /// 3s, when the next page is played.
                /// </summary>
                public float LifeTime = 3f;
                public float FadeInTime = 1f;
                public float FadeOutTime = 1f;
                public float FadeOutStartTime = 2f;

                public Speech[] Speechs;

                /// <summary>
                /// Filled once in Start, holding only the speeches that have a Text. Each dequeued
                /// speech becomes CurrentSpeech.
                /// </summary>
                [HideInInspector]
                public Queue<Speech> SpeechQueue = new Queue<Speech>();

                [HideInInspector]
                public Speech CurrentSpeech;

                [HideInInspector]
                public NBase.NObject.Resource.Texture ResTexture;
            }

            public delegate void OnFinished();

            public OnFinished onFinished;
            /// <summary>
            /// Guards OnFinishedFun so onFinished runs at most once, even though Stop can be
            /// reached both directly and through DestroyCinema.
            /// </summary>
            bool OnFinishedRun = false;

            Queue<Page> PagesQueue = new Queue<Page>();

			public UITexture BagGround;
            public Page[] Pages;

            Page CurrentPage;
			
            public enum EState
            {
                None = 0,
                Play,
                Stop,
            }

            /// <summary>
            /// Starts as None, so Update does nothing until Play or a texture load callback sets
            /// Play.
            /// </summary>
            EState State;
            public EState CurrentState
            {
                get
                {
                    return State;
                }
                set
                {
                    State = value;
                }
            }

            void Start()
            {
                OnFinishedRun = false;

				if( null != BagGround )
				{
					NGameObject.NControl.MainInterface MainInterface = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
					if( null != MainInterface )
					{
						// The background size is twice the absolute x of the bottom-left anchor by
						// twice the absolute y of the top-right anchor. For example, x -640 and y
						// 360 give 1280x720, which covers the screen when the anchors sit
						// symmetrically about the origin.
						Vector2 vRange = new Vector2( Mathf.Abs( MainInterface.LeftBottomAnchor.transform.localPosition.x * 2.0f ), Mathf.Abs( MainInterface.RightTopAnchor.transform.localPosition.y * 2.0f ) );
						BagGround.SetDimensions( (int)vRange.x, (int)vRange.y );
					}
				}

                for( int i = 0; i < Pages.Length; ++i )
                {
                    Page page = Pages[ i ];
                    // Null pages and speeches without a Text are skipped, so they never take a
                    // turn in playback.
                    if( null == page ) continue;

                    if( null != page.PageGroup )
                    {
                        page.PageGroup.SetActive( false );
                    }

                    for( int p = 0; p < page.Speechs.Length; ++p )
                    {
                        Speech speech = page.Speechs[ p ];
                        if( null == speech ) continue;
                        if( null == speech.Text ) continue;

                        speech.Text.gameObject.SetActive( false );
                        page.SpeechQueue.Enqueue( speech );
                    }

                    PagesQueue.Enqueue( page );
                }

                Play();
            }

            void Update()
            {
                if( State == EState.Play )
                {
                    if( CurrentPage != null )
                    {
                        // The page clock runs only while State is Play. A page waiting on its
                        // texture load is frozen, although its fade-in tween has already started.
                        CurrentPage.LifeTimeCur += Time.deltaTime;

                        // FadeOutStart makes the fade-out tween start only once per page, not on
                        // every frame past the threshold.
                        if( CurrentPage.LifeTimeCur >= CurrentPage.FadeOutStartTime && !CurrentPage.FadeOutStart )
                        {
                            CurrentPage.FadeOutStart = true;

                            FadeTweenAlpha( CurrentPage.PageGroup, CurrentPage.FadeOutTime, 1f, 0f );
                        }

                        if( CurrentPage.LifeTimeCur >= CurrentPage.LifeTime )
                        {
                            NextPlay();
                        }

                        // Runs after NextPlay, so it may act on the newly started page. If the
                        // queue ran out, CurrentPage is null and it returns at once.
                        UpdateSpeech();
                    }

                    // State is checked again because NextPlay can end the cinema and set State to
                    // None. In that case the system message that Stop just showed is left visible.
                    if( State == EState.Play )
                        HideSystemMessage();
                }
            }

            public void Play()
            {
                // An empty queue, whether at the start or after the last page, ends the whole
                // cinema.
                if( PagesQueue.Count == 0 )
                {
                    DestroyCinema();
                    return;
                }

                CurrentPage = PagesQueue.Dequeue();
                if( null == CurrentPage ) return;

                CurrentPage.LifeTimeCur = 0.0f;
                CurrentPage.CurrentSpeech = null;

                if( null != CurrentPage.Ani )
                {
                    CurrentPage.Ani.Play();
                }

                if( false == string.IsNullOrEmpty( CurrentPage.DynamicTextureCode ) )
                {
                    ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight Texture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode( CurrentPage.DynamicTextureCode );
                    
                    // Playback resumes only in LoadTextureSuccess or LoadTextureFailure. The
                    // handle is kept so CurrentPageClear can unload it.
                    CurrentPage.ResTexture = NResource.AsyncLoadTexture( Texture.AssetFlyweight, null, LoadTextureSuccess, LoadTextureFailure, 1000 );
                }
                else
                {
                    State = EState.Play;
                }

                if( null != CurrentPage.PageGroup )
                {
                    CurrentPage.PageGroup.SetActive( true );
                }

                // Shows the first speech right away instead of waiting for the next Update.
                UpdateSpeech();

                // Fades the group from fully transparent up to opaque over FadeInTime.
                FadeTweenAlpha( CurrentPage.PageGroup, CurrentPage.FadeInTime, 0f, 1f );
            }

            public void NextPlay()
            {
                // The finished page is cleared before the next one is dequeued, so its animation,
                // texture and group are released first.
                CurrentPageClear();

                Play();
            }

            public void Stop()
            {
                State = EState.Stop;
                ShowSystemMessage();

                CurrentPageClear();

                OnFinishedFun();
            }

            /// <summary>
            /// Shows speeches one at a time. When none is current, the next is dequeued and shown,
            /// and its clock advances by the frame time until LifeTime hides it. The method returns
            /// once the queue is empty, so the speech dequeued last is not timed out or hidden
            /// here.
            /// </summary>
            private void UpdateSpeech( bool forceNextSpeech = false )
            {
                if( null == CurrentPage ) return;

                if( CurrentPage.SpeechQueue.Count == 0 ) return;

                if( null == CurrentPage.CurrentSpeech )
                {
                    CurrentPage.CurrentSpeech = CurrentPage.SpeechQueue.Dequeue();

                    if( null != CurrentPage.CurrentSpeech.Text )
                    {
                        CurrentPage.CurrentSpeech.Text.gameObject.SetActive( true );
                    }
                }

                CurrentPage.CurrentSpeech.LifeTimeCur += Time.deltaTime;

                if( forceNextSpeech || CurrentPage.CurrentSpeech.LifeTimeCur >= CurrentPage.CurrentSpeech.LifeTime )
                {
                    if( null != CurrentPage.CurrentSpeech.Text )
                    {
                        CurrentPage.CurrentSpeech.Text.gameObject.SetActive( false );
                    }
                    CurrentPage.CurrentSpeech = null;
                }
            }

            
            private void LoadTextureSuccess( NBase.NObject.Resource.Texture resource )
            {
                if( CurrentPage != null )
                {
                    if( null != CurrentPage.Texture )
                        CurrentPage.Texture.mainTexture = resource.Value;
                }

                // Sets Play even when the page has no UITexture, so playback continues either way.
                State = EState.Play;
            }

            private void LoadTextureFailure( NBase.NObject.Resource.Texture resource, string error )
            {
                // A failed load still resumes playback, and the page simply shows no dynamic
                // texture.
                State = EState.Play;
            }

            private void CurrentPageClear()
            {
                if( null == CurrentPage ) return;

                if( null != CurrentPage.Ani )
                {
                    CurrentPage.Ani.Stop();
                    // Ani is set to null after stopping, so replaying the same Page object would
                    // not restart its animation.
                    CurrentPage.Ani = null;
                }

                if( CurrentPage.ResTexture != null )
                {
                    NResource.Unload( CurrentPage.ResTexture );
                    CurrentPage.ResTexture = null;
                }

                if( null != CurrentPage.PageGroup )
                {
                    CurrentPage.PageGroup.SetActive( false );
                }

                if( null != CurrentPage.SpeechQueue )
                {
                    // Drops any speeches that were not shown yet, so an early page change discards
                    // them.
                    CurrentPage.SpeechQueue.Clear();
                }

                CurrentPage.LifeTimeCur = 0f;
                CurrentPage.CurrentSpeech = null;

                CurrentPage = null;
            }

            private void OnFinishedFun()
            {
                if( onFinished != null && OnFinishedRun == false )
                {
                    onFinished();

                    OnFinishedRun = true;
                }
            }
            private void DestroyCinema()
            {
                Stop();
                // Stop sets Stop first, and then the state goes to None so Update's re-check sees
                // playback has ended.
                State = EState.None;

                Cinema.Close();
            }

            private void FadeTweenAlpha( GameObject go, float time, float alphaFrom, float alphaTo )
            {
                // Setting from after Begin makes the tween start at alphaFrom whatever the
                // object's current alpha is.
                TweenAlpha tween = TweenAlpha.Begin( go, time, alphaTo );
                tween.from = alphaFrom;
                tween.to = alphaTo;
            }

            private void ShowSystemMessage()
            {
                NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

                if( null == Field.SystemMsg ) return;
                if( null == Field.SystemMsg.Control ) return;
                // Returns early when the message is already active, so calling this again does
                // nothing.
                if( Field.SystemMsg.Control.gameObject.activeInHierarchy ) return;

                Field.SystemMsg.Control.gameObject.SetActive( true );
            }

            private void HideSystemMessage()
            {
            	NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

            	if( null == Field.SystemMsg ) return;
            	if( null == Field.SystemMsg.Control ) return;
            	// Update calls this on every playing frame. The early return keeps the repeated
            	// calls from toggling anything.
            	if( !Field.SystemMsg.Control.gameObject.activeInHierarchy ) return;

            	Field.SystemMsg.Control.gameObject.SetActive( false );
            }
        }
    }
}//namespace UIBase
