/*
 * Button handlers for the main-interface quest alarm. Each one acts only in OnUp, and its other
 * input callbacks do nothing. SelectNext and SelectPrev walk field.Quest.SortedAlarmTree in
 * enumeration order to find the entry after or before questAlarm.SelectQuest, wrapping at either
 * end, and pass it to NFunction.QuestAlarm.SelectQuest. Toggle hides the party alarm list if it is
 * showing and then flips the quest alarm list between shown and hidden.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
    public class SelectNext : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm = field.MainInterface.Control.QuestAlarm;

            // With zero or one alarm there is nothing to cycle to, so the current selection is
            // left as it is.
            if (field.Quest.SortedAlarmTree.Count <= 1) return;

            Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight next = null;
            bool found = false;
            // found is set on the entry that matches the selection, so the next iteration captures
            // its successor. For keys 3, 7, 9 with 7 selected, the result is 9.
            foreach (System.Collections.Generic.KeyValuePair<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> iter in field.Quest.SortedAlarmTree)
            {
                if (found)
                {
                    next = iter.Value;
                    break;
                }

                if (iter.Value == questAlarm.SelectQuest)
                    found = true;
            }
            // If the selection is the last entry or matches none, next stays null and wraps to the
            // first entry. With 9 selected in 3, 7, 9, the result is 3.
            if (next == null) next = System.Linq.Enumerable.First(field.Quest.SortedAlarmTree).Value;

            NGameProcess.NField.NFunction.QuestAlarm.SelectQuest(next);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
    public class SelectPrev : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm = field.MainInterface.Control.QuestAlarm;

            if (field.Quest.SortedAlarmTree.Count <= 1) return;

            Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight prev = null;
            // prev holds the entry seen just before the match, because the loop breaks before it
            // can overwrite it.
            foreach (System.Collections.Generic.KeyValuePair<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> iter in field.Quest.SortedAlarmTree)
            {
                if (iter.Value == questAlarm.SelectQuest)
                    break;

                prev = iter.Value;
            }
            // A null prev means the selection is the first entry or is absent, so the choice wraps
            // to the last entry. With 3 selected in 3, 7, 9, the result is 9.
            if (prev == null) prev = System.Linq.Enumerable.Last(field.Quest.SortedAlarmTree).Value;

            NGameProcess.NField.NFunction.QuestAlarm.SelectQuest(prev);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
    public class Toggle : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm = field.MainInterface.Control.QuestAlarm;
            NGameObject.NControl.NMainInterface.PartyAlarm partyAlarm = field.MainInterface.Control.PartyAlarm;

            // The party list is hidden and its toggle button set to false first, so the party list
            // ends up hidden whichever way the quest list goes.
            if (partyAlarm.ListSet.activeInHierarchy)
            {
                partyAlarm.ListSet.SetActive(false);
                partyAlarm.ToggleButton.SetState(false, true);
            }

            if (questAlarm.ListSet.activeInHierarchy)
                NFunction.QuestAlarm.HideListSet();
            else
                NFunction.QuestAlarm.ShowListSet();
        }
    }
}
