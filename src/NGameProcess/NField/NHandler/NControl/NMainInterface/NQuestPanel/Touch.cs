/*
 * Handles a tap on one quest entry and holds that entry's quest task flyweight. A quest the player
 * cannot start yet only shows a level message. With no focused navigation, the tap starts
 * navigating to this quest and refreshes the page. Tapping the quest already in focus stops
 * navigation on the server and locally, then releases the focus.
 */
using System;


namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NQuestPanel
{
    public class Touch : NBase.NObject.IHandler
    {
        /// <summary>
        /// Set once in the constructor and compared with the focused quest on each tap.
        /// </summary>
        private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweight;
        public Touch(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweight)
        {
            this.flyweight = flyweight;
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
			if (!NFunction.NUI.NMainInterface.QuestPanel.IsStartable(flyweight)) {
				NFunction.NUI.SystemMessage.Notify("Quest_CanNotStart_LackLevel");
				return;
			}

            bool isFocusNavigation = NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.IsFocusNavigation();
            if (!isFocusNavigation)
            {
                NFunction.NUI.NMainInterface.QuestPanel.StartNavigation(flyweight);
                NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();
            }
            else
            {
                Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight focusQuest = NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.GetFocusQuest();
                // Tapping a different quest while another one is focused does nothing.
                if (flyweight.Equals(focusQuest))
                {                    
                    bool isNavigate = Logic.Static.Entity.User.Property.Control.NavigateWorld;
                    if (true == isNavigate)
                        Logic.NPerform.NGame.NWorld.CN_CancelNavigateWorld.Send();

                    NGameObject.NObject.Static.Instance.Field.QuestNavigation.Stop(false);
                    NFunction.NUI.NMainInterface.QuestPanel.ReleaseNavigation();
                }
            }
        }
    }
}
