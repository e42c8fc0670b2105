/*
 * Defines duty tasks, which hang under a parent duty keyed by Code, Index and SubIndex and carry a
 * passive goal, a reward, display texts and an optional festival link. The Duty parent binds those
 * three keys, and the Code, Index and SubIndex properties forward to it. GoalTree is built from
 * TaskTree on first access, keyed by each child's goal count. During validation, Extend walks all
 * tasks; for those whose DutyType is Festival, it checks the festival link and files the task into
 * that festival's DaysTaskTree, updating LastDays and TotalTaskCount.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NReward;

namespace Logic.NTable.NFlyweight.NDuty
{
    public class Task
    {
        [Flyweight("DutyTask")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Binds the Code, Index and SubIndex values as this task's parent keys.
            /// </summary>
            public Parent<Flyweight> Duty;
            public Text DutyKind;
            public StrategyRef DutyType;
            /// <summary>
            /// Children taken from IndexChildTree; BuildGoalTree enumerates them as int-keyed
            /// pairs.
            /// </summary>
            public Parent<Flyweight>.ChildTree TaskTree;

            /// <summary>
            /// Goal settings for passive tasks; Count is the target value that GoalTree uses as its
            /// key.
            /// </summary>
            public class TPassive : SubFlyweight
            {
                public Text Sort;
                public Text World;
                public Text Code;
                public Integer Count;
                public Text IconName;
                public Text StartEffect;
                public Text CompleteEffect;
                public NTable.NFlyweight.NWorld.World.BinaryFlyweight WorldFlyweight;
                public Object TargetFlyweight;
                public TPassive(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Sort = new Text("Sort", this);
                    this.World = new Text("World", this);
                    this.Code = new Text("Code", this);
                    this.Count = new Integer("Count", this);
                    this.IconName = new Text("IconName", this);
                    this.StartEffect = new Text("StartEffect", this);
                    this.CompleteEffect = new Text("CompleteEffect", this);
                    this.World.SetDefault(string.Empty);
                    this.Code.SetDefault(string.Empty);
                    this.StartEffect.SetDefault(string.Empty);
                    this.CompleteEffect.SetDefault(string.Empty);
                }
            }

            public TPassive Passive;
            public CodeRef<Reward.Flyweight> Reward;
            public Text Title;
            public Text Description;
            public Text SimpleDescription;
            public Text GameCenterAchivementID;
            public Bool Active;

            /// <summary>
            /// Festival link; SetNullable lets other tasks leave it empty, but validation requires
            /// it when DutyType is Festival.
            /// </summary>
            public class TFestival : SubFlyweight
            {
                public CodeRef<NDuty.Festival.Flyweight> Code;
                public Integer Days;
                public TFestival(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Code = new CodeRef<NDuty.Festival.Flyweight>("Code", this);
                    this.Days = new Integer("Days", this);
                }
            }

            public TFestival Festival;

            public Flyweight()
            {
                this.Duty = new Parent<Flyweight>("Code", "Index", "SubIndex", this);
                this.DutyKind = new Text("DutyKind", this);
                // Reads Task.Static.Instance, so the facade must already exist when a task is
                // constructed.
                this.DutyType = new StrategyRef("DutyType", this, Task.Static.Instance.TypeRegister);
                this.TaskTree = new Parent<Flyweight>.ChildTree(this.IndexChildTree);
                this.Passive = new TPassive("Passive", this);
                this.Reward = new CodeRef<Reward.Flyweight>("Reward", this);
                // Title is read from the value named "Name".
                this.Title = new Text("Name", this);
                this.Description = new Text("Description", this);
                this.SimpleDescription = new Text("SimpleDescription", this);
                SimpleDescription.SetDefault(string.Empty);
                this.GameCenterAchivementID = new Text("GameCenterAchivementID", this);
                this.GameCenterAchivementID.SetDefault(string.Empty);
                this.Active = new Bool("Active", this);
                this.Active.SetDefault(true);
                this.Festival = new TFestival("Festival", this);
                this.Festival.SetNullable();
            }

            public AParent.CodeValue Code
            {
                get
                {
                    return this.Duty.Code;
                }
            }
            public AParent.IndexValue Index
            {
                get
                {
                    return this.Duty.Index;
                }
            }

            public Dictionary<int, Flyweight> goalTree;
            /// <summary>
            /// Built once on first access and reused afterwards; later changes to TaskTree do not
            /// reach it.
            /// </summary>
            public Dictionary<int, Flyweight> GoalTree
            {
                get
                {
                    if (null == this.goalTree)
                    {
                        this.BuildGoalTree(out goalTree);
                        return this.goalTree;
                    }
                    return this.goalTree;
                }
            }

            public AParent.IndexValue SubIndex
            {
                get
                {
                    return this.Duty.SubIndex;
                }
            }

            /// <summary>
            /// Walks TaskTree in enumeration order and keeps the first task seen for each
            /// Passive.Count; for example, counts 5, 10, 5 give keys 5 and 10, with 5 mapped to the
            /// first task. The duplicate check reads this.goalTree, which is the same dictionary
            /// here because the getter passes the field itself as the out argument.
            /// </summary>
            void BuildGoalTree(out Dictionary<int, Flyweight> goalTree)
            {
                goalTree = new Dictionary<int, Flyweight>();
                foreach (KeyValuePair<int, Flyweight> item in this.TaskTree)
                {
                    int goalCount = item.Value.Passive.Count.Value;
                    if (this.goalTree.ContainsKey(goalCount)) { continue; }
                    goalTree.Add(goalCount, item.Value);
                }
            }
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

            /// <summary>
            /// Looks at every task; tasks whose DutyType text is not "Festival" are skipped.
            /// </summary>
            public void OnAfterValidate()
            {
                foreach (AFlyweight flyweightAFlyweight in Task.Static.Instance.Container)
                {
                    Flyweight flyweight = flyweightAFlyweight as Flyweight;
                    if (string.Equals(flyweight.DutyType.Text, "Festival"))
                    {
                        // A festival task fails when its link is empty, when its festival code
                        // does not resolve, or when Days is below 1.
                        if (flyweight.Festival.Null || null == flyweight.Festival.Code.Flyweight || 1 > flyweight.Festival.Days.Value)
                        {
                            Swift.Infra.NSheet.Static.Error.ValidateFail("Duty Festival Wrong SubFlyweight " + flyweight.Code.Value);
                        }
                        else
                        {
                            // Groups by day: the day's dictionary is created on first use, and
                            // then the task is added under its Index. Two tasks with the same
                            // index on the same day make Dictionary.Add throw.
                            Dictionary<int, Flyweight> tempTree = null;
                            flyweight.Festival.Code.Flyweight.DaysTaskTree.TryGetValue(flyweight.Festival.Days.Value, out tempTree);
                            if (null == tempTree)
                            {
                                tempTree = new Dictionary<int, Flyweight>();
                                flyweight.Festival.Code.Flyweight.DaysTaskTree.Add(flyweight.Festival.Days.Value, tempTree);
                            }
                            tempTree.Add((int)flyweight.Index.Value, flyweight);
                            // Tracks the highest day and counts every filed task; for example,
                            // days 1, 3, 3 give LastDays 3 and TotalTaskCount 3.
                            if (flyweight.Festival.Code.Flyweight.LastDays < flyweight.Festival.Days.Value)
                            {
                                flyweight.Festival.Code.Flyweight.LastDays = flyweight.Festival.Days.Value;
                            }
                            flyweight.Festival.Code.Flyweight.TotalTaskCount++;
                        }
                    }
                }
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            public Register TypeRegister = new Register();
            public Static() : base(new Extend())
            {
            }

            private static Task.Static instance = new Static();

            public static Task.Static Instance
            {
                get
                {
                    return instance;
                }
            }

            /// <summary>
            /// The facade container's parent, or null if that parent is not a
            /// Container&lt;Flyweight&gt;.
            /// </summary>
            public Container<Flyweight> ParentContainer
            {
                get
                {
                    return base.Container.Parent as Container<Flyweight>;
                }
            }
        }
    }
}
