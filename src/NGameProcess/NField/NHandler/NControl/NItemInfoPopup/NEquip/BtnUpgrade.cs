/*
 * Opens the upgrade menu for the info popup's focused item, but only after a set of checks. It
 * refuses with a system message in any of these cases: the battler is disabled, there is no info
 * data, no focused item, no equip part, no default flyweight or no Next on it, or no upgrade data
 * on the item flyweight. Only when every check passes does it open the menu.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameObject.NObject;

    public class BtnUpgrade : global::NBase.NObject.IHandler
    {   
        public BtnUpgrade()
        {
        }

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
            if (global::Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                global::NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData = field.ItemInfoPopup.infoData;
            if (infoData == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }
            if (infoData.FocusItem == null)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }
            global::Logic.NFeature.Item focusItem = infoData.FocusItem;
            // Short-circuit order means each member is read only after its owner has passed its
            // null check.
            if (focusItem == null || focusItem.Equip == null || focusItem.Equip.DefaultFlyweight == null || focusItem.Equip.DefaultFlyweight.Next == null || focusItem.Base.Flyweight.Equip.Upgrade.Null == true)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Upgrade_ImpossibleItem");
                return;
            }
            NGameProcess.NField.NFunction.StarforceUpgrade.OpenMenu();
        }
    }
}
