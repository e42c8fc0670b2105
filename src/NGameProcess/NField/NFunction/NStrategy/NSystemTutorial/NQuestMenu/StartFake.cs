/*
 * Replaces the quest menu's lists with fake quests for the tutorial. It saves the real lists and
 * recommendation in a new tutorial Context, which QuestMenu ClearFake later restores. Each
 * colon-separated code in the arguments is looked up. The first one found becomes an in-progress
 * task registered in the user's task tree, and any others go to the startable list. The menu is
 * then refreshed and the fake task selected as the recommendation.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu
{
    using System.Collections.Generic;
    using Logic.NTable.NFlyweight.NQuest;
    using static NGameObject.NObject.NField.Quest;
    using NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu;
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 퀘스트메뉴 목록에 가짜데이터를 삽입하는 전략
    /// </summary>
    public class StartFake : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "QuestMenu_StartFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            if(null == field.QuestMenu || null == field.QuestMenu.Control) { return; }

            var container = args.Split(':');
            if(1 > container.Length) { return; }

            Task.BinaryFlyweight fakeTask = null;
            List<Task.BinaryFlyweight> fakeTaskList = new List<Task.BinaryFlyweight>();

            // Codes with no match are skipped. For example, with "A:X:B" where X is unknown, A
            // becomes the fake in-progress task and B a startable one.
            foreach(var code in container)
            {
                var findTask = Task.Static.Instance.BinaryParentContainer.SearchCode(code);
                if(null == findTask) { continue; }

                if(null == fakeTask)
                {
                    fakeTask = findTask;
                }
                else
                {
                    fakeTaskList.Add(findTask);
                }
            }

            // When no code resolves, nothing changes and no context is created.
            if(null == fakeTask) { return; }

            Context context = new Context();
            // Any context already held by the active subject is replaced.
            field.SystemTutorial.ActiveSubject.Context = context;

            // The four real lists and the recommendation are copied into the context before being
            // cleared, so that ClearFake can put them back.
            foreach(var originStartableTask in field.Quest.StartList)
            {
                context.StartableList.Add(originStartableTask);
            }

            foreach(var originProcessTask in field.Quest.ProcessList)
            {
                context.ProcessList.Add(originProcessTask);
            }

            foreach(var originCompleteTask in field.Quest.CompleteList)
            {
                context.CompleteList.Add(originCompleteTask);
            }

            foreach(var originDrawnearTask in field.Quest.DrawnearList)
            {
                context.DrawnearList.Add(originDrawnearTask);
            }

            context.RecommendTask = field.Quest.Recommend.Task;
            context.RecommendWeight = field.Quest.Recommend.Weight;

            field.Quest.StartList.Clear();
            field.Quest.ProcessList.Clear();
            field.Quest.CompleteList.Clear();
            field.Quest.DrawnearList.Clear();

            // After clearing, the menu shows only the fake entries added below.
            field.Quest.Recommend.Clear();

            ushort fakeQuestindex = fakeTask.QuestIndex;
            context.fakeQuestindex = fakeQuestindex;

            global::Logic.NFeature.NProperty.Quest.Task originTask = null;
            // If the user already has a task under the fake's quest index, it is kept as RunTask
            // and removed, so the Add below does not meet an existing key.
            if(global::Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(fakeQuestindex, out originTask))
            {
                context.RunTask = originTask;
                global::Logic.Static.Entity.User.Property.Quest.TaskTree.Remove(fakeQuestindex);
            }

            global::Logic.NFeature.NProperty.Quest.Task newTask = new global::Logic.NFeature.NProperty.Quest.Task();
            // The fake task is initialized with four purpose values, all 0, for the current
            // character.
            int[] taskFeaturePurposes = new int[4];
            newTask.Initialize(fakeTask, fakeTask.RootTask, taskFeaturePurposes, global::Logic.Static.Entity.User.Property.Player.CharNo);
            global::Logic.Static.Entity.User.Property.Quest.TaskTree.Add(fakeQuestindex, newTask);

            field.Quest.ProcessList.Add(newTask.TaskFlyweight);
            // The fake task becomes the only in-progress entry and the recommendation, with
            // Process weight.
            field.Quest.Recommend.Set(newTask.TaskFlyweight, TRecommend.EWeight.Process);

            foreach(var fakeStartableTask in fakeTaskList)
            {
                // Extra codes are added through their RootTask, not the found task itself.
                field.Quest.StartList.Add(fakeStartableTask.RootTask);
            }

            NFunction.QuestMenu.RefreshList();

            // The selection is cleared before SelectQuest so that the recommended fake task is
            // selected fresh.
            field.QuestMenu.Control.SelectedTask = null;
            NFunction.QuestMenu.SelectQuest(field.QuestMenu.Control.RecommendTask, false);
        }
    }
}
