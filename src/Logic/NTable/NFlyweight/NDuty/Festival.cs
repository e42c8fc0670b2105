/*
 * Defines a duty-festival sheet entry: its code, index, strategy type, start and end times, a
 * reward reference and display texts. Static is the singleton facade; its TypeRegister names the
 * accepted Type values, and its Extend hooks run after loading. DaysTaskTree, LastDays and
 * TotalTaskCount start empty or zero here and are filled during task validation, which groups each
 * festival task under its day. During this file's own validation, every festival whose reward has
 * no item elements is reported as a failure.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NReward;

namespace Logic.NTable.NFlyweight.NDuty
{
    public class Festival
    {
        [Flyweight("DutyFestival")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Index Index;
            public StrategyRef Type;
            public DateTime StartTime;
            public DateTime EndTime;
            public CodeRef<Reward.Flyweight> Reward;
            public Text Title;
            public Text DescReward;
            public Text DescPeriod;
            public Text RewardIcon;

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Index("Index", this);
                // Reads Static.Instance, so the facade singleton must exist before any Flyweight
                // is built.
                this.Type = new StrategyRef("Type", this, Festival.Static.Instance.TypeRegister);
                this.StartTime = new DateTime("StartTime", this);
                this.EndTime = new DateTime("EndTime", this);
                this.Reward = new CodeRef<Reward.Flyweight>("Reward", this);
                this.Title = new Text("Title", this);
                this.DescReward = new Text("DescReward", this);
                this.DescPeriod = new Text("DescPeriod", this);
                this.RewardIcon = new Text("RewardIcon", this);

                this.RewardIcon.SetDefault(string.Empty);
            }

            /// <summary>
            /// Maps a day number to a map from task index to task; populated during task
            /// validation.
            /// </summary>
            public Dictionary<int, Dictionary<int, Task.Flyweight>> DaysTaskTree = new Dictionary<int, Dictionary<int, Task.Flyweight>>();
            /// <summary>
            /// Highest day number among this festival's tasks; for example, tasks on days 1, 3 and
            /// 2 give 3.
            /// </summary>
            public int LastDays { get; set; }
            public int TotalTaskCount { get; set; }

        }

        private class Extend : IExtend
        {
            #region IExtend Members

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {

            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
                foreach (AFlyweight flyweightAFlyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = flyweightAFlyweight as Flyweight;
                    // Expects the reward reference to resolve; a count of zero or less fails
                    // validation, and the message includes the reward code.
                    if (0 >= flyweight.Reward.Flyweight.Reward.ItemElements.Count)
                    {
                        Swift.Infra.NSheet.Static.Error.ValidateFail("Duty Festival Reward ItemCount Zero " + flyweight.Reward.Value);
                    }
                }
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Only "Common" and "Difference" are registered here as values for the Type column.
            /// </summary>
            public Register TypeRegister = new Register();
            public Static() : base(new Extend())
            {
                this.TypeRegister.Regist("Common");
                this.TypeRegister.Regist("Difference");
            }

            private static Festival.Static instance = new Static();

            public static Festival.Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }
    }
}
