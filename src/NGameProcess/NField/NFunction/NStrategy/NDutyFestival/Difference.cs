using System;
using System.Collections.Generic;
using System.Linq;

namespace NGameProcess.NField.NFunction.NStrategy.NDutyFestival
{
    /// <summary>
    /// Strategy "Difference": the day count runs from a start time recorded per account, not from
    /// the festival's own start.
    /// </summary>
    public class Difference : IStrategy
    {
        public string Type { get { return "Difference"; } }

        /// <summary>
        /// Returns 0 outside the festival window, and also when the recorded start belongs to a
        /// different festival index. Otherwise the recorded date counts as day 1, and
        /// DevFestivalDays is added afterwards.
        /// </summary>
        public int GetNowDays(Logic.NTable.NFlyweight.NDuty.Festival.Flyweight festival)
        {
            System.DateTime nowDateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();


            //检测是否在时间内
            if (nowDateTime < festival.StartTime.Value || nowDateTime > festival.EndTime.Value)
                return 0;

            //检查开始时间
            var timeRecordStock = Logic.Static.Entity.Account.TimeRecord.FestivalDifferenceStart;

            //检测id是否一致
            if (timeRecordStock.subType != festival.Index.Value)
                return 0;


            //计算日期
            int nowDays = (nowDateTime.Date - timeRecordStock.dateTime.Date).Days + 1;

            //加入开发补丁 天数  （用于快速提交天数）  
            nowDays += Logic.Static.Entity.User.Property.Duty.DevFestivalDays;

            return nowDays;
        }

        /// <summary>
        /// Same selection as Common, differing only in how the open days are counted. This method
        /// also appends to taskList without clearing it.
        /// </summary>
        public bool SelectActiveTaskList(Logic.NTable.NFlyweight.NDuty.Festival.Flyweight festival, System.Collections.Generic.List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> taskList)
        {
            //获得玩家的开放天数
            int nowDays = this.GetNowDays(festival);

            //添加可用足迹
            foreach (var dayInfo in festival.DaysTaskTree)
            {
                //如果没开放
                if (dayInfo.Key > nowDays)
                    continue;

                //开放的天数里，添加所有任务足迹到可用列表
                foreach (var task in dayInfo.Value)
                {
                    //如果在历史记录里，表示已提交
                    if (Logic.Static.Entity.User.Property.Duty.FestivalHistoryTree.ContainsKey(task.Key))
                        continue;

                    //如果已经接了这个任务
                    if (Logic.Static.Entity.User.Property.Duty.FestivalTaskTree.ContainsKey(task.Key))
                        continue;

                    taskList.Add(task.Value);
                }
            }

            //如果有数据，返回真
            if (0 < taskList.Count)
                return true;

            //没有所选择的数据，返回假
            return false;
        }
    }
}
