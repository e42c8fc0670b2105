/*
 * Loads the "Client.CombinedPackage" sheet of packages, each with an index, a type name from a
 * fixed register, a tab order and a title. As each row loads, the hook files it in a sorted tree
 * keyed by TabOrder, so iterating TabOrderTree yields packages in ascending tab order. A row whose
 * TabOrder is already used is reported as a critical load failure and left out of the tree. The
 * facade is a lazily created singleton whose constructor fills the type register.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NUI
{
    /// <summary>
    /// 게임내에 사용되는 패키지 리스트
    /// </summary>
    public class CombinedPackage
    {
        [Flyweight("Client.CombinedPackage")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public StrategyRef Type;
            public Integer TabOrder;
            public Text Title;

            public Flyweight()
            {
                Index = new Index("Index", this);
                // Reading Instance here builds the facade on first use, so the type reference is
                // bound to its TypeRegister.
                Type = new StrategyRef("Type", this, Static.Instance.TypeRegister);
                TabOrder = new Integer("TabOrder", this);
                Title = new Text("Title", this);
            }
        }

        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row)
            {
                Flyweight combinedPackage = aFlyweight as Flyweight;

                // Rows with TabOrder 2, 1, 2 give a tree with keys 1 and 2; the third row is
                // reported under its Type text and not added.
                if (Static.Instance.TabOrderTree.ContainsKey(combinedPackage.TabOrder.Value) == true)
                {
                    Swift.Infra.NSheet.Static.Error.CriticalLoadFail(combinedPackage.Type.Text, "Wrong CombinedPackage TabOrder", "Wrong CombinedPackage TabOrder");
                    return;
                }

                Static.Instance.TabOrderTree.Add(combinedPackage.TabOrder.Value, combinedPackage);
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// SortedDictionary keeps its keys in order, so listing tabs needs no sort; this file
            /// only adds to it, never removes.
            /// </summary>
            private SortedDictionary<int, Flyweight> tabOrderTree = new SortedDictionary<int, Flyweight>();

            public Register TypeRegister = new Register();

            public Static()
                : base(new Extend())
            {
                // These are the names a row's Type may take; each Regist call adds one.
                this.TypeRegister.Regist("FirstBuy");
                this.TypeRegister.Regist("Monthly");                             //월간패키지(플레티넘)
                this.TypeRegister.Regist("MonthlyCharge");      //월간과금패키지
                this.TypeRegister.Regist("LevelReward");                                  //레벨보상패키지
                this.TypeRegister.Regist("LimitedLevelReward");                                  //레벨보상패키지
                this.TypeRegister.Regist("LevelRewardNew");                         //신규 레벨보상패키지
                this.TypeRegister.Regist("LevelRewardNew_20170831");                         //신규 레벨보상패키지
                this.TypeRegister.Regist("LevelRewardHigh");            //장비레벨보상패키지
                this.TypeRegister.Regist("RoyalStyle");                             //로얄스타일 패키지
                this.TypeRegister.Regist("MonthlyBattle");                             //배틀 월간 패키지
            }

            static Static instance = null;

            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }

            public SortedDictionary<int, Flyweight> TabOrderTree
            {
                get { return tabOrderTree; }
            }
        }
    }

}
