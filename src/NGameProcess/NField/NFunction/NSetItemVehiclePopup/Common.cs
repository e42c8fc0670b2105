/*
 * Shows the vehicle that a set item gives: its icon and name, one row per option, and a note. Open
 * stores the item flyweight on the popup object, and LoadComplete reads it back to fill the view.
 * Close unloads the popup and clears the Field slot, and both buttons call it. WriteOption builds
 * a battler Option from the vehicle's option flyweight and walks every integer, percent, permill
 * and boolean option type. It writes a row for each value that is nonzero and has a label in the
 * option label table.
 */
namespace NGameProcess.NField.NFunction.NSetItemVehiclePopup
{
    using System;
    using NGameObject.NControl.NSetItemVehiclePopup;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ListItem = UIBase.NComponent.NList.ListItem;
    using LabelFormat = NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
    using ObjectControl = NGameObject.NObject.NField.NControl.SetItemVehiclePopup;

    /// <summary>
    /// Shows the vehicle a set item gives: its icon and name, the options it adds as
    /// "label : value" rows, and the item's description as a note. Close and confirm both close it.
    /// </summary>
    public static class Common
    {
        public static void Open(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientSetItemVehicle)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A second open while the popup is shown or loading does nothing, and so does a null
            // item.
            if (null != field.SetItemVehiclePopup || null == clientSetItemVehicle)
            {
                return;
            }

            field.SetItemVehiclePopup = NResource.NUI.Loader<ObjectControl>.Load(LoadComplete);
            // LoadComplete reads the item from this field, not from the argument.
            field.SetItemVehiclePopup.clientSetItemVehicle = clientSetItemVehicle;
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SetItemVehiclePopup)
            {
                return;
            }

            NResource.NUI.Loader<ObjectControl>.Unload(field.SetItemVehiclePopup);
            // Nulling the slot after the unload lets Open load the popup again.
            field.SetItemVehiclePopup = null;
        }

        private static void LoadComplete(ObjectControl objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The object that finished loading must be the one still held in the field slot.
            Swift.Infra.Trace.Assert(objectControl == field.SetItemVehiclePopup);

            NGameObject.NControl.SetItemVehiclePopup control = objectControl.Control;
            control.Enable(true);
            control.BtnClose.Handler = new NHandler.NControl.NSetItemVehiclePopup.Close();
            // Both buttons get their own Close handler, so confirming only closes the popup.
            control.BtnConfirm.Handler = new NHandler.NControl.NSetItemVehiclePopup.Close();

            var item = objectControl.clientSetItemVehicle;
            Language.Static language = Language.Static.Instance;

            control.VehicleIcon.SetSpriteCustomSize(item.IconName, 2.0f);
            control.TextVehicleName.SetText(language.GetMessage(item.Language), false);

            control.VehicleOptionList.RemoveAll();
            var vehicle = item.Logic.Vehicle;
            // A missing or Null vehicle leaves the option list empty.
            if (null != vehicle && !vehicle.Null)
            {
                WriteOption(control, vehicle.Option);
            }
            // Rows are added with false and the list is sorted once, after the last add.
            control.VehicleOptionList.Sort();

            control.NoteList.RemoveAll();
            // The note list gets a row only when the item has a description; otherwise it stays
            // empty.
            if (!string.IsNullOrEmpty(item.Description))
            {
                var note = control.NoteList.Add(new ListItem(), false) as NoteListItem;
                note.TextDescription.SetText(language.GetMessage(item.Description), false);
            }
            control.NoteList.Sort();
        }

        private static void AddOption(NGameObject.NControl.SetItemVehiclePopup control, string text)
        {
            var row = control.VehicleOptionList.Add(new ListItem(), false) as VehicleOptionListItem;
            row.TextDescription.SetText(text, false);
        }

        /// <summary>
        /// One row per option that is not zero and has a label, as in the set item popup.
        /// </summary>
        private static void WriteOption(NGameObject.NControl.SetItemVehiclePopup control, Logic.NTable.NSubFlyweight.Option optionFlyweight)
        {
            // A fresh option is initialised and then filled from the flyweight, so the typed
            // getters below return that flyweight's values.
            var option = new Logic.NFeature.NProperty.NBattler.Option();
            option.Init();
            option.Append(optionFlyweight);
            var container = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            foreach (Logic.NTable.NSubFlyweight.Option.Type.EInteger key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger)))
            {
                // Labels are looked up by the enum name. A key with no label writes no row, even
                // if its value is nonzero.
                var label = container.SearchCode(key.ToString());
                // The __MAX__ member is treated as 0, so it never writes a row and is never passed
                // to GetInteger.
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EInteger.__MAX__) ? 0 : option.GetInteger(key);
                // For example, a value of 0 is skipped. A value of 5 whose label reads L writes "L
                // : " followed by 5 as converted by the label's number format.
                if (0 != value && null != label)
                    AddOption(control, label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value));
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPercent key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent)))
            {
                var label = container.SearchCode(key.ToString());
                // Percent and permill values are passed to the label's number format as their raw
                // integer, and that format converts them for display.
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPercent.__MAX__) ? 0 : option.GetPercent(key).RawValue;
                if (0 != value && null != label)
                    AddOption(control, label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value));
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EPermill key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill)))
            {
                var label = container.SearchCode(key.ToString());
                int value = key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EPermill.__MAX__) ? 0 : option.GetPermill(key).RawValue;
                if (0 != value && null != label)
                    AddOption(control, label.Label.Value + " : " + (label.UINumberFormat.Value as LabelFormat).GetConvertValue(key, value));
            }
            foreach (Logic.NTable.NSubFlyweight.Option.Type.EBoolean key in Enum.GetValues(typeof(Logic.NTable.NSubFlyweight.Option.Type.EBoolean)))
            {
                var label = container.SearchCode(key.ToString());
                // For boolean options, a true value writes the label alone, with no value after
                // it.
                bool value = !key.Equals(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.__MAX__) && option.GetBoolean(key);
                if (value && null != label)
                    AddOption(control, label.Label.Value);
            }
        }
    }
}
