namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    /// <summary>
    /// The side container that holds the quest, party and dungeon panels behind one toggle.
    /// </summary>
    public static class SidePanelContainer
    {
        public static void Open()
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.SidePanelContainer;
            e.Container.SetActive(true);
            e.ToggleButton.SetState(true, true);
            UpdateNewMark();
        }

        public static void Close()
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.SidePanelContainer;
            e.Container.SetActive(false);
            e.ToggleButton.SetState(false, true);
            UpdateNewMark();
        }

        public static bool IsActive()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.SidePanelContainer.Container.activeSelf;
        }

        /// <summary>
        /// True while the container is shown with at least one of its panels in it.
        /// </summary>
        public static bool IsActivePanel()
        {
            var e = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.SidePanelContainer;
            return IsActive() && (e.EnableQuestPanel || e.EnablePartyPanel || e.EnableMiniDungeonPanel || e.EnableNetPyramidPanel || e.EnableQuestDungeonPanel);
        }

        /// <summary>
        /// A closed container carries the new mark of the quest or party panel inside it.
        /// </summary>
        public static void UpdateNewMark()
        {
            var control = NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
            // Nothing to mark until the main interface has loaded.
            if (null == control)
                return;
            bool inner = (control.SidePanelContainer.EnableQuestPanel && control.QuestPanel.NewMark.activeSelf)
                || (control.SidePanelContainer.EnablePartyPanel && control.PartyPanel.NewMark.activeSelf);
            bool active = false == IsActive() && inner;
            if (active != control.SidePanelContainer.NewMark.activeSelf)
                control.SidePanelContainer.NewMark.SetActive(active);
        }
    }
}
