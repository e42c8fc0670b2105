/*
 * Undoes QuestMenu StartFake using the Context it stored. It refills the four quest lists and the
 * recommendation from the saved copies. It then takes the fake task out of the user's task tree,
 * puts back the task it replaced, refreshes the quest menu and reselects the recommended quest.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 퀘스트메뉴 목록에 가짜데이터를 제거하는 전략
    /// </summary>
    public class ClearFake : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "QuestMenu_ClearFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            if(null == field.QuestMenu || null == field.QuestMenu.Control) { return; }
            
            NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu.Context context = field.SystemTutorial.ActiveSubject.Context as NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu.Context;
            // Without StartFake's context there is nothing to restore, so the current (fake) state
            // is kept.
            if(null == context) { return; }

            // The lists are cleared first so that the fake entries StartFake added do not remain
            // next to the restored ones.
            field.Quest.StartList.Clear();
            field.Quest.ProcessList.Clear();
            field.Quest.CompleteList.Clear();
            field.Quest.DrawnearList.Clear();

            // Each list is refilled in its saved order. The order in which the four lists are
            // restored does not matter, since they are independent.
            foreach(var startableTask in context.StartableList)
            {
                field.Quest.StartList.Add(startableTask);
            }

            foreach(var completeTask in context.CompleteList)
            {
                field.Quest.CompleteList.Add(completeTask);
            }

            foreach(var processTask in context.ProcessList)
            {
                field.Quest.ProcessList.Add(processTask);
            }

            foreach(var drawnearTask in context.DrawnearList)
            {
                field.Quest.DrawnearList.Add(drawnearTask);
            }

            // The recommended task and weight captured before the fake was inserted come back
            // together.
            field.Quest.Recommend.Set(context.RecommendTask, context.RecommendWeight);

            // The fake task is removed by the quest index StartFake recorded. RunTask is non-null
            // only if the user already had a task under that index, and it is re-added under its
            // own quest index.
            Logic.Static.Entity.User.Property.Quest.TaskTree.Remove(context.fakeQuestindex);
            if(null != context.RunTask)
            {
                Logic.Static.Entity.User.Property.Quest.TaskTree.Add(context.RunTask.QuestFlyweight.QuestIndex, context.RunTask);
            }

            // The menu is refreshed after the lists and task tree are restored, so it shows the
            // original data.
            NFunction.QuestMenu.RefreshList();

            // The selection is cleared and the recommended quest reselected only when the control
            // has a recommended task.
            if(null != field.QuestMenu.Control.RecommendTask)
            {
                field.QuestMenu.Control.SelectedTask = null;
                NFunction.QuestMenu.SelectQuest(field.QuestMenu.Control.RecommendTask, false);
            }
        }
    }
}
