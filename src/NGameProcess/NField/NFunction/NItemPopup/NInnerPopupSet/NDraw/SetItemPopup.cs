/*
 * Builds the set window for the item in Info as one list, AbilityList, of parts, a separator line,
 * then each set effect with its option rows and any vehicle row. Open stores the loaded control
 * and its Info in a Field slot, LoadComplete positions the window and fills the list, and Close
 * unloads the control and empties the slot. The worn parts and the number worn come from the
 * user's SetItemsTree entry for the set. WriteOption turns one option table into rows, one per
 * non-zero value.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using System;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NControl.NItemPopupSetItemPopup;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NSetItemPopup;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ListItem = UIBase.NComponent.NList.ListItem;
    using InfoType = NGameObject.NControl.NItemPopup.Types.InfoType;
    using LabelFormat = NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

    /// <summary>
    /// Shows the set of the item of Info: the set's name, its parts (the worn ones enabled), then
    /// each set effect with its options, the one the worn count reaches enabled. The popup stands
    /// beside the base or the compare side, as Info says.
    /// </summary>
    public class SetItemPopup : IDrawInnerPopup
    {
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Opening again while the window exists is ignored.
            if (null != field.ItemPopupSetItemPopup)
            {
                return;
            }

            field.ItemPopupSetItemPopup = NResource.NUI.Loader<ItemPopupSetItemPopup>.Load(LoadComplete);
            field.ItemPopupSetItemPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Close leaves the slot alone if the control has not loaded.
            if ((null == field.ItemPopupSetItemPopup) || (null == field.ItemPopupSetItemPopup.Control))
            {
                return;
            }

            NResource.NUI.Loader<ItemPopupSetItemPopup>.Unload(field.ItemPopupSetItemPopup);
            field.ItemPopupSetItemPopup = null;
        }

        private void LoadComplete(ItemPopupSetItemPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupSetItemPopup);

            NGameObject.NControl.ItemPopupSetItemPopup control = objectControl.Control;
            control.Enable(true);
            control.BtnClose.Handler = new BtnClose();

            // Only the x coordinates change; y is kept and z is set to 0, for both the window and
            // its InputBox.
            var position = (InfoType.Compare == objectControl.Info.InfoType) ? control.Position_Compare : control.Position_Base;
            control.transform.localPosition = new UnityEngine.Vector3(position.PosX, control.transform.localPosition.y, 0f);
            control.InputBox.transform.localPosition = new UnityEngine.Vector3(position.PosX_InputBox, control.InputBox.transform.localPosition.y, 0f);

            // Only an item of exactly one set, whose every effect has its options, shows a set.
            var setItems = objectControl.Info.ItemFlyweight.Equip.SetItemsList;
            // An item with no set or with several sets gets a window with only its position and
            // close button.
            if (1 != setItems.Count)
            {
                return;
            }
            var setItem = setItems[0];
            foreach (var combination in setItem.Combination)
            {
                // This check runs before any row is added, because WriteOption later reads
                // SetOption.Option for every effect.
                if (null == combination.SetOption)
                {
                    return;
                }
            }

            Language.Static language = Language.Static.Instance;
            control.Name.SetText(language.GetMessage(setItem.NameLanguage), false);

            Logic.NFeature.NProperty.Suit.SetItemBundle setItemBundle;
            // If the user wears no part of this set, TryGetValue leaves setItemBundle null; every
            // part is then shown disabled and no effect is active.
            Logic.Static.Entity.User.Property.Suit.SetItemsTree.TryGetValue(setItem, out setItemBundle);

            // 부위 : the part name of each set item, enabled when it is worn
            foreach (var element in setItem.Item)
            {
                var itemFlyweight = element.Code.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // An element's own NameLanguage, when it is not empty, takes precedence over the
                // item's language key.
                string itemName = language.GetMessage(string.IsNullOrEmpty(element.NameLanguage) ? itemFlyweight.Language : element.NameLanguage);
                // Weapons are labelled by their weapon type and other equipment by its parts.
                string partsName = (null == itemFlyweight.Equip.WeaponType)
                    ? language.GetMessage(itemFlyweight.Equip.Parts.Language.Value)
                    : language.GetMessage(itemFlyweight.Equip.WeaponType.Language.Value);
                Add(control).SetPartsType(itemName, partsName, null != setItemBundle && setItemBundle.IsContains(element.Code));
            }
            // This separator row divides the parts from the effects.
            Add(control).SetLineType();

            // The effect in force is the last one whose condition the worn count reaches.
            Logic.NTable.NFlyweight.NItem.SetItems.BinaryCombinationElement activeElement = null;
            if (null != setItemBundle)
            {
                foreach (var combination in setItem.Combination)
                {
                    // With conditions 2, 3, 4 and three parts worn, the loop ends on the effect
                    // with condition 3; if the conditions are not in ascending order, the last
                    // matching one in list order wins.
                    if (setItemBundle.GetCount() >= combination.Condition)
                    {
                        activeElement = combination;
                    }
                }
            }

            foreach (var combination in setItem.Combination)
            {
                // The comparison is by reference, so at most one effect is active.
                bool isActive = (combination == activeElement);
                Add(control).SetLabelType(string.Format(language.GetMessage("SetItems_SetEffectLabel"), combination.Condition), isActive);
                WriteOption(control, combination.SetOption.Option, isActive);

                // A set effect that gives a vehicle shows it with a button to its notes.
                var vehicle = combination.Vehicle;
                if (null != vehicle)
                {
                    var clientVehicle = vehicle.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    Add(control).SetInfoTypeDescriptionButton(new BtnVehicleNote(clientVehicle), language.GetMessage(clientVehicle.Language), isActive);
                }
            }
            // Sorting runs once, after all rows have been added.
            control.AbilityList.Sort();
        }

        /// <summary>
        /// Appends a new row to AbilityList and returns it as a SetItemAbilityListItem.
        /// </summary>
        private static SetItemAbilityListItem Add(NGameObject.NControl.ItemPopupSetItemPopup control)
        {
            return control.AbilityList.Add(new ListItem(), false) as SetItemAbilityListItem;
        }

        /// <summary>
        /// One row per set option that is not zero and has a label, as "label : value" in the
        /// label's number format; a boolean option shows its label alone.
        /// </summary>
        private static void WriteOption(NGameObject.NControl.ItemPopupSetItemPopup control, Logic.NTable.NSubFlyweight.Option optionFlyweight, bool isEnable)
        {
            // A new option object is initialised and given only this set option, so its values are
            // this effect's alone.
            var option = new Logic.NFeature.NProperty.NBattler.Option();
            option.Init();
            option.Append(optionFlyweight);
            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            // Enum.GetValues yields every member, __MAX__ included; its value is forced to 0 so it
            // never makes a row.
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EInteger key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger)))
            {
                // Labels are looked up by the member's name; members with no label are skipped
                // even when their value is non-zero.
                var label = container.SearchCode(key.ToString());
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EInteger.__MAX__) ? 0 : option.GetInteger(key);
                if (0 != value && null != label)
                    Add(control).SetInfoType(label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value), isEnable);
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPercent key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent)))
            {
                var label = container.SearchCode(key.ToString());
                // Percent and permill rows pass RawValue to the label's UINumberFormat strategy
                // for display.
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPercent.__MAX__) ? 0 : option.GetPercent(key).RawValue;
                if (0 != value && null != label)
                    Add(control).SetInfoType(label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value), isEnable);
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPermill key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill)))
            {
                var label = container.SearchCode(key.ToString());
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPermill.__MAX__) ? 0 : option.GetPermill(key).RawValue;
                if (0 != value && null != label)
                    Add(control).SetInfoType(label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value), isEnable);
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EBoolean key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EBoolean)))
            {
                var label = container.SearchCode(key.ToString());
                // __MAX__ counts as false without calling GetBoolean.
                bool value = !key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.__MAX__) && option.GetBoolean(key);
                if (value && null != label)
                    Add(control).SetInfoType(label.Label.Value, isEnable);
            }
        }
    }
}
