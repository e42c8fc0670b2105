/*
 * Drives the timed fever-mode presentation. FeverBuffManager records when the buff was loaded and
 * counts kills, and Load attaches a nested FeverMode component that owns the UI control and
 * sounds. FeverMode.Update runs a one-way state machine each frame. It times its opening steps
 * from its own first Update and its closing steps from the manager's LoadStartTime plus the active
 * buff's TimeLength. During the later phases it compares its own kill snapshot with the manager's
 * FeverKillCount, showing a counter for one second after each kill. When the user's fever buff
 * reports FeverMode false, or the closing steps end, the component unloads its UI and destroys its
 * game object.
 */
#region Namespace

using System;
using System.Collections.Generic;

#endregion

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            /// <summary>
            /// Manager side of the fever effect. FeverMode reads LoadStartTime and FeverKillCount
            /// through LogicObject, so Load must set them before the component needs them.
            /// </summary>
            public class FeverBuffManager : NBase.ALogicObject
            {
                /// <summary>
                /// Within the code shown, only the constructor sets this, to Init. Inside
                /// FeverMode, the nested EState of the same name hides this enum.
                /// </summary>
                public EState State
                {
                    get;
                    set;
                }

                /// <summary>
                /// Realtime seconds at the last Load. FeverMode measures the buff's closing steps
                /// from this value, not from its own StartTime.
                /// </summary>
                public float LoadStartTime
                {
                    get;
                    set;
                }

                public int UIFeverBuffPoint
                {
                    get;
                    set;
                }

                /// <summary>
                /// Kills counted since the last Load. FeverMode detects a new kill when this
                /// differs from its own snapshot.
                /// </summary>
                public int FeverKillCount
                {
                    get;
                    set;
                }

                public FeverBuffManager()
                {
                    State = EState.Init;
                }

                /// <summary>
                /// Restarts the effect. It stamps the load time, zeroes the kill count and destroys
                /// any game object still tied to the manager, then combines a fresh FeverMode onto
                /// the field's OwnerlessRoot. The load time is stamped before Combine, so the new
                /// component computes its end times from the current load.
                /// </summary>
                public void Load()
                {
                    LoadStartTime = UnityEngine.Time.realtimeSinceStartup;
                    FeverKillCount = 0;

                    if (null != GameObject)
                    {
                        UnityEngine.Object.Destroy(GameObject);
                    }

                    NBase.ALogicObjectComponent2<FeverBuffManager>.Combine<FeverMode>(Static.Instance.Field.OwnerlessRoot, this, "FeverMode");
                }

                /// <summary>
                /// Only bumps the counter; FeverKillEffect picks up the change on its next call, so
                /// two kills in one frame show as a single update.
                /// </summary>
                public void FeverKill()
                {
                    ++FeverKillCount;
                }

                #region Class

                /// <summary>
                /// Per-run presentation component, living from Start until the Finish state unloads
                /// its UI control and destroys its own game object.
                /// </summary>
                class FeverMode : NBase.ALogicObjectComponent2<FeverBuffManager>
                {
                    /// <summary>
                    /// Loaded in Start and unloaded in the Finish state; Update returns early while
                    /// its Control is null.
                    /// </summary>
                    NControl.FeverMode feverModeControl;

                    ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight feverModeBlank64;
                    ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight feverModeBlur;
                    ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight feverModeWindLine;

                    /// <summary>
                    /// Sound assets are inserted on first use and cached in these fields, so later
                    /// calls reuse them; a null result is simply retried on the next call.
                    /// </summary>
                    NBase.NObject.NFlyweight.Asset feverTextSoundAssetFlyweight;
                    NBase.NObject.NFlyweight.Asset feverScreenSoundAssetFlyweight;
                    NBase.NObject.NFlyweight.Asset feverWindSoundAssetFlyweight;

                    /// <summary>
                    /// Created in Start for the wind track; played when the main phase begins and
                    /// stopped when the closing steps begin.
                    /// </summary>
                    NBase.NObject.Sound feverWindSound;

                    EState State
                    {
                        get;
                        set;
                    }

                    /// <summary>
                    /// Realtime seconds of the first Update; the opening steps fire 0.4, 0.6 and
                    /// 1.0 seconds after it.
                    /// </summary>
                    float StartTime
                    {
                        get;
                        set;
                    }

                    /// <summary>
                    /// Last manager kill count displayed. It starts at 0, matching the manager's
                    /// count after Load, so no counter appears until a kill.
                    /// </summary>
                    int FeverKillCount
                    {
                        get;
                        set;
                    }

                    /// <summary>
                    /// Realtime seconds of the last displayed kill; the counter hides once a second
                    /// has passed with no new kill.
                    /// </summary>
                    float FeverKillTime
                    {
                        get;
                        set;
                    }

                    /// <summary>
                    /// Loads the UI control and creates the wind sound object; every later step
                    /// uses both.
                    /// </summary>
                    public override void Start()
                    {
                        State = EState.Init;

                        feverModeControl = NGameProcess.NField.NFunction.NResource.NUI.Loader<NControl.FeverMode>.Load(null);

                        feverWindSound = NBase.NObject.Sound.Create(gameObject, "FeverWindSound", 1000);
                    }

                    #region Effect Function

                    /// <summary>
                    /// Plays the text sound and shows one of the two start texts: StartMaxText with
                    /// FeverMaxText in max mode, otherwise StartText with FeverText. The other text
                    /// is hidden first, so only one is ever active.
                    /// </summary>
                    void FeverTextEffect()
                    {
                        if (null == feverTextSoundAssetFlyweight)
                        {
                            feverTextSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Fever/FeverTextSound", true);
                        }

                        if (null != feverTextSoundAssetFlyweight)
                        {
                            NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(feverTextSoundAssetFlyweight);
                        }

                        if (true == Logic.Static.Entity.User.FeverBuff.FeverMaxMode)
                        {
                            feverModeControl.Control.StartText.gameObject.SetActive(false);
                            feverModeControl.Control.StartMaxText.gameObject.SetActive(true);
                            feverModeControl.Control.StartMaxText.PlayAnim("FeverMaxText", null);
                        }
                        else
                        {
                            feverModeControl.Control.StartMaxText.gameObject.SetActive(false);
                            feverModeControl.Control.StartText.gameObject.SetActive(true);
                            feverModeControl.Control.StartText.PlayAnim("FeverText", null);
                        }
                    }

                    /// <summary>
                    /// Plays the screen sound concurrently under the name FeverScreenSound. Update
                    /// calls this when the opening text ends and again when the closing steps
                    /// begin.
                    /// </summary>
                    void FeverScreenSound()
                    {
                        if (null == feverScreenSoundAssetFlyweight)
                        {
                            feverScreenSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Fever/FeverScreenSound", true);
                        }

                        if (null != feverScreenSoundAssetFlyweight)
                        {
                            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(feverScreenSoundAssetFlyweight, "FeverScreenSound", 1000);
                        }
                    }

                    void BlurEffect()
                    {
                    }

                    /// <summary>
                    /// Plays the wind asset on feverWindSound as a one-entry Continue list.
                    /// </summary>
                    void FeverWindSound()
                    {
                        if (null == feverWindSoundAssetFlyweight)
                        {
                            feverWindSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Fever/FeverWindSound", true);
                        }

                        if (null != feverWindSoundAssetFlyweight)
                        {
                            List<NBase.NObject.Sound.Continue> continueList = new List<NBase.NObject.Sound.Continue>();

                            continueList.Add(new NBase.NObject.Sound.Continue(feverWindSoundAssetFlyweight));

                            feverWindSound.Play(continueList, true);
                        }
                    }

                    /// <summary>
                    /// Places four wind-line effects at the centres of the screen's quadrants and
                    /// starts them. With LeftBottomAnchor x at -640 and RightTopAnchor y at 360,
                    /// the span is (1280, 720), so the effects sit at (±320, ±180) and each gets
                    /// uvPosition (640, 360). If the FeverModeWindLine texture is not found, it
                    /// returns before showing anything, and the lines stay hidden from Init.
                    /// </summary>
                    void FeverModeEffect()
                    {
                        feverModeWindLine = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode("FeverModeWindLine");

                        if (null == feverModeWindLine)
                        {
                            return;
                        }

                        NGameObject.NControl.MainInterface mainInterfaceControl = Static.Instance.Field.MainInterface.Control;

                        // Doubling the absolute anchor offsets gives full width and height when
                        // the anchors sit symmetrically about the origin.
                        UnityEngine.Vector2 couneAnchorDistance = new UnityEngine.Vector2(UnityEngine.Mathf.Abs(mainInterfaceControl.LeftBottomAnchor.transform.localPosition.x) * 2.0f, UnityEngine.Mathf.Abs(mainInterfaceControl.RightTopAnchor.transform.localPosition.y) * 2.0f);


                        List<NBase.NObject.NFlyweight.Asset> assetFlyweightList = new List<NBase.NObject.NFlyweight.Asset>();

                        assetFlyweightList.Add(feverModeWindLine.AssetFlyweight);

                        int animationTime = 200;
                        // 200 expressed as 0.2, passed to each Play call below.
                        float animationSpeed = animationTime * 1.0f / 1000.0f;

                        UnityEngine.Vector3 leftTopPosition = new UnityEngine.Vector3(-couneAnchorDistance.x / 4.0f, couneAnchorDistance.y / 4.0f);
                        UnityEngine.Vector3 leftBottomPosition = new UnityEngine.Vector3(-couneAnchorDistance.x / 4.0f, -couneAnchorDistance.y / 4.0f);
                        UnityEngine.Vector3 rightTopPosition = new UnityEngine.Vector3(couneAnchorDistance.x / 4.0f, couneAnchorDistance.y / 4.0f);
                        UnityEngine.Vector3 rightBottomPosition = new UnityEngine.Vector3(couneAnchorDistance.x / 4.0f, -couneAnchorDistance.y / 4.0f);

                        feverModeControl.Control.WindLineEffectLeftTop.gameObject.transform.localPosition = leftTopPosition;
                        feverModeControl.Control.WindLineEffectLeftBottom.gameObject.transform.localPosition = leftBottomPosition;
                        feverModeControl.Control.WindLineEffectRightTop.gameObject.transform.localPosition = rightTopPosition;
                        feverModeControl.Control.WindLineEffectRightBottom.gameObject.transform.localPosition = rightBottomPosition;

                        feverModeControl.Control.WindLineEffectLeftTop.gameObject.SetActive(true);
                        feverModeControl.Control.WindLineEffectLeftBottom.gameObject.SetActive(true);
                        feverModeControl.Control.WindLineEffectRightTop.gameObject.SetActive(true);
                        feverModeControl.Control.WindLineEffectRightBottom.gameObject.SetActive(true);

                        UnityEngine.Vector2 uvPosition = new UnityEngine.Vector2(couneAnchorDistance.x / 2.0f, couneAnchorDistance.y / 2.0f);
                        feverModeControl.Control.WindLineEffectLeftTop.Play(assetFlyweightList, animationSpeed, uvPosition, 1);
                        feverModeControl.Control.WindLineEffectLeftBottom.Play(assetFlyweightList, animationSpeed, uvPosition, 1);
                        feverModeControl.Control.WindLineEffectRightTop.Play(assetFlyweightList, animationSpeed, uvPosition, 1);
                        feverModeControl.Control.WindLineEffectRightBottom.Play(assetFlyweightList, animationSpeed, uvPosition, 1);

                    }

                    /// <summary>
                    /// Shows the kill counter after each new kill and hides it a second later. On a
                    /// new count it snapshots the count and time, hides every digit sprite, then
                    /// lays out one sprite per digit to the right of FeverKillText. The first digit
                    /// goes at half that text's width plus 81, and each next digit 81 further,
                    /// scaled 1.5 and playing the animation named by the digit. A count of 12
                    /// beside a 200-wide text puts "1" at x 181 and "2" at 262.
                    /// </summary>
                    void FeverKillEffect()
                    {
                        // Same count as last shown: keep the counter up until one second after
                        // FeverKillTime, then hide it on each later call.
                        if (FeverKillCount == LogicObject.FeverKillCount)
                        {
                            float nextTime = FeverKillTime + 1.0f;
                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return ;
                            }
					
						    feverModeControl.Control.FeverKill.gameObject.SetActive(false);

						    return;
                        }

                        FeverKillCount = LogicObject.FeverKillCount;
                        FeverKillTime = UnityEngine.Time.realtimeSinceStartup;

                        // Hides all digit sprites first, so a shorter number leaves no stale
                        // digits behind.
                        for (int cursor = 0; cursor < feverModeControl.Control.FerverNumberArray.Length; ++cursor)
                        {
						    UIBase.NComponent.CUIPackedSprite control = feverModeControl.Control.FerverNumberArray[cursor];

						    control.gameObject.SetActive(false);
					    }

                        UnityEngine.Vector3 spriteLocalPosition;

                        float sequencePositionX = feverModeControl.Control.FeverKillText.Sprite.width / 2;
                        char[] numberchArray = FeverKillCount.ToString().ToCharArray();

                        for (int cursor = 0; cursor < numberchArray.Length; ++cursor)
                        {
						    // Digits beyond the sprite array are dropped, so only the leading
						    // digits show when the count is longer than the array.
						    if (cursor >= feverModeControl.Control.FerverNumberArray.Length)
						    {
							    break;
						    }

						    UIBase.NComponent.CUIPackedSprite control = feverModeControl.Control.FerverNumberArray[cursor];

						    sequencePositionX += 81.0f;

						    spriteLocalPosition = control.transform.localPosition;
						    spriteLocalPosition.x = sequencePositionX;
						    control.transform.localPosition = spriteLocalPosition;

						    UnityEngine.Vector3 scaleForSize = control.transform.localScale;
						    scaleForSize.x = 1.5f;
						    scaleForSize.y = 1.5f;

						    control.transform.localScale = scaleForSize;

						    string fileName = numberchArray[cursor].ToString();

						    control.PlayAnim(fileName, null);
						    control.gameObject.SetActive(true);
					    }

					    feverModeControl.Control.FeverKill.gameObject.SetActive(true);

                    }

                    #endregion

                    /// <summary>
                    /// Advances the presentation one step per frame. Each timed state returns until
                    /// its deadline, then moves to the next state and fires that step's effect.
                    /// Deadlines use realtimeSinceStartup, so they ignore time scale.
                    /// </summary>
                    public override void Update()
                    {
                        if (null == LogicObject)
                        {
                            return;
                        }

                        if (null == feverModeControl.Control)
                        {
                            return;
                        }

                        // Once the buff reports FeverMode false, the state jumps to Finish. The
                        // chain below then reaches the Finish branch in this same call, even from
                        // Init.
                        if (false == Logic.Static.Entity.User.FeverBuff.FeverMode)
                        {
                            State = EState.Finish;
                        }

                        // First frame: record StartTime, hide every overlay the later steps switch
                        // on, and start the text effect.
                        if (EState.Init == State)
                        {
                            State = EState.FeverTextEffect;
                            StartTime = UnityEngine.Time.realtimeSinceStartup;

                            feverModeControl.Control.WindLineEffectLeftTop.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectLeftBottom.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectRightTop.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectRightBottom.gameObject.SetActive(false);
                            feverModeControl.Control.BlurEffect.gameObject.SetActive(false);
                            feverModeControl.Control.StartText.gameObject.SetActive(false);
                            feverModeControl.Control.StartMaxText.gameObject.SetActive(false);
						
						    feverModeControl.Control.FeverKill.gameObject.SetActive(false);

                            FeverTextEffect();

                            return;
                        }

                        if (State == EState.FeverTextEffect)
                        {
                            // Opening deadlines come from StartTime: the screen sound at 0.4 s,
                            // the start text hidden at 0.6 s, and the wind sound and lines at 1.0
                            // s.
                            float nextTime = StartTime + 0.4f;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.StartFeverScreenSound;

                            FeverScreenSound();
                        }
                        else if (State == EState.StartFeverScreenSound)
                        {
                            float nextTime = StartTime + 0.6f;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.StartBlurEffect;

                            feverModeControl.Control.StartText.gameObject.SetActive(false);
                            feverModeControl.Control.StartMaxText.gameObject.SetActive(false);

                            BlurEffect();
                        }
                        else if (State == EState.StartBlurEffect)
                        {
                            float nextTime = StartTime + 1.0f;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.FeverModeEffect;

                            FeverWindSound();
                            FeverModeEffect();
                        }
                        else if (State == EState.FeverModeEffect)
                        {
                            FeverKillEffect();

                            // TimeLength.Value is divided by 1000; a value of 10000 gives 10, so
                            // with LoadStartTime 50 this step fires at 59, the next at 59.2, and
                            // Finish at 60.
                            float EndTime = (uint)Logic.Static.Entity.User.FeverBuff.ActiveFlyweight.TimeLength.Value / 1000.0f;

                            // Measured from LoadStartTime, so when the buff is shorter than the
                            // opening steps these deadlines have already passed, and the closing
                            // states advance one per frame.
                            float nextTime = LogicObject.LoadStartTime + EndTime - 1.0f;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.EndFeverScreenSound;

                            feverWindSound.Stop();
                            FeverScreenSound();
                        }
                        else if (State == EState.EndFeverScreenSound)
                        {
                            FeverKillEffect();

                            float EndTime = (uint)Logic.Static.Entity.User.FeverBuff.ActiveFlyweight.TimeLength.Value / 1000.0f;

                            float nextTime = LogicObject.LoadStartTime + EndTime - 0.8f;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.EndBlurEffect;

                            BlurEffect();
                        }
                        else if (State == EState.EndBlurEffect)
                        {
                            FeverKillEffect();

                            float EndTime = (uint)Logic.Static.Entity.User.FeverBuff.ActiveFlyweight.TimeLength.Value / 1000.0f;

                            // At LoadStartTime plus the buff length the overlays are hidden and
                            // the state becomes Finish; the return leaves unloading to the next
                            // frame's Finish branch.
                            float nextTime = LogicObject.LoadStartTime + EndTime;

                            if (UnityEngine.Time.realtimeSinceStartup < nextTime)
                            {
                                return;
                            }

                            State = EState.Finish;

                            feverModeControl.Control.WindLineEffectLeftTop.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectLeftBottom.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectRightTop.gameObject.SetActive(false);
                            feverModeControl.Control.WindLineEffectRightBottom.gameObject.SetActive(false);

                            feverModeControl.Control.BlurEffect.gameObject.SetActive(false);
						
						    feverModeControl.Control.FeverKill.gameObject.SetActive(false);
						
						    return ;
                        }
					    else if (State == EState.Finish)
					    {
                            // Releases the UI control through the same loader that loaded it in
                            // Start, then destroys this component's game object.
                            NGameProcess.NField.NFunction.NResource.NUI.Loader<NControl.FeverMode>.Unload(feverModeControl);

                            Destroy(gameObject);
					    }
                    }

                    /// <summary>
                    /// States in the order Update steps through them, one at a time; only the jump
                    /// to Finish when the buff ends skips any.
                    /// </summary>
                    enum EState
                    {
                        Init,
                        FeverTextEffect,
                        StartFeverScreenSound,
                        StartBlurEffect,
                        FeverModeEffect,
                        EndFeverScreenSound,
                        EndBlurEffect,
                        Finish,
                    }
                }

                #endregion

                public enum EState
                {
                    Init,
                    Amass,
                    FeverModeUseReady,
                    FeverModeUseEffect,
                    FeverModeProcess,
                }
            }

        }
    }
}
