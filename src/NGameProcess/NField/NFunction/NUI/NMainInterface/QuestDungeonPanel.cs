/*
 * Shows and hides the quest dungeon side panel on the main interface using the same scheme as the
 * party panel. Open and Close control the root object and the side container's flag. Enable and
 * Disable control the inner panel and the toggle button state. Initialize closes the panel and
 * attaches the toggle handler.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    public static class QuestDungeonPanel
    {
        /// <summary>
        /// enable decides whether the inner panel starts open or collapsed once the root is shown.
        /// </summary>
        public static void Open(bool enable)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestDungeonPanel;

            e.gameObject.SetActive(true);
            cs.MainInterface.Control.SidePanelContainer.EnableQuestDungeonPanel = true;
            
            if (false == enable)
                Disable();
            else
                Enable();
        }

        /// <summary>
        /// Hides the root, clears the container flag, and collapses the inner panel, so a later
        /// Open starts collapsed unless enable is true.
        /// </summary>
        public static void Close()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestDungeonPanel;

            e.gameObject.SetActive(false);
            cs.MainInterface.Control.SidePanelContainer.EnableQuestDungeonPanel = false;

            Disable();
        }

        public static bool IsActive()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestDungeonPanel.gameObject.activeSelf;
        }

        /// <summary>
        /// Shows the inner panel and marks the toggle as on before refreshing the content.
        /// </summary>
        public static void Enable()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestDungeonPanel;
            e.Panel.SetActive(true);
            e.ToggleButton.SetState(true, true);

            UpdatePanel();
        }

        public static void Disable()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestDungeonPanel;

            e.Panel.SetActive(false);
            e.ToggleButton.SetState(false, true);
        }

        public static bool IsActivePanel()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestDungeonPanel.Panel.activeSelf;
        }

        /// <summary>
        /// Closing first puts both the root and inner panel in the hidden state before the toggle
        /// handler is attached.
        /// </summary>
        public static void Initialize() 
        {
            Close();

            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.QuestDungeonPanel;
            // ToggleButton Setting
            e.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestDungeon.Toggle();
        }

        /// <summary>
        /// Enable calls this method after showing the panel. Its body is empty, so the call changes
        /// nothing.
        /// </summary>
        public static void UpdatePanel()
        {

        }

        }

}
