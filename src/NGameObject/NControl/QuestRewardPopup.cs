/*
 * Shows the quest reward popup's visible content, but holds it back while a level-up display,
 * newly opened skill icons, or notify HUD entries with the combined duty menu visible are pending.
 * Start makes the first visibility decision and resets the hidden timer. LateUpdate repeats the
 * same checks each frame while the content is hidden, and shows it once nothing blocks or the
 * configured time limit runs out. After EffectStart is set, LateUpdate waits for the effect
 * animation to run and then stop, and then closes the popup through the field function. With auto
 * quest navigation on, Start shows the content and the first LateUpdate closes the popup.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;

namespace NGameObject.NControl
{
    public class QuestRewardPopup : IControl
    {
        public UIBase.NComponent.CUIButton ConfirmButton;
        public NQuestRewardPopup.QuestRewardSet[] RewardSet;
        public NQuestRewardPopup.QuestRewardItem RewardItem;
        public GameObject VisibleSet;
        public string SoundPath;
        public string EffectName;
        public CUIPackedSprite EffectAnim;
        public bool EffectStart;
        /// <summary>
        /// Records that the effect animation has been seen running. The popup closes only after the
        /// animation has run and stopped, not on a frame before it started.
        /// </summary>
        private bool EffectAnimating;

        /// <summary>
        /// Seconds the content has spent hidden. LateUpdate compares it with Quest.AccumLimit so
        /// the content cannot stay hidden forever.
        /// </summary>
        private float accum;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ConfirmButton);
        }

        private void Start()
        {
            var option = Logic.Static.Entity.User.Property.Battler.Option;
            var auto = option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestNavigation);
            if (true == auto)
            {
                this.VisibleSet.SetActive(true);
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
            {
                return;
            }

            // The timer restarts only on the path that goes on to the blocking checks. The auto
            // and null-field returns above leave it unchanged.
            accum = 0.0f;
            if (null != field.PC.LevelUp ||
                0 < NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Count)
            {
                this.VisibleSet.SetActive(false);
                return;
            }

            if (0 < field.NotifyHudManager.GetCount() &&
                NGameProcess.NField.NFunction.CombinedDuty.IsMenuVisibleCombinedDuty())
            {
                this.VisibleSet.SetActive(false);
                return;
            }

            this.VisibleSet.SetActive(true);
        }

        private void LateUpdate()
        {
            var option = Logic.Static.Entity.User.Property.Battler.Option;
            var auto = option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestNavigation);
            if (true == auto)
            {
                this.EffectStart = false;
                this.EffectAnimating = false;
                NGameProcess.NField.NFunction.QuestRewardPopup.Close();
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
            {
                NGameProcess.NField.NFunction.QuestRewardPopup.Close();
                return;
            }

            if (false == this.VisibleSet.activeInHierarchy)
            {
                accum += Time.deltaTime;
                // Once accum reaches AccumLimit this block is skipped and the content is forced
                // visible even if something still blocks. For example, with a limit of 3, the
                // content shows after about 3 seconds hidden, regardless of level-up or notify
                // state.
                if (Logic.NConfig.Static.NLogic.Quest.AccumLimit > accum)
                {
                    if (null != field.PC.LevelUp)
                    {
                        return;
                    }

                    if (0 < NGameObject.NObject.NField.NHud.LevelUp.OpenSkillIconList.Count)
                    {
                        return;
                    }

                    if (0 < field.NotifyHudManager.GetCount() &&
                        NGameProcess.NField.NFunction.CombinedDuty.IsMenuVisibleCombinedDuty())
                    {
                        return;
                    }
                }

                this.VisibleSet.SetActive(true);
            }

            if (false == this.EffectStart)
            {
                return;
            }

            // Closing needs the animation to go from running to not running. A frame where
            // EffectStart is set but the animation has not started yet just returns.
            if (true == this.EffectAnim.Sprite.IsAnimating())
            {
                this.EffectAnimating = true;
                return;
            }

            if (false == this.EffectAnimating)
            {
                return;
            }

            this.EffectStart = false;
            this.EffectAnimating = false;

            NGameProcess.NField.NFunction.QuestRewardPopup.Close();
        }
    }
}
