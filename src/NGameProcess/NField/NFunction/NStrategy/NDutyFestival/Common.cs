namespace NGameProcess.NField.NFunction.NStrategy.NDutyFestival
{
    /// <summary>
    /// Strategy "Common": the player's open-day count runs from the festival's own start time.
    /// </summary>
    public class Common : IStrategy
    {
        public string Type { get { return "Common"; } }

        /// <summary>
        /// Returns 0 outside the StartTime..EndTime window. Inside it, the start date counts as day
        /// 1, using calendar dates and ignoring the time of day. A moment two calendar days after
        /// the start date gives 2 + 1 = 3. DevFestivalDays is then added on top.
        /// </summary>
        public int GetNowDays(Logic.NTable.NFlyweight.NDuty.Festival.Flyweight festival)
        {
            System.DateTime nowDateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();


            //检测是否在时间内
            if (nowDateTime < festival.StartTime.Value || nowDateTime > festival.EndTime.Value)
                return 0;

            //计算日期
            int nowDays = (nowDateTime.Date - festival.StartTime.Value.Date).Days + 1;

            //加入开发补丁 天数  （用于快速提交天数）  
            nowDays += Logic.Static.Entity.User.Property.Duty.DevFestivalDays;

            return nowDays;
        }

        /// <summary>
        /// Appends open tasks to taskList and never clears it first, so it also returns true when
        /// the caller passed a list that was already non-empty. When GetNowDays returns 0, only day
        /// keys of 0 or below pass the filter.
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

                    // A task is added only when it is absent from both the handed-in history and
                    // the currently taken tasks.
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
