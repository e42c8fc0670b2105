/*
 * Ends the starforce upgrade mini-game when its stop button is released. It reaches the mini-game
 * popup through the field's starforce upgrade control and stops it. It then silences UI effects
 * and plays the stop sound and the success sound together.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameObject.NControl.NStarforceUpgrade;

    public class StopUpgradeMiniGame : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            // 미니게임 종료 처리 요청
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            UpgradeMiniGamePopup popup = field.StarforceUpgrade.Control.UpgradeMiniGamePopup;

            popup.Stop();

            // Stops any UI effect still playing, so the two result sounds start without an earlier
            // clip underneath.
            NBase.NObject.Static.Instance.SceneSound.StopUIEffect();
            // Both clips are fetched through the flyweight asset container by resource path before
            // either one plays.
            NBase.NObject.NFlyweight.Asset changeSound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/EnchantStarStop", true);
            NBase.NObject.NFlyweight.Asset successSound = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/EnchantStarSuccess", true);

            // 공용으로 재생
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(changeSound, "EnchantStarStop", 1000);
            // Both sounds get the same 1000 argument and their own key, so each plays alongside
            // the other and neither replaces it.
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(successSound, "EnchantStarSuccess", 1000);
        }
    }
}
