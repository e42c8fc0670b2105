/*
 * Drives the quest alarm panel on the field's main interface. It shows and hides the panel's list,
 * picks which alarmed quest is displayed, and rebuilds that quest's title, progress and objective
 * rows. Every method reaches the panel through the field singleton and reads the field's
 * SortedAlarmTree. The chosen quest lives on the panel's SelectQuest, which all methods share.
 * ShowListSet and SelectQuest set that selection and then call RefreshPassive for a full rebuild,
 * while RefreshPassiveCount rewrites a single row in place or falls back to RefreshPassive. The
 * navigation effect is turned on only through EnableNavigationEffect, which first checks
 * CheckNavigationEffect and that the list is visible.
 */
namespace NGameProcess.NField.NFunction
{
    #region 익명 네임 스페이스
    using UnityEngine;
    using Logic;
    using Static = Logic.Static;
    using NBase;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using Flyweight = ClientLogic.Table.NXml.Quest.Flyweight;
    using NCommon;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using static Logic.NFeature.NProperty.Quest;
    using Logic.NFeature.NProperty;
    using UIBase.NComponent.NList;
    #endregion
    
    /// <summary>
    /// 퀘스트 알림자
    /// </summary>
    public static class QuestAlarm
    {
        #region 함수
        /// <summary>
        /// 표시 켬
        /// </summary>
        public static void ShowListSet()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;
            
            // With no alarmed quests there is nothing to show, and returning here also keeps
            // First() below from throwing on an empty tree.
            if(0 == field.Quest.SortedAlarmTree.Count)
                return;
                
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;
            NGameObject.NControl.NMainInterface.PartyAlarm partyAlarm;
            
            questAlarm = field.MainInterface.Control.QuestAlarm;
            partyAlarm = field.MainInterface.Control.PartyAlarm;
            
            // Opening the quest list closes the party alarm list if it is showing, so the two
            // lists are never open together.
            if(true == partyAlarm.ListSet.activeInHierarchy)
            {
                partyAlarm.ListSet.SetActive(false);
                partyAlarm.ToggleButton.SetState(false, true);
            }
            
            questAlarm.ListSet.SetActive(true);
            questAlarm.ToggleButton.SetState(true, true);
            
            // An existing selection is kept so reopening shows the same quest; otherwise the first
            // entry in the tree's order is chosen.
            if(null == questAlarm.SelectQuest)
                questAlarm.SelectQuest = field.Quest.SortedAlarmTree.First().Value;
                
            // RefreshPassive does nothing while ListSet is inactive in the hierarchy, so it must
            // run after ListSet is activated above.
            RefreshPassive();
        }
        
        /// <summary>
        /// 표시 끔
        /// </summary>
        public static void HideListSet()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;
            
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;
            
            questAlarm = field.MainInterface.Control.QuestAlarm;
            
            // SelectQuest is left untouched, so the next ShowListSet shows the same quest again.
            questAlarm.ListSet.SetActive(false);
            questAlarm.ToggleButton.SetState(false, true);
        }
        
        /// <summary>
        /// 선택 퀘스트
        /// </summary>
        /// <param name="questFlyweight">퀘스트 플라이급</param>
        public static void SelectQuest(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight)
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;
            
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;
            
            questAlarm = field.MainInterface.Control.QuestAlarm;
            
            // A quest whose QuestIndex is not a key in the alarm tree is ignored, and both the
            // selection and the panel stay as they were.
            if(false == field.Quest.SortedAlarmTree.ContainsKey(questFlyweight.QuestIndex))
                return;
                
            questAlarm.SelectQuest = questFlyweight;
            
            RefreshPassive();
        }
        
        /// <summary>
        /// 비움 설정
        /// </summary>
        public static void SetEmpty()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;
            
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;
            
            questAlarm = field.MainInterface.Control.QuestAlarm;
            
            // Clears the shared selection and swaps to the empty view; ListSet and the navigation
            // effect are not changed here.
            questAlarm.SelectQuest = null;
            questAlarm.EmptySet.SetActive(true);
            questAlarm.ActiveSet.SetActive(false);
        }

        /// <summary>
        /// 네비게이션 효과 비활성화
        /// </summary>
        private static void DisableNavigationEffect()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;

            questAlarm = field.MainInterface.Control.QuestAlarm;

            questAlarm.NavigationEffect.SetActive(false);
        }

        /// <summary>
        /// 네비게이션 효과 활성화
        /// </summary>
        private static void EnableNavigationEffect()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;

            questAlarm = field.MainInterface.Control.QuestAlarm;

            // The effect stays off while CheckNavigationEffect fails or the quest list is hidden.
            if (false == CheckNavigationEffect())
                return;

            if (false == questAlarm.ListSet.activeInHierarchy)
                return;

            // Returning when the effect is already active keeps its running tweens from being
            // restarted on every refresh.
            if (true == questAlarm.NavigationEffect.activeInHierarchy)
                return;

            questAlarm.NavigationEffect.SetActive(true);

            UITweener[] tweenList;
            // Passing true includes inactive children, so every tween under the effect is rewound
            // to factor 0 and plays from its start.
            tweenList = questAlarm.NavigationEffect.GetComponentsInChildren<UITweener>(true);
            
            foreach(UITweener tween in tweenList)
                tween.tweenFactor = 0;
        }

        /// <summary>
        /// 네비게이션 효과 점검
        /// </summary>
        /// <returns>체크 여부</returns>
        private static bool CheckNavigationEffect()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;

            // The navigation effect is suppressed while navigation is already active, a quest
            // dialog is open, or the player character is dead.
            if (true == field.Navigation.Active)
                return false;

            if (null != field.QuestDialog)
                return false;

            if (true == field.PC.ActionNew.IsDead)
                return false;

            return true;
        }

        /// <summary>
        /// 수동 갱신
        /// </summary>
        public static void RefreshPassive()
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;

            questAlarm = field.MainInterface.Control.QuestAlarm;
            
            // Nothing is rebuilt while the list is hidden; RefreshPassiveCount relies on the same
            // rule.
            if (false == questAlarm.ListSet.activeInHierarchy)
                return;

            if (0 == field.Quest.SortedAlarmTree.Count)
                return;
                
            // Falls back to the first alarmed quest when there is no selection or the selected
            // quest has left the alarm tree.
            if (null == questAlarm.SelectQuest || false == field.Quest.SortedAlarmTree.ContainsKey(questAlarm.SelectQuest.QuestIndex))
                questAlarm.SelectQuest = field.Quest.SortedAlarmTree.First().Value;
                
            // The selection is saved under "LastQuestAlarm" as the decimal QuestIndex before any
            // early return below, so it is stored even if no rows are built.
            NBase.PlayerPrefs.SetString("LastQuestAlarm", questAlarm.SelectQuest.QuestIndex.ToString());
            
            Flyweight flyweight;
            flyweight = questAlarm.SelectQuest.pair as Flyweight;
            
            // If the paired data is not a quest Flyweight, the method stops and the rows from the
            // last rebuild stay in place.
            if (null == flyweight)
                return;
        
            int line;
            line = 1;
            
            // Finds the 1-based position of the selection in the tree's order. For example, with
            // the third of five entries selected, the title reads "( 3 / 5 )".
            foreach(KeyValuePair<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> element in field.Quest.SortedAlarmTree)
            {
                if (element.Value == questAlarm.SelectQuest)
                    break;
                    
                line++;
            }
            
            string format;
            format = "( {0} / {1} )";
            
            string text;
            text = string.Format(format, line, field.Quest.SortedAlarmTree.Count);
            
            questAlarm.TitleText.SetText(text);
            
            format = "Lv.{0}";
            text = string.Format(format, questAlarm.SelectQuest.RecommendLevel.Index.Value);
            
            StringBuilder builder;
            builder = new StringBuilder();
            
            // Builds "[FFD800]Lv.N[-] Title" with the recommended level in colour markup. For
            // example, level 10 gives "[FFD800]Lv.10[-] " followed by the quest title.
            builder.Append("[FFD800]");
            builder.Append(text);
            builder.Append("[-] ");
            builder.Append(flyweight.Title);
            
            Logic.NFeature.User user;
            user = Static.Entity.User;
            
            // A quest the user already holds in TaskTree shows the level and title line; otherwise
            // a generic recommend message is shown, replaced by the event message when Event is
            // not Null.
            if (true == user.Property.Quest.TaskTree.ContainsKey(questAlarm.SelectQuest.QuestIndex))
                questAlarm.QuestTitleText.SetText(builder.ToString());
            else
            {
                text = Language.Static.Instance.GetMessage("UIQuestAlarm_RecommendQuest");
                
                if (false == questAlarm.SelectQuest.Event.Null)
                    text = Language.Static.Instance.GetMessage("UIQuestAlarm_EventQuest");
                
                questAlarm.QuestTitleText.SetText(text);
            }

            // Old rows are cleared and the start offset is reset to zero; the accepted-task branch
            // may set a new offset after adding rows.
            if (0 < questAlarm.PassiveList.Count)
                questAlarm.PassiveList.ResetPosition();

            questAlarm.PassiveList.RemoveAll();
            questAlarm.PassiveList.StartLocalPosition = Vector2.zero;
            
            // Turns the effect off up front when its conditions fail; the branches below may still
            // enable it, but EnableNavigationEffect checks the same conditions again.
            if (false == CheckNavigationEffect())
                DisableNavigationEffect();
                
            Task task;
            task = null;
            
            user.Property.Quest.TaskTree.TryGetValue(questAlarm.SelectQuest.QuestIndex, out task);

            // A null task means the user has not taken this quest, so the view depends on whether
            // the root task has a target that can be found.
            if (null == task)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
                dummy = Quest.SearchTarget(questAlarm.SelectQuest.RootTask);

                // With no target dummy, the effect is off and at most one "select self" row is
                // added, and only if the root task's strategy allows it. The method returns
                // without applying a row offset.
                if (null == dummy)
                {
                    DisableNavigationEffect();

                    NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy strategy;
                    strategy = questAlarm.SelectQuest.RootTask.Active.Type as NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy;

                    if (true == strategy.CanSelf(questAlarm.SelectQuest.RootTask))
                    {
                        text = Language.Static.Instance.GetMessage("UIQuestMenu_SelectSelf");

                        NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                        item = questAlarm.PassiveList.Add(new ListItem(), true) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                        item.PassiveText.SetText(Quest.BuildPassiveText(text));
                        questAlarm.PassiveList.Sort();
                    }

                    return;
                }
                
                // When a target exists, the effect is requested and a single row repeats the level
                // and title text built above.
                EnableNavigationEffect();
                
                NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item2;
                item2 = questAlarm.PassiveList.Add(new ListItem(), true) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                item2.PassiveText.SetText(builder.ToString());
                questAlarm.PassiveList.Sort();
            }
            else
            {
                // goal stays true only if every objective has reached its required count, so a
                // task with no objectives counts as complete. move is the height of one row, and
                // step counts the rows added.
                bool goal;
                goal = true;
                
                float move;
                move = 12.5F;
                
                int step;
                step = task.PassiveTree.Count;
                
                foreach(Passive passive in task.PassiveTree.Values)
                {
                    NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                    item = questAlarm.PassiveList.Add(new ListItem(), false) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                    // The row keeps its Passive so RefreshPassiveCount can find it again by Index.
                    item.Passive = passive;

                    var builder2 = Quest.BuildPassiveText(passive);

                    item.PassiveText.SetText(builder2);
                    
                    if (passive.Count < passive.Flyweight.Count)
                        goal = false;
                }
                
                // All objectives are done and a next task exists, so one hint row for that next
                // task is added. The hint text comes, in order of preference, from the quest's
                // ActiveMemo for the next task's SubIndex, else the target dummy's name plus the
                // move message, else a "select self" message.
                if (true == goal && null != task.TaskFlyweight.NextTask)
                {
                    EnableNavigationEffect();
                    
                    string message;
                    
                    if (flyweight.ActiveMemo.TryGetValue((ushort)task.TaskFlyweight.NextTask.SubIndex, out message))
                    {
                        // The memo text for the next task is passed through
                        // ConvertWithoutPassiveMemo before it is shown.
                        message = NGameProcess.NField.NFunction.NTag.Static.Instance.ConvertWithoutPassiveMemo(task.TaskFlyweight.NextTask, message);

                        NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                        item = questAlarm.PassiveList.Add(new ListItem(), true) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                        var builder2 = Quest.BuildPassiveText(message);

                        item.PassiveText.SetText(builder2);
                        
                        // Each added hint row raises step, so it counts toward the list offset
                        // computed below.
                        ++step;
                    }
                    else
                    {
                        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
                        dummy = Quest.SearchTarget(task.TaskFlyweight.NextTask);

                        if (null != dummy)
                        {
                            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight pair;
                            pair = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

                            string str;
                            str = Language.Static.Instance.GetMessage(pair.Language);

                            string message2;
                            message2 = Language.Static.Instance.GetMessage("UIQuestMenu_PassiveMove");
                            
                            NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                            item = questAlarm.PassiveList.Add(new ListItem(), true) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                            item.PassiveText.SetText(Quest.BuildPassiveText(str + message2));
                            ++step;
                        }
                        else
                        {
                            NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy strategy;
                            strategy = task.TaskFlyweight.NextTask.Active.Type as NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy;

                            // The "select self" row returns right after sorting, so no step-based
                            // offset is applied in this case.
                            if (true == strategy.CanSelf(task.TaskFlyweight.NextTask))
                            {
                                message = Language.Static.Instance.GetMessage("UIQuestMenu_SelectSelf");

                                NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                                item = questAlarm.PassiveList.Add(new ListItem(), true) as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;

                                item.PassiveText.SetText(Quest.BuildPassiveText(message));
                                questAlarm.PassiveList.Sort();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Objectives are still open, or there is no next task, so the effect depends
                    // on whether the player is already where the current task's targets are.
                    Dictionary<Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> dummyTree;
                    dummyTree = new Dictionary<Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();

                    // SelectPassiveDummy fills dummyTree with the target dummies; when it returns
                    // false, the effect is turned off.
                    if (false == Quest.SelectPassiveDummy(task, dummyTree))
                    {
                        DisableNavigationEffect();
                    }
                    else
                    {
                        bool arrived;
                        arrived = false;
                        
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
                        world = Static.Entity.User.Property.World.Flyweight;

                        // The player counts as arrived when any arrangement in the current world
                        // places a dummy that is a key in dummyTree.
                        foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight element in world.ArrangeList)
                        {
                            if (true == dummyTree.ContainsKey(element.Dummy))
                            {
                                arrived = true;
                                break;
                            }
                        }


                        // Arrival is cancelled when the task lists navigation worlds and the
                        // current world is not one of them.
                        if (true == arrived && (0 < task.TaskFlyweight.Navigation.World.Count && false == task.TaskFlyweight.Navigation.World.Contains(world)))
                            arrived = false;

                        bool valid;
                        valid = true;

                        // In a QuestField world the effect is only valid if some Nature warp goal
                        // place has its index set to true in the user's WarpTree.
                        if (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.QuestField == world.Emigrater.eType)
                        {
                            bool warp;
                            warp = false;
                            
                            Logic.NFeature.NProperty.World property;
                            property = Static.Entity.User.Property.World;

                            foreach (NGameObject.NObject.NField.NHud.WarpGoalPlace place in field.World.listWarpGoalPlace)
                            {
                                bool value;

                                if (place.Type == ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Nature &&
                                    property.WarpTree.TryGetValue((int)place.Flyweight.Index.Value, out value) &&
                                    true == value)
                                {
                                    warp = true;
                                    break;
                                }
                            }

                            if (false == warp)
                                valid = false;
                        }

                        // The effect is shown only when the player has not arrived and the world
                        // check passed.
                        if (true == arrived || false == valid)
                            DisableNavigationEffect();
                        else
                            EnableNavigationEffect();
                    }
                }
            
                // With no rows, the offset stays at zero and no sort is needed.
                if (0 == step)
                    return;
                
                float height;
                // The offset grows by 12.5 for each row after the first, up to four rows. For
                // example, 1 row gives 0, 2 rows give 12.5, 3 rows give 25, and 4 or more rows
                // give 37.5.
                height = (System.Math.Min(step, 4) - 1) * move;
                
                questAlarm.PassiveList.StartLocalPosition = new Vector2(0, height);
                questAlarm.PassiveList.Sort();
            }
        }
        
        /// <summary>
        /// 소극적 갯수 갱신
        /// </summary>
        /// <param name="questFlyweight">퀘스트 플라이급</param>
        /// <param name="passive">소극적 퀘스트</param>
        public static void RefreshPassiveCount(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight, Logic.NFeature.NProperty.Quest.Passive passive)
        {
            NGameObject.NObject.Field field;
            field = NGameObject.NObject.Static.Instance.Field;
            
            NGameObject.NControl.NMainInterface.QuestAlarm questAlarm;
            
            questAlarm = field.MainInterface.Control.QuestAlarm;
            
            // Updates are ignored while the list is hidden or when they belong to a quest other
            // than the one displayed.
            if (false == questAlarm.ListSet.activeInHierarchy)
                return;

            if (questAlarm.SelectQuest != questFlyweight)
                return;

            // A full rebuild is needed when the list has more rows than the task has objectives,
            // for example 2 objectives plus a hint row is 3 > 2, or when this objective just
            // reached its count, since completion can add a hint row or change the effect.
            if (questAlarm.PassiveList.ListItem.Count > passive.Task.PassiveTree.Count || passive.Count >= passive.Flyweight.Count)
            {
                RefreshPassive();
                return;
            }
            
            // Otherwise only the row whose Passive has the same Index gets new text; the other
            // rows and the layout are left as they are.
            foreach(var element in questAlarm.PassiveList.ListItem)
            {
                NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem item;
                item = element.Item as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem;
                
                if(item.Passive.Index == passive.Index)
                {
                    string text;
                    text = Quest.BuildPassiveText(passive);
                    
                    item.PassiveText.SetText(text);
                    break;
                }
            }
        }
        #endregion
    }
}
