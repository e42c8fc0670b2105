/*
 * On the first tap, the reward popup's confirm button plays an effect animation and a UI sound. It
 * then sets EffectStart so that later taps return at once.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestRewardPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.QuestRewardPopup questRewardControl = field.QuestRewardPopup.Control;
            if (questRewardControl.EffectStart == true)
            {
                return;
            }

            // A RenderQueueObserver is added to the effect sprite and set to observe the confirm
            // button's UIWidget with 2, before the effect object is activated. Because EffectStart
            // is set at the end, this component is added only once while that flag stays set.
            UIBase.NUtility.RenderQueueObserver observer = questRewardControl.EffectAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            UIWidget confirmWidget = questRewardControl.ConfirmButton.Basic.gameObject.GetComponent<UIWidget>();
            observer.Observe(confirmWidget, 2);
            questRewardControl.EffectAnim.gameObject.SetActive(true);
            questRewardControl.EffectAnim.PlayAnim(questRewardControl.EffectName);

            // The sound asset is inserted into the asset container from SoundPath with true and
            // then played as a UI effect.
            var soundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(questRewardControl.SoundPath, true);
            NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(soundAsset);

            questRewardControl.EffectStart = true;
            return;
        }
    }
}
