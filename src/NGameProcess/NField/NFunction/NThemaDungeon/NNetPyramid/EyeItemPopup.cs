/*
 * Shows a popup that lists every eye item of one pyramid mode. Open loads the popup object, puts
 * it in the field's EyeItemPopup slot, and records the flyweight and mode index on it.
 * LoadComplete then reads those two values to fill the list. Close unloads the object and empties
 * the slot, so a second Open does nothing until Close has run.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid
{
    /// <summary>
    /// Lists the eye items of a pyramid mode with icon, name and description. Field.EyeItemPopup
    /// holds it.
    /// </summary>
    public static class EyeItemPopup
    {
        public static void Open(Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.Flyweight flyweight, int modeIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // Only one popup exists at a time: while the slot is taken, a call does nothing, even
            // one asking for another mode.
            if (null != field.EyeItemPopup)
                return;

            var popup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup>.Load(LoadComplete);
            field.EyeItemPopup = popup;
            popup.Flyweight = flyweight;
            popup.ModeIndex = modeIndex;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup objectControl)
        {
            var control = objectControl.Control;
            control.CloseButton.Handler = new NHandler.NControl.NThemaDungeon.NNetPyramid.NEyeItemPopup.Close();
            // Removes rows left from an earlier fill before one row is added per eye item, in the
            // mode's order.
            control.InfoList.RemoveAll();

            Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.ModeElement mode;
            // A mode index missing from the tree leaves the list empty, but the popup is still
            // shown with its close button wired.
            if (objectControl.Flyweight.ModeTree.TryGetValue(objectControl.ModeIndex, out mode))
            {
                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                foreach (Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.EyeData eye in mode.Eye)
                {
                    var eyeItem = eye.Code.Flyweight;
                    var item = control.InfoList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NThemaDungeon.NNetPyramid.NEyeItemPopup.ListItem;
                    item.Icon.SetSprite(eyeItem.IconName.Value);
                    item.Name.SetText(language.GetMessage(eyeItem.NameLanguage.Value));
                    item.Desc.SetText(language.GetMessage(eyeItem.DescLanguage.Value));
                }
            }
            control.Enable(true);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.EyeItemPopup)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.EyeItemPopup>.Unload(field.EyeItemPopup);
            field.EyeItemPopup = null;
        }
    }
}
