/*
 * Applies the item chosen in the master piece item picker to the base slot or the cost slot,
 * depending on the picker's IsBase flag. The item comes from the ListItem component on the button
 * held in the shared Temp slot. After filling the slot it updates the select and change buttons
 * and closes the picker. It shows the use button's active look only when both slots are filled,
 * and the main UseButton handler later reads that look to decide whether the user may go on.
 */
namespace NGameProcess.NField.NHandler.NControl.NMasterPiece.NItemSelect
{
    public class SelectButton : NBase.NObject.IHandler
    {
        public SelectButton()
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            UIBase.NComponent.CUIButton target = UIBase.NComponent.Static.Instance.Temp;

            // With no button in Temp there is nothing to apply, and the picker stays open.
            if (null == target)
                return;

            NGameObject.NControl.NMasterPiece.ListItem listItem = target.GetComponent<NGameObject.NControl.NMasterPiece.ListItem>();

            Logic.NFeature.Item item = listItem.LogicItem;
            // The icon name shown in whichever slot gets filled comes from this flyweight.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            if (field.MasterPieceItemSelect.IsBase == true)
            {
                // One item cannot fill both slots: if it is already the cost item, the cost slot
                // is emptied and reset before the item becomes the base.
                if (item == field.MasterPiece.CostItem)
                {
                    field.MasterPiece.CostItem = null;
                    field.MasterPiece.Control.CostIcon.SetDefault();
                    field.MasterPiece.Control.CostEmpty.SetActive(true);
                    field.MasterPiece.Control.ChangeCostButton.Disable();
                    field.MasterPiece.Control.SelectCostButton.Enable();
                }

                field.MasterPiece.BaseItem = item;
                field.MasterPiece.Control.BaseIcon.SetSprite(flyweight.IconName);
                field.MasterPiece.Control.BaseEmpty.SetActive(false);

                field.MasterPiece.Control.Cost.SetActive(true);
                field.MasterPiece.Control.PartsIcon.gameObject.SetActive(true);

                field.MasterPiece.Control.SelectBaseButton.Disable();
                field.MasterPiece.Control.ChangeBaseButton.Enable();

                // The cost buttons follow the cost slot's state after any clearing above, so an
                // emptied cost slot offers select again.
                if (field.MasterPiece.CostItem != null)
                {
                    field.MasterPiece.Control.SelectCostButton.Disable();
                    field.MasterPiece.Control.ChangeCostButton.Enable();
                }
                else
                {
                    field.MasterPiece.Control.SelectCostButton.Enable();
                    field.MasterPiece.Control.ChangeCostButton.Disable();
                }

                field.MasterPiece.Control.PartsIcon.Enable();

                // The category icon beside the base is chosen from the parts entry's language key:
                // for example "Parts_Cap_Cash" gives "master_hat", and any key not listed here
                // falls through to "master_onepiece".
                ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight flyweight_0 = field.MasterPiece.BaseItem.Base.Flyweight.Equip.Parts.pair as ClientLogic.Table.NFlyweight.NItem.Parts.Flyweight;

                if (flyweight_0.Language.Value.Equals("Parts_Weapon_Cash"))
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_weapon");
                }
                else if (flyweight_0.Language.Value.Equals("Parts_Cap_Cash"))
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_hat");
                }
                else if (flyweight_0.Language.Value.Equals("Parts_Gloves_Cash"))
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_glove");
                }
                else if (flyweight_0.Language.Value.Equals("Parts_Shoes_Cash"))
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_shose");
                }
                else if (flyweight_0.Language.Value.Equals("Parts_Cape_Cash"))
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_cape");
                }
                else
                {
                    field.MasterPiece.Control.PartsIcon.SetSprite("master_onepiece");
                }
            }
            else
            {
                // Mirror of the base case: if the item was the base, the base slot and its
                // category icon are cleared before the item becomes the cost.
                if (item == field.MasterPiece.BaseItem)
                {
                    field.MasterPiece.BaseItem = null;
                    field.MasterPiece.Control.BaseIcon.SetDefault();
                    field.MasterPiece.Control.BaseEmpty.SetActive(true);
                    field.MasterPiece.Control.ChangeBaseButton.Disable();
                    field.MasterPiece.Control.SelectBaseButton.Enable();

                    field.MasterPiece.Control.PartsIcon.Disable();
                }

                field.MasterPiece.CostItem = item;
                field.MasterPiece.Control.CostIcon.SetSprite(flyweight.IconName);
                field.MasterPiece.Control.CostEmpty.SetActive(false);

                field.MasterPiece.Control.SelectCostButton.Disable();
                field.MasterPiece.Control.ChangeCostButton.Enable();

                if (field.MasterPiece.BaseItem != null)
                {
                    field.MasterPiece.Control.SelectBaseButton.Disable();
                    field.MasterPiece.Control.ChangeBaseButton.Enable();
                }
                else
                {
                    field.MasterPiece.Control.SelectBaseButton.Enable();
                    field.MasterPiece.Control.ChangeBaseButton.Disable();
                }
            }

            // The picker is unloaded whichever slot was filled, and its field reference is cleared
            // so it can be opened again.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceItemSelect>.Unload(field.MasterPieceItemSelect);
            field.MasterPieceItemSelect = null;

            // This active look is the readiness flag that the master piece UseButton checks before
            // it opens the confirmation popup.
            if (field.MasterPiece.BaseItem != null && field.MasterPiece.CostItem != null)
            {
                field.MasterPiece.Control.UseButton.Basic.SetActive(false);
                field.MasterPiece.Control.UseButton.Active.SetActive(true);
            }
            else
            {
                field.MasterPiece.Control.UseButton.Basic.SetActive(true);
                field.MasterPiece.Control.UseButton.Active.SetActive(false);
            }
        }
    }
}
