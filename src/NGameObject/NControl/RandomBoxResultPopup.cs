/*
 * Shows a random box result through a timed state machine that Update advances one step per frame.
 * It locks keyboard input, moves the effect onto a forward UI layer, plays the opening sound,
 * waits, starts a looping shine sound, and then cross-fades the effect sprites out and the popup
 * widgets in. Enable must run first. It disables the confirm and retry colliders, decides whether
 * the special gauge is shown and pulses, and collects the widgets and sprite renderers the fade
 * reads. In End, input and buttons are re-enabled, and the gauge cover pulses when the special
 * point is at least 100. With EffectOn false, Enable jumps straight to End.
 */
using System.Collections.Generic;

using UnityEngine;

using NBase.NObject;
using UIBase;
using UIBase.NComponent;
using NGameProcess.NField.NFunction;

using EType = Logic.NTable.NFlyweight.NRandomBox.RandomBox.Flyweight.EType;

namespace NGameObject.NControl
{
    public class RandomBoxResultPopup : IControl
    {
        /// <summary>
        /// Stages of the result animation; each OldUpdate case sets the next state itself.
        /// </summary>
        public enum State
        {
            Begin_Effect,
            Update_Effect,
            Begin_ItemIcon,
            Rise_ItemIcon,
            Update_ItemIcon,
            Begin_PopupAlpha,
            End,
        }

        public CUIItemIcon Icon;
        public CUISprite GradeIcon;
        public CUIButton ConfirmButton;
        public CUIButton RetryButton;
        public CUIText GradeText;
        public CUIText UpgradeText;
        public CUIText AttackText;
        public CUIText MagicAttackText;
        public CUIText ItemName;
        public CUIText PartsName;
        public CUIText ItemDesc;
        public CUIText Count;
        public CUIText SPGaugeDesc;
        public CUIText SPGaugeNotice;
        public CUISlider SPGaugeSlider;
        public CUISprite SPGaugeCover;
        public CUIText Period;

        public UIWidget itemIcon;
        public UIWidget itemGrade;
        public UIWidget itemIconBG;

        public GameObject SPGaugeObject;
        public GameObject ItemObject;
        public GameObject Effect;

        public NControl.NItemInfoPopup.NEquipInfoPopup.UpgradeGrade UpgradeGrade;
        public NBase.NObject.Sound ShineSound;

        /// <summary>
        /// Filled in Enable and read by Begin_PopupAlpha. They are not collected when EffectOn is
        /// false; that path starts at End and does not pass through the fade.
        /// </summary>
        private UIWidget[] widgets;
        private float alphaTime = 0.0f;
        private float effectTime = 0.0f;
        private float itemRiseTime = 0.0f;
        private float itemIconTime = 0.0f;

        private SpriteRenderer[] renderers;
        /// <summary>
        /// Public, so it can be set from outside. Enable moves it to End only when EffectOn is
        /// false.
        /// </summary>
        public State state = State.Begin_Effect;
        /// <summary>
        /// twinkleTime and flagTwinkle drive the gauge cover pulse in End; isSPTwinkle decides
        /// whether it runs.
        /// </summary>
        private float twinkleTime = 0.0f;
        private bool isSPTwinkle = false;
        private bool flagTwinkle = false;

        public List<CUIText> listVehicleText = new List<CUIText>();
        public List<string> listGradeSprite = new List<string>();

        public bool EffectOn = true;
        private GameObject EffectCloned;

        public override void Enable(bool isNeedBackground = true)
        {
            base.Enable(isNeedBackground);

            // The buttons cannot be pressed until End re-enables these colliders, so a press
            // cannot cut the animation short.
            this.ConfirmButton.GetComponent<BoxCollider>().enabled = false;
            this.RetryButton.GetComponent<BoxCollider>().enabled = false;

            var field = NGameObject.NObject.Static.Instance.Field;
            // A special point of 100 or more makes End pulse the gauge cover. A notice text is set
            // only for the Pandora, Epi and Alicia box types; any other type leaves the notice
            // text unchanged.
            if (100 <= field.RandomBoxResultPopup.specialPoint)
            {
                this.isSPTwinkle = true;

                if (field.RandomBoxResultPopup.BoxType == EType.Pandora)
                {
                    SPGaugeNotice.SetText("[FFFFFF]다음 판도라의 상자 사용시 스페셜 뽑기가 발동됩니다.", false);
                }
                else if (field.RandomBoxResultPopup.BoxType == EType.Epi)
                {
                    SPGaugeNotice.SetText("[FFFFFF]다음 에피의 상자 사용시 스페셜 뽑기가 발동됩니다.", false);
                }
                else if (field.RandomBoxResultPopup.BoxType == EType.Alicia)
                {
                    SPGaugeNotice.SetText("[FFFFFF]다음 알리샤의 상자 사용시 스페셜 뽑기가 발동됩니다.", false);
                }
            }
            // The gauge area is shown only when the selected box's code carries the special flag.
            if (false == NGameProcess.NField.NFunction.RandomBox.SelectedRandomboxItemFlyweight.RandomBox.Code.Special.Value)
            {
                SPGaugeObject.SetActive(false);
            }
            else
            {
                SPGaugeObject.SetActive(true);
            }

            // Skips the animation: the effect is hidden, widget alphas are left untouched, and the
            // next Update goes straight to End.
            if (false == this.EffectOn)
            {
                this.Effect.SetActive(false);
                state = State.End;
                return;
            }

            // Includes inactive children. Widgets whose grandparent is named "Effect" start opaque
            // and all others transparent; Begin_PopupAlpha later inverts this. Every collected
            // widget must have a grandparent transform for this check.
            this.widgets = this.gameObject.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget w in this.widgets)
            {
                if (true == w.transform.parent.transform.parent.name.Equals("Effect"))
                {
                    w.alpha = 1f;
                }
                else
                {
                    w.alpha = 0f;
                }
            }
            this.renderers = this.Effect.GetComponentsInChildren<SpriteRenderer>(true);
        }

        public void Update()
        {
            OldUpdate();
        }

        private void OldUpdate()
        {
            switch (state)
            {

                case State.Begin_Effect:
                    {
                        // Keyboard input stays locked until the End state unlocks it.
                        NBase.NProcess.NUpdater.Keyboard.Lock();
                        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                        // Matches the forward UI camera to the main camera's size, so the effect
                        // moved onto UI_Forward_1 draws at the same scale.
                        field.Camera.UIForward1Camera.orthographicSize = UIMain.Instance.CameraManager.MainCamera.orthographicSize;
                        NGameObject.NObject.NField.Layer.ChangeLayersRecursively(this.Effect.transform, NGameObject.NObject.NField.Layer.UI_Forward_1);

                        NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/RandomBox/RandomBox_Open", true);

                        NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(asset, "RandomBox_Open", 1000);

                        this.state = State.Update_Effect;
                    }
                    break;

                case State.Update_Effect:
                    {
                        // The check runs before the increment, so the state changes on the first
                        // frame after effectTime passes 3 seconds, slightly over 3 seconds in
                        // practice.
                        if (3.0f < this.effectTime)
                        {
                            this.state = State.Begin_ItemIcon;
                        }

                        this.effectTime = this.effectTime + Time.deltaTime;
                    }
                    break;

                case State.Begin_ItemIcon:
                    {
                        this.itemIconTime = 0.0f;

                        this.state = State.Update_ItemIcon;
                    }
                    break;

                case State.Rise_ItemIcon:
                    {
                        if (1f < this.itemRiseTime)
                        {
                            this.state = State.Update_ItemIcon;
                        }

                        // Lerp clamps its t value, so the ratio stops at 1 once itemRiseTime
                        // passes one second.
                        float ratio = Mathf.Lerp(0f, 1f, this.itemRiseTime);

                        this.itemIcon.alpha = ratio;
                        this.itemIconBG.alpha = ratio;
                        this.itemGrade.alpha = ratio;

                        this.itemRiseTime = this.itemRiseTime + Time.deltaTime;


                        TweenPosition tp = this.ItemObject.GetComponent<TweenPosition>();
                        tp.enabled = true;
                    }
                    break;

                case State.Update_ItemIcon:
                    {
                        // Just over half a second after Begin_ItemIcon, the shine sound starts
                        // looping on the Effect object and the fade begins.
                        if (0.5f < this.itemIconTime)
                        {
                            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/RandomBox/RandomBox_Shine", true);
                            this.ShineSound = NBase.NObject.Sound.Create(this.Effect, "RandomBox_Shine", 1000);
                            this.ShineSound.Play(asset, true);
                            this.state = State.Begin_PopupAlpha;
                        }

                        this.itemIconTime = this.itemIconTime + Time.deltaTime;
                    }
                    break;

                case State.Begin_PopupAlpha:
                    {
                        // At 0.5 seconds the alphas are set to their final values, the inverse of
                        // Enable: effect widgets hidden and all others shown.
                        if (0.5f <= this.alphaTime)
                        {
                            foreach (UIWidget w in this.widgets)
                            {
                                if (true == w.transform.parent.transform.parent.name.Equals("Effect"))
                                {
                                    w.alpha = 0f;
                                }
                                else
                                {
                                    w.alpha = 1f;
                                }
                            }
                            this.state = State.End;
                            break;
                        }

                        // For example, alphaTime 0.25 gives ratio 0.5, so every sprite renderer
                        // sits at alpha 0.5. During the fade every widget, including effect
                        // widgets, takes the same ratio.
                        float ratio = Mathf.Lerp(0f, 1f, this.alphaTime / 0.5f);

                        foreach (SpriteRenderer renderer in this.renderers)
                        {
                            var color = renderer.color;
                            color.a = 1f - ratio;
                            renderer.color = color;
                        }

                        foreach (UIWidget widget in this.widgets)
                        {
                            widget.alpha = ratio;
                        }

                        this.alphaTime = this.alphaTime + Time.deltaTime;
                    }
                    break;

                case State.End:
                    {
                        // This case runs on every frame spent in End, so the unlock and collider
                        // enable repeat, and the pulse continues for as long as the popup updates.
                        NBase.NProcess.NUpdater.Keyboard.Unlock();
                        this.ConfirmButton.GetComponent<BoxCollider>().enabled = true;
                        this.RetryButton.GetComponent<BoxCollider>().enabled = true;

                        if (false == this.isSPTwinkle)
                        {
                            break;
                        }

                        // Every half second the direction flips: the cover fades in over 0.5 s,
                        // then out over 0.5 s, a one-second cycle. For example, twinkleTime 0.25
                        // with flagTwinkle false gives alpha 0.5.
                        if (twinkleTime > 0.5f)
                        {
                            twinkleTime = 0.0f;
                            flagTwinkle = flagTwinkle == true ? false : true;
                        }

                        float ratio = 0;
                        if (flagTwinkle == false)
                        {
                            ratio = Mathf.Lerp(0f, 1f, twinkleTime / 0.5f);
                        }
                        else
                        {
                            ratio = Mathf.Lerp(1f, 0f, twinkleTime / 0.5f);
                        }

                        this.SPGaugeCover.gameObject.SetActive(true);
                        this.SPGaugeCover.SetAlpha(ratio);

                        twinkleTime += Time.deltaTime;
                    }
                    break;
            }
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }
    }
}
