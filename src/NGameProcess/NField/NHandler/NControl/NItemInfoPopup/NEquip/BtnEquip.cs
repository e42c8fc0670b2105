/*
 * Checks the info popup's focused item against the player before asking to equip it. The checks
 * run in this order: sealed, job set, gender, level, ring or pendant slot, then vehicle while the
 * battler is disabled. The first failing check shows its message and stops. Ring, cash ring and
 * pendant items open the sub-equip popup instead of equipping directly. Any other item that passes
 * issues a bag-to-suit move command.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEquip
{
    using global::NGameProcess.NField.NFunction.NUI;

    public class BtnEquip : global::NBase.NObject.IHandler
    {   
        public BtnEquip()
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
            global::NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData info = NGameObject.NObject.Static.Instance.Field.ItemInfoPopup.infoData;
            if (info == null)
                return;

            global::Logic.NFeature.Item item = info.FocusItem;
            if (item == null)
                return;

            if (item.Equip != null && item.Equip.IsSealed)
            {
                NFunction.NUI.SystemMessage.Notify("Item_DestroyedItem");
                return;
            }

            if (item.Base.Flyweight.Equip.JobSet.IsInclude(global::Logic.Static.Entity.User.Property.Player.Job, item.Base.Flyweight) == false)
            {
                NFunction.NUI.SystemMessage.Notify("Item_InValidClassCondition");
                return;
            }

            // A null GenderRef means the item has no gender rule, so the gender check is skipped.
            if(item.Base.Flyweight.Equip.GenderRef != null)
            {
                if (item.Base.Flyweight.Equip.GenderRef.Equals(global::Logic.Static.Entity.User.Property.Player.Gender) == false)
                {
                    NFunction.NUI.SystemMessage.Notify("Item_InValidGenderCondition");
                    return;
                }
            }

            global::Logic.NFeature.NProperty.NBattler.Option option = global::Logic.Static.Entity.User.Property.Battler.Option;
            // The option value is added to the player's level. For example, level 50 with a value
            // of 5 allows items up to level 55.
            int value = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);
            int level = global::Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value + value;

            if (item.Base.Flyweight.Equip.Level > level)
            {
                NFunction.NUI.SystemMessage.Notify("Item_InValidLevelCondition");
                return;
            }

            global::Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = item.Base.Flyweight.Equip.Parts;
            string slot = partsFly.Code.Value;

            // These three slot codes hand the item to the sub-equip popup and send no move command
            // from here.
            if (slot == "Ring" || slot == "Ring_Cash" || slot == "Pendant")
            {
                NGameProcess.NField.NFunction.NUI.BagSubEquipPopup.Open(item);
                return;
            }

            if (item.Base.Flyweight.Vehicle.Null == false && Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

	    // The move command always gets 0 as its second argument from this handler.
	    global::Logic.NPerform.ICommand cmd = new Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit(item.Base.ItemNo, 0);
	    cmd.Execute();
        }
    }
}
