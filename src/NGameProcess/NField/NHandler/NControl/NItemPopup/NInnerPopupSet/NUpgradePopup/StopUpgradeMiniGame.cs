/*
 * Stops the upgrade mini-game on release and replaces the UI sound with the stop and success cues.
 * The mini-game object is reached through the field's upgrade popup control, so that popup must be
 * open.
 */
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopupUpgradePopup;
using NGameObject.NControl.NStarforceUpgrade;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup
{
    public class StopUpgradeMiniGame : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            UpgradeMiniGamePopup upgradeMiniGamePopup = field.ItemPopupUpgradePopup.Control.UpgradeMiniGamePopup;
            upgradeMiniGamePopup.Stop();

            // Silencing the running UI effect first stops it from overlapping the two new sounds.
            NBase.NObject.Static.Instance.SceneSound.StopUIEffect();

            // Both sound assets are registered in the shared asset container by path before they
            // can be played.
            NBase.NObject.NFlyweight.Asset assetStarCatchStop = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/EnchantStarStop", true);
            NBase.NObject.NFlyweight.Asset assetStarCatchSuccess = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/EnchantStarSuccess", true);

            // The two cues are started concurrently under their own names, with the same numeric
            // argument.
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(assetStarCatchStop, "EnchantStarStop", 1000);
            NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(assetStarCatchSuccess, "EnchantStarSuccess", 1000);
        }
    }
}
