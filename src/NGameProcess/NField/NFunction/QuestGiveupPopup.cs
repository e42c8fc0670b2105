/*
 * Shows a confirmation popup for giving up a quest task. Open either creates the popup through the
 * UI loader or rebuilds the existing one. In the first case the task waits on
 * Field.QuestGiveupPopup.Flyweight until LoadComplete wires the confirm button and fills the
 * title. Close unloads the popup only once its control has loaded.
 */
namespace NGameProcess.NField.NFunction
{
    public static class QuestGiveupPopup
    {
        private static void Initialize()
        {
            NGameObject.NControl.QuestGiveupPopup control = NGameObject.NObject.Static.Instance.Field.QuestGiveupPopup.Control;
            control.Enable(false);
            control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestGiveupPopup.Confirm();
        }

        public static void Open(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestGiveupPopup != null)
            {
                // A popup whose control is still null is still loading. Only the task is replaced,
                // so LoadComplete builds the popup with the latest request.
                if (null == (UnityEngine.Object)field.QuestGiveupPopup.Control)
                {
                    field.QuestGiveupPopup.Flyweight = questFlyweight;
                    return;
                }

                BuildPopup(questFlyweight);
            }
            else
            {
                field.QuestGiveupPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestGiveupPopup>.Load(LoadComplete);
                // Stored after Load returns; LoadComplete reads the task from the field.
                field.QuestGiveupPopup.Flyweight = questFlyweight;
            }
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.QuestGiveupPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert((object)objectControl == (object)field.QuestGiveupPopup);

            Initialize();

            BuildPopup(field.QuestGiveupPopup.Flyweight);
        }

        /// <summary>
        /// Overload for the raw resource callback. Field.LoadCompleteUI handles the loaded object
        /// first, and then the same setup runs as in the other overload.
        /// </summary>
        private static void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);

            Initialize();

            BuildPopup(field.QuestGiveupPopup.Flyweight);
        }

        private static bool BuildPopup(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.QuestGiveupPopup control = field.QuestGiveupPopup.Control;

            string titleString = string.Empty;
            ClientLogic.Table.NXml.Quest.Flyweight quest = questFlyweight.pair as ClientLogic.Table.NXml.Quest.Flyweight;
            if (quest != null)
            {
                // Angle brackets surround the title. Without client data the title is empty, and
                // only the color tag is written.
                titleString = "<" + quest.Title + ">";
            }

            control.TitleText.SetText("[F37200]" + titleString);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.QuestGiveupPopup.Control);
            return true;
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A popup that is still loading is left in place, so its pending LoadComplete still
            // finds it.
            if (field.QuestGiveupPopup == null || null == (UnityEngine.Object)field.QuestGiveupPopup.Control)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestGiveupPopup>.Unload(field.QuestGiveupPopup);
            field.QuestGiveupPopup = null;
        }
    }
}
