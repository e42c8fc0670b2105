using System;
using System.Collections.Generic;

using TaskFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;
using DummyFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight;
using ActiveStrategy = NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy;
using ConditionStrategy = NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition.IStrategy;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The player's quests as the field shows them: which quests can be reported, are running, can
    /// be started or come soon; who gives them; the quest marks over NPC heads; the NPCs and
    /// portals that quests show, hide or redirect.
    /// </summary>
    public static class Quest
    {
        private static Logic.NFeature.NProperty.Quest Property
        {
            get { return Logic.Static.Entity.User.Property.Quest; }
        }

        private static int Level
        {
            get { return Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value; }
        }

        #region 상태
        // All goals of the running task are reached.
        private static bool IsComplete(Logic.NFeature.NProperty.Quest.Task task)
        {
            foreach (Logic.NFeature.NProperty.Quest.Passive passive in task.PassiveTree.Values)
            {
                if (passive.Count < passive.Flyweight.Count)
                    return false;
            }
            return true;
        }

        // An event quest counts only inside its event time.
        private static bool IsInEvent(TaskFlyweight quest)
        {
            if (quest.Event.Null)
                return true;
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            return quest.Event.StartTime <= now && now <= quest.Event.EndTime;
        }

        // Every condition of the quest holds; a condition without a strategy holds.
        private static bool CheckCondition(TaskFlyweight quest)
        {
            foreach (Swift.Infra.NFlyweight.IStrategy strategy in quest.Condition.StrategyList)
            {
                ConditionStrategy condition = strategy as ConditionStrategy;
                if (null != condition && false == condition.CheckCondition(quest))
                    return false;
            }
            return true;
        }

        // Neither running nor finished, in its event time and every condition holds.
        private static bool IsStartable(TaskFlyweight quest)
        {
            if (Property.TaskTree.ContainsKey(quest.QuestIndex) || Property.HistoryTree.ContainsKey(quest.QuestIndex))
                return false;
            return IsInEvent(quest) && CheckCondition(quest);
        }

        // The player has come to the task: its quest is finished, or runs at that step or later.
        private static bool IsReached(TaskFlyweight task)
        {
            if (null == task)
                return false;
            if (Property.HistoryTree.ContainsKey(task.QuestIndex))
                return true;

            Logic.NFeature.NProperty.Quest.Task running;
            return Property.TaskTree.TryGetValue(task.QuestIndex, out running) && running.TaskFlyweight.SubIndex >= task.SubIndex;
        }

        private static ActiveStrategy Active(TaskFlyweight task)
        {
            return (null == task) ? null : task.Active.Type as ActiveStrategy;
        }
        #endregion

        #region 목록
        /// <summary>
        /// Rebuilds the quest lists: tasks to report, running tasks, quests to start, and the
        /// quests of the next level gate; the recommendation is the strongest of them. Returns
        /// whether a quest became startable that was not before.
        /// </summary>
        public static bool SelectQuestList(List<TaskFlyweight> completeList, List<TaskFlyweight> processList, List<TaskFlyweight> startList, List<TaskFlyweight> drawnearList, NGameObject.NObject.NField.Quest.TRecommend recommend)
        {
            HashSet<TaskFlyweight> before = new HashSet<TaskFlyweight>(startList);
            completeList.Clear();
            processList.Clear();
            startList.Clear();
            drawnearList.Clear();

            foreach (Logic.NFeature.NProperty.Quest.Task task in Property.TaskTree.Values)
            {
                if (IsComplete(task))
                    completeList.Add(task.TaskFlyweight);
                else
                    processList.Add(task.TaskFlyweight);
            }

            int level = Level;
            int nextGate = int.MaxValue;
            List<TaskFlyweight> gated = new List<TaskFlyweight>();
            foreach (TaskFlyweight quest in Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer)
            {
                if (IsStartable(quest))
                {
                    startList.Add(quest);
                    continue;
                }
                // Quests only the level keeps back come soon; the nearest level gate is listed.
                if (level < quest.Condition.MinLevel
                    && false == Property.TaskTree.ContainsKey(quest.QuestIndex)
                    && false == Property.HistoryTree.ContainsKey(quest.QuestIndex)
                    && IsInEvent(quest))
                {
                    gated.Add(quest);
                    nextGate = Math.Min(nextGate, quest.Condition.MinLevel);
                }
            }
            foreach (TaskFlyweight quest in gated)
            {
                if (quest.Condition.MinLevel == nextGate)
                    drawnearList.Add(quest);
            }

            recommend.Clear();
            if (0 < completeList.Count)
                recommend.Set(completeList[0], NGameObject.NObject.NField.Quest.TRecommend.EWeight.Complete);
            else if (0 < processList.Count)
                recommend.Set(processList[0], NGameObject.NObject.NField.Quest.TRecommend.EWeight.Process);
            else if (0 < startList.Count)
                recommend.Set(startList[0], NGameObject.NObject.NField.Quest.TRecommend.EWeight.Startable);
            else if (0 < drawnearList.Count)
                recommend.Set(drawnearList[0], NGameObject.NObject.NField.Quest.TRecommend.EWeight.Drawnear);

            // The running event quest is recommended beside the others.
            foreach (TaskFlyweight task in processList)
            {
                if (TaskFlyweight.ESort.Event == task.Quest.Sort && IsInEvent(task.Quest))
                {
                    recommend.SetEvent(task, Swift.Infra.Clock.Static.ServerTime.LocalTime());
                    break;
                }
            }

            foreach (TaskFlyweight quest in startList)
            {
                if (false == before.Contains(quest))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The quests the player handles alone: the self handled steps that follow finished ones
        /// (the step whose talk reports them), and startable quests that start by themselves.
        /// Returns how many were found.
        /// </summary>
        public static int SelectSelfQuestList(List<TaskFlyweight> completeList, List<TaskFlyweight> startList)
        {
            foreach (Logic.NFeature.NProperty.Quest.Task task in Property.TaskTree.Values)
            {
                ActiveStrategy next = Active(task.TaskFlyweight.NextTask);
                if (IsComplete(task) && null != next && next.CanSelf(task.TaskFlyweight.NextTask))
                    completeList.Add(task.TaskFlyweight.NextTask);
            }
            foreach (TaskFlyweight quest in Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer)
            {
                ActiveStrategy active = Active(quest);
                if (null != active && active.CanSelf(quest) && IsStartable(quest))
                    startList.Add(quest);
            }
            return completeList.Count + startList.Count;
        }

        /// <summary>
        /// The quests an NPC takes: the steps of it that follow finished ones (the step whose talk
        /// reports them), and startable quests it gives. Returns how many were found.
        /// </summary>
        public static int SelectNpcQuestList(DummyFlyweight npc, List<TaskFlyweight> completeList, List<TaskFlyweight> startList)
        {
            if (null == npc)
                return 0;

            foreach (Logic.NFeature.NProperty.Quest.Task task in Property.TaskTree.Values)
            {
                TaskFlyweight next = task.TaskFlyweight.NextTask;
                ActiveStrategy active = Active(next);
                if (IsComplete(task) && null != active && active.CanTalk(next, npc))
                    completeList.Add(next);
            }
            foreach (TaskFlyweight task in npc.Npc.QuestActiveList)
            {
                // Only a quest's first step starts it.
                if (task != task.RootTask && null != task.RootTask)
                    continue;
                ActiveStrategy active = Active(task);
                if (null != active && active.CanTalk(task, npc) && IsStartable(task) && false == startList.Contains(task))
                    startList.Add(task);
            }
            return completeList.Count + startList.Count;
        }

        /// <summary>
        /// The lists are rebuilt when next read, and every quest mark is drawn again.
        /// </summary>
        public static void SetRefreshFlags()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
                return;

            field.Quest.Refresh = true;
            if (null != field.PC)
                field.PC.RefreshQuest = true;

            foreach (var pair in Logic.NFeature.NAgent.Static.Container)
            {
                var agent = pair.Value.Pair as NGameObject.NObject.NField.Agent;
                if (null != agent)
                    agent.RefreshQuest = true;
            }
        }

        /// <summary>
        /// Every frame: an event quest that has ended leaves the recommendation.
        /// </summary>
        public static void UpdateEventQuest()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            TaskFlyweight eventTask = field.Quest.Recommend.EventTask;
            if (null != eventTask && false == IsInEvent(eventTask.Quest))
                SetRefreshFlags();
        }
        #endregion

        #region 목표
        /// <summary>
        /// True for a step with goals to hunt or collect.
        /// </summary>
        public static bool CheckPassive(TaskFlyweight task)
        {
            return null != task && 0 < task.Passive.Count;
        }

        /// <summary>
        /// The same for a step the player runs.
        /// </summary>
        public static bool CheckPassive(Logic.NFeature.NProperty.Quest.Task task)
        {
            return null != task && CheckPassive(task.TaskFlyweight);
        }

        /// <summary>
        /// Where the step leads: the NPC it is handled with, else the first monster to hunt.
        /// </summary>
        public static DummyFlyweight SearchTarget(TaskFlyweight task)
        {
            if (null == task)
                return null;
            if (null != task.Active.DummyCode)
                return task.Active.DummyCode;

            foreach (TaskFlyweight.PassiveElement passive in task.Passive)
            {
                if (TaskFlyweight.EPassive.Monster == passive.eSort && null != passive.Flyweight as DummyFlyweight)
                    return passive.Flyweight as DummyFlyweight;
            }
            return null;
        }

        /// <summary>
        /// The monsters still to be hunted for the running step. False when there is none.
        /// </summary>
        public static bool SelectPassiveDummy(Logic.NFeature.NProperty.Quest.Task task, Dictionary<DummyFlyweight, DummyFlyweight> dummyTree)
        {
            foreach (Logic.NFeature.NProperty.Quest.Passive passive in task.PassiveTree.Values)
            {
                if (TaskFlyweight.EPassive.Monster != passive.Flyweight.eSort || passive.Count >= passive.Flyweight.Count)
                    continue;
                foreach (object flyweight in passive.Flyweight.FlyweightList)
                {
                    DummyFlyweight dummy = flyweight as DummyFlyweight;
                    if (null != dummy && false == dummyTree.ContainsKey(dummy))
                        dummyTree.Add(dummy, dummy);
                }
            }
            return 0 < dummyTree.Count;
        }

        /// <summary>
        /// One goal line: the memo written for it, else the target's name with the count so far;
        /// a reached goal is blue.
        /// </summary>
        public static string BuildPassiveText(Logic.NFeature.NProperty.Quest.Passive passive)
        {
            TaskFlyweight task = passive.Task.TaskFlyweight;
            int max = passive.Flyweight.Count;
            int count = Math.Min(passive.Count, max);

            string text = null;
            ClientLogic.Table.NXml.Quest.Flyweight xml = (null != task.Quest) ? task.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight : null;
            Dictionary<int, string> memoTree;
            string memo;
            if (null != xml && xml.PassiveMemo.TryGetValue(task.SubIndex, out memoTree) && memoTree.TryGetValue(passive.Index, out memo))
                text = NTag.Static.Instance.Convert(task, memo);

            if (null == text)
                text = string.Format("{0} {1}/{2}", TargetName(passive.Flyweight), count, max);

            if (count >= max)
                return NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue + text + "[-]";
            return BuildPassiveText(text);
        }

        /// <summary>
        /// A goal line in the goal colour.
        /// </summary>
        public static string BuildPassiveText(string text)
        {
            return NGameObject.NObject.NField.NControl.NCommon.TextColor.GrayHighlight + text + "[-]";
        }

        private static string TargetName(TaskFlyweight.PassiveElement element)
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            DummyFlyweight dummy = element.Flyweight as DummyFlyweight;
            if (null != dummy && null != dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)
                return language.GetMessage((dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight).Language);

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item = element.Flyweight as Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
            if (null != item && null != item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)
                return language.GetMessage((item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight).Language);

            return string.Empty;
        }
        #endregion

        #region 포탈
        /// <summary>
        /// A portal opens when every quest step that opens it is reached, and closes when a step
        /// that closes it is reached; hide tells whether the closed portal is hidden too.
        /// </summary>
        public static bool CheckWarpCondition(Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp, out bool hide)
        {
            hide = false;
            foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OffConditionElement off in warp.OffCondition)
            {
                if (IsReached(off.QuestFlyweight))
                {
                    hide = off.PortalHide.Value;
                    return false;
                }
            }
            foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight.OnConditionElement on in warp.OnCondition)
            {
                if (null != on.QuestFlyweight && false == IsReached(on.QuestFlyweight))
                {
                    hide = warp.OnOffConditionHideDefault.Value;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Where the portal leads: the quest field of a running step that redirects it, else its
        /// own place.
        /// </summary>
        public static Logic.NTable.NFlyweight.NWorld.Place.Flyweight CheckWarpToPlace(Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp, out string placeName)
        {
            foreach (TaskFlyweight task in warp.ChangeTaskList)
            {
                Logic.NFeature.NProperty.Quest.Task running;
                if (false == Property.TaskTree.TryGetValue(task.QuestIndex, out running) || running.TaskFlyweight != task)
                    continue;
                if (task.QuestField.Null || null == task.QuestField.World || 0 == task.QuestField.World.PlaceList.Count)
                    continue;

                Logic.NTable.NFlyweight.NWorld.Place.Flyweight place = task.QuestField.World.PlaceList[0];
                placeName = place.Code.Value;
                return place;
            }

            placeName = (null != warp.ToPlace.Flyweight) ? warp.ToPlace.Flyweight.Code.Value : string.Empty;
            return warp.ToPlace.Flyweight;
        }
        #endregion

        #region NPC
        /// <summary>
        /// An NPC hidden by default shows only while a quest running or startable names it.
        /// </summary>
        public static bool CheckQuestNpcShow(DummyFlyweight dummy)
        {
            if (null == dummy || dummy.Npc.QuestHidden.Null || false == dummy.Npc.QuestHidden.DefaultHide)
                return true;

            foreach (Logic.NFeature.NProperty.Quest.Task task in Property.TaskTree.Values)
            {
                foreach (TaskFlyweight.DummyElement element in task.TaskFlyweight.EventShowNpc)
                {
                    if (element.Code == dummy)
                        return true;
                }
            }
            return false;
        }

        public static void UpdateQuestNpcVisible(Logic.NFeature.IAgent logicAgent)
        {
            var agent = logicAgent.Pair as NGameObject.NObject.NField.Agent;
            if (null == agent || Logic.NFeature.NAgent.Type.NPC != logicAgent.Type)
                return;

            bool show = CheckQuestNpcShow(logicAgent.Property.Dummy.Flyweight);
            if (agent.gameObject.activeSelf != show)
                agent.gameObject.SetActive(show);
        }

        /// <summary>
        /// The NPC plays its motions only while it is shown.
        /// </summary>
        public static void UpdateNpcAnimation(Logic.NFeature.IAgent logicAgent)
        {
            var agent = logicAgent.Pair as NGameObject.NObject.NField.Agent;
            if (null == agent || null == agent.Creature || Logic.NFeature.NAgent.Type.NPC != logicAgent.Type)
                return;

            UpdateNpcAnimationInUI(logicAgent.Property.Dummy.Flyweight, agent.Creature);
        }

        /// <summary>
        /// Shows or hides the NPC's creature as the quests want it, and tells whether it is shown.
        /// </summary>
        public static bool UpdateNpcAnimationInUI(DummyFlyweight dummy, NGameObject.NObject.Creature creature)
        {
            bool show = CheckQuestNpcShow(dummy);
            if (null != creature && null != creature.GameObject && creature.GameObject.activeSelf != show)
                creature.GameObject.SetActive(show);
            return show;
        }

        /// <summary>
        /// The mark over an NPC: complete when a step is reported to it, start when it gives a
        /// quest, none else.
        /// </summary>
        public static void RefreshNpcQuestIcon(NGameObject.NObject.NField.Agent agent)
        {
            if (null == agent || null == agent.LogicAgent || Logic.NFeature.NAgent.Type.NPC != agent.LogicAgent.Type)
                return;

            List<TaskFlyweight> completeList = new List<TaskFlyweight>();
            List<TaskFlyweight> startList = new List<TaskFlyweight>();
            SelectNpcQuestList(agent.LogicAgent.Property.Dummy.Flyweight, completeList, startList);
            SetBalloon(agent, completeList, startList);
        }

        /// <summary>
        /// The same mark over the player for the quests handled alone.
        /// </summary>
        public static void RefreshSelfQuestIcon()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.PC)
                return;

            List<TaskFlyweight> completeList = new List<TaskFlyweight>();
            List<TaskFlyweight> startList = new List<TaskFlyweight>();
            SelectSelfQuestList(completeList, startList);
            SetBalloon(field.PC, completeList, startList);
        }

        private static void SetBalloon(NGameObject.NObject.NField.Agent agent, List<TaskFlyweight> completeList, List<TaskFlyweight> startList)
        {
            if (null == agent.QuestBalloon)
            {
                agent.QuestBalloon = new NGameObject.NObject.NField.NHud.QuestBalloon();
                agent.QuestBalloon.Initialize(agent, agent.gameObject.layer, BalloonHeight(agent));
            }

            if (0 == completeList.Count && 0 == startList.Count)
            {
                agent.QuestBalloon.SetActive(false);
                return;
            }

            agent.QuestBalloon.TaskList.Clear();
            agent.QuestBalloon.TaskList.AddRange(completeList);
            agent.QuestBalloon.TaskList.AddRange(startList);
            if (0 < completeList.Count)
                agent.QuestBalloon.QuestComplete();
            else
                agent.QuestBalloon.QuestStart();
        }

        // The NPC table's height; other agents and NPCs without one use their name tag's offset.
        private static float BalloonHeight(NGameObject.NObject.NField.Agent agent)
        {
            if (Logic.NFeature.NAgent.Type.NPC == agent.LogicAgent.Type)
            {
                var dummy = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                if (null != dummy && 0 < dummy.NPC.Height)
                    return dummy.NPC.Height;
            }
            var nameTag = agent.NameTags[NGameObject.NObject.NField.NameTagCategory.NamePlate];
            return (null != nameTag) ? nameTag.Height : 0f;
        }

        /// <summary>
        /// Every frame: the mark of an agent without quests stays hidden.
        /// </summary>
        public static void UpdateQuestIcon(NGameObject.NObject.NField.Agent agent)
        {
            if (null == agent || null == agent.QuestBalloon)
                return;
            if (0 == agent.QuestBalloon.TaskList.Count && agent.QuestBalloon.IsActive())
                agent.QuestBalloon.SetActive(false);
        }
        #endregion
    }
}
