/*
 * Button handlers for the quest menu window, sharing the menu control's SelectedTask and its
 * QuestGiveupPopup. Giveup stores the selected quest in the popup, shows its title and shows the
 * popup. GiveupCancel clears the popup and hides it. GiveupConfirm sends the give-up request for
 * the stored quest, so it has nothing to send until Giveup has run. CheckAlarm registers or
 * unregisters a quest on the alarm panel, SelectQuest changes the selection, Navigation starts
 * travel for the selected task, and Close clears the menu's new mark before closing.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class CheckAlarm : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // The QuestItem row comes from Temp.Key. The alarm works on the task's Quest
            // flyweight, whose QuestIndex keys the alarm tree.
            NGameObject.NControl.NQuestMenu.QuestItem questItemControl = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NQuestMenu.QuestItem;
            Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight binaryFlyweight = questItemControl.TaskFlyweight.Quest;

            // An active Basic state on the alarm button means the quest is shown as registered, so
            // this path unregisters it. Either call returning false shows the same not-enough-slot
            // notice.
            if (questItemControl.AlarmButton.Basic.activeInHierarchy)
            {
                if (false == NFunction.NUI.NMainInterface.QuestPanel.UnregistSkip(binaryFlyweight))
                    NFunction.NUI.SystemMessage.Notify("QuestAlarm_NotEnoughSlot");
            }
            else
            {
                if (false == NFunction.NUI.NMainInterface.QuestPanel.RegistSkip(binaryFlyweight))
                    NFunction.NUI.SystemMessage.Notify("QuestAlarm_NotEnoughSlot");
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The button state is read back from the alarm tree rather than flipped, so it
            // reflects what RegistSkip or UnregistSkip actually did, including a failed call.
            if (true == field.Quest.SortedAlarmTree.ContainsKey(binaryFlyweight.QuestIndex))
                questItemControl.AlarmButton.SetState(true, true);
            else
                questItemControl.AlarmButton.SetState(false, true);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // The quest new mark is cleared before closing, and Menu.Enable runs only when
            // CheckMemory returns true.
            NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Quest, false);
            NFunction.QuestMenu.Close();

            if (NFunction.NUI.Menu.CheckMemory())
                NFunction.NUI.Menu.Enable();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class Giveup : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NControl.QuestMenu questMenuControl = NGameObject.NObject.Static.Instance.Field.QuestMenu.Control;
            if (questMenuControl.SelectedTask == null) return;

            // The popup opens only for a quest still in the user's TaskTree and only when it is
            // not already visible, so a repeated tap does not overwrite the stored quest.
            if (false == Logic.Static.Entity.User.Property.Quest.TaskTree.ContainsKey(questMenuControl.SelectedTask.Quest.QuestIndex))
                return;

            if (questMenuControl.QuestGiveupPopup.gameObject.activeInHierarchy == true) return;

            // GiveupConfirm reads this field later, which ties the confirmation to the quest whose
            // title is shown now.
            questMenuControl.QuestGiveupPopup.QuestFlyweight = questMenuControl.SelectedTask.Quest;

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("< ");
            
            // The title comes from the pair object as an XML quest flyweight. A title "X" gives "<
            // X >", and a pair of another type leaves the text as "<  >".
            ClientLogic.Table.NXml.Quest.Flyweight flyweight = questMenuControl.QuestGiveupPopup.QuestFlyweight.pair as ClientLogic.Table.NXml.Quest.Flyweight;
            if (flyweight != null)
                stringBuilder.Append(flyweight.Title);

            stringBuilder.Append(" >");
            
            // The text is prefixed with a fixed markup tag before being set on the popup.
            questMenuControl.QuestGiveupPopup.TitleText.SetText("[F37200]" + stringBuilder.ToString());
            
            questMenuControl.QuestGiveupPopup.gameObject.SetActive(true);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class GiveupCancel : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NControl.QuestMenu questMenuControl = NGameObject.NObject.Static.Instance.Field.QuestMenu.Control;

            // Clearing QuestFlyweight makes a later GiveupConfirm return at once.
            questMenuControl.QuestGiveupPopup.QuestFlyweight = null;
            questMenuControl.QuestGiveupPopup.gameObject.SetActive(false);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class GiveupConfirm : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NControl.QuestMenu questMenuControl = NGameObject.NObject.Static.Instance.Field.QuestMenu.Control;

            // Null means Giveup has not filled the popup, or Cancel or an earlier confirm has
            // cleared it, so nothing is sent.
            if (questMenuControl.QuestGiveupPopup.QuestFlyweight == null) return;

            // The index comes from the popup's stored quest rather than from SelectedTask.
            ushort questIndex = questMenuControl.QuestGiveupPopup.QuestFlyweight.QuestIndex;

            // If the quest has left TaskTree, the handler returns without sending anything and
            // leaves QuestFlyweight set.
            bool hasQuest = Logic.Static.Entity.User.Property.Quest.TaskTree.ContainsKey(questIndex);
            if (false == hasQuest)
                return;

            Logic.NPerform.NGame.NQuest.CQ_Giveup.Send(questIndex);

            // 버튼 상태 해제
            questMenuControl.QuestGiveupPopup.QuestFlyweight = null;
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class Navigation : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NControl.QuestMenu questMenuControl = NGameObject.NObject.Static.Instance.Field.QuestMenu.Control;
            if (questMenuControl.SelectedTask == null) return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.Agent agent = field.PC;
            // Navigation is refused with one notice while the player is dead, while its base stock
            // action is inactive, or while Property.Control.Enable is true.
            if (agent.ActionNew.IsDead
                || agent.ActionNew.Stock.Base.IsActive == false
                || agent.LogicAgent.Property.Control.Enable)
            {
                NFunction.NUI.SystemMessage.Notify("Quest_CanNotUseNavigation");
                return;
            }

            // A bag counts as full when Size is at most NumerableItemCount; for example, Size 40
            // with 40 items shows both notices and starts no navigation.
            if (Logic.Static.Entity.User.Bag.Size <= Logic.Static.Entity.User.Bag.NumerableItemCount)
            {
                NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFull");
                NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFullRetry");
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight value1;
            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight value2;

            // OpenQuest receives the selected task and fills a world flyweight and a dummy
            // flyweight through its out parameters.
            NFunction.Navigation.OpenQuest(questMenuControl.SelectedTask, out value1, out value2);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class NavigationCancel : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class NavigationConfirm : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestMenu
{
    public class SelectQuest : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NControl.NQuestMenu.QuestItem questItemControl = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NQuestMenu.QuestItem;
            NGameObject.NControl.QuestMenu questMenuControl = NGameObject.NObject.Static.Instance.Field.QuestMenu.Control;

            // Tapping the row that is already selected returns early, so SelectQuest runs only on
            // a change, with false as its second argument.
            if (questItemControl.TaskFlyweight == questMenuControl.SelectedTask)
                return;

            NFunction.QuestMenu.SelectQuest(questItemControl.TaskFlyweight, false);
        }
    }
}
