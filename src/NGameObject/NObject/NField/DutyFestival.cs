/*
 * On each Update, finds the festival whose time window contains the current server time and adds
 * that festival's active tasks to the user's festival task tree. The active festival is cached and
 * searched for again only when it is null or the current time falls outside its window. If a
 * search finds no festival that has not yet ended, a flag stops every later update for the life of
 * this object. The festival's Type value acts as a strategy that picks the tasks. tempTaskList is
 * reused between calls to avoid a new list each time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Swift.Infra.Clock;


namespace NGameObject.NObject.NField
{
    public class DutyFestival
    {
        private Logic.NTable.NFlyweight.NDuty.Festival.Flyweight activeFestival = null;

        private bool IsExistFestival = true;

        List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> tempTaskList = new List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight>();

        public Logic.NTable.NFlyweight.NDuty.Festival.Flyweight ActiveFestival
        {
            get { return activeFestival; }
        }

        public void Update()
        {
            Field field = Static.Instance.Field;
            // Does nothing until the field, main interface, its control, the player and its logic
            // agent all exist and the logic entity is running.
            if (field == null || field.MainInterface == null || null == field.MainInterface.Control || field.PC == null || field.PC.LogicAgent == null) return;

            if (!Logic.Static.Entity.IsRun) return;

            if (!IsExistFestival)
                return;

            DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            if (activeFestival == null || activeFestival.StartTime.Value > nowTime || nowTime > activeFestival.EndTime.Value)
            {
                bool isExistFestivalDuty = false;
                activeFestival = null;
                var iter = Logic.NTable.NFlyweight.NDuty.Festival.Static.Instance.Container.GetEnumerator();
                while (iter.MoveNext())
                {
                    Logic.NTable.NFlyweight.NDuty.Festival.Flyweight festival = iter.Current as Logic.NTable.NFlyweight.NDuty.Festival.Flyweight;
                    // Festivals that have already ended are skipped. One that has not started yet
                    // still counts as existing, which keeps later updates searching.
                    if (nowTime > festival.EndTime.Value) continue;

                    isExistFestivalDuty = true;
                    // Takes the first festival in container order whose window has begun, and a
                    // start time equal to now counts as begun.
                    if (festival.StartTime.Value <= nowTime)
                    {
                        activeFestival = festival;
                        break;
                    }
                }

                if (!isExistFestivalDuty)
                    IsExistFestival = false;
            }
                    
            if (activeFestival == null) return;

            tempTaskList.Clear();
            var method = activeFestival.Type.Value as NGameProcess.NField.NFunction.NStrategy.NDutyFestival.IStrategy;
            // Nothing is added when the strategy reports no active task list.
            if (!method.SelectActiveTaskList(activeFestival, tempTaskList)) return;

            foreach (Logic.NTable.NFlyweight.NDuty.Task.Flyweight task in tempTaskList)
            {
                // Tasks already present in the task tree or the history tree, matched by task
                // index, are skipped.
                if (Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.ContainsKey((int)task.Index.Value)) continue;

                if (Logic.Static.Entity.User.Property.Duty.FestivalHistoryTree.ContainsKey((int)task.Index.Value)) continue;

                var taskProperty = new Logic.NFeature.NProperty.Duty.Task();
                taskProperty.Initialize(task.Duty.Flyweight, task);

                // The property is stored under the duty's index, not the task index. Only the
                // first selected task of each duty is added, and later ones for the same duty are
                // dropped.
                if (!Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.ContainsKey((int)task.Duty.Index.Value))
                    Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.Add((int)task.Duty.Index.Value, taskProperty);
            }
        }
    }
}
