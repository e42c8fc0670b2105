/*
 * Defines the Target table, whose rows hold a code, targeting type and priority names, and integer
 * and flag parameters. Type and Priority are strategy references checked against registers that
 * the Static singleton fills in its constructor. The Extend hooks do nothing.
 */
using System;
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle
{
    public class Target
    {
        [Flyweight("Target")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public StrategyRef Type;
            public StrategyRef Priority;

            /// <summary>
            /// MinWidth/MaxWidth and UpHeight/DownHeight are integer extents. MaxCount is an
            /// integer limit on the count.
            /// </summary>
            public Integer MaxCount;
            public Integer MinWidth;
            public Integer MaxWidth;
            public Integer UpHeight;
            public Integer DownHeight;
            public Bool DirectionFront;
            public Bool DirectionBack;
            public Bool Vertical;
            public Bool RectAim;
            public Bool BeholderRevenge;

            public Flyweight()
            {
                Code = new Code("Code", this);
                // Type is checked against TypeRegister, so only the registered targeting type
                // names pass for it.
                Type = new StrategyRef("Type", this, Static.Instance.TypeRegister);
                Priority = new StrategyRef("Priority", this, Static.Instance.PriorityRegister);

                MaxCount = new Integer("MaxCount", this);
                MinWidth = new Integer("MinWidth", this);
                MaxWidth = new Integer("MaxWidth", this);
                UpHeight = new Integer("UpHeight", this);
                DownHeight = new Integer("DownHeight", this);
                DirectionFront = new Bool("DirectionFront", this);
                DirectionBack = new Bool("DirectionBack", this);
                Vertical = new Bool("Vertical", this);
                RectAim = new Bool("RectAim", this);
                BeholderRevenge = new Bool("BeholderRevenge", this);
                // Only these three flags get a default of false. DirectionFront and DirectionBack
                // have no default set here.
                Vertical.SetDefault(false);
                RectAim.SetDefault(false);
                BeholderRevenge.SetDefault(false);
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class Static : Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// All three registers are created by field initializers, which run before the
            /// constructor body adds names to them.
            /// </summary>
            public Register TypeRegister = new Register();
            public Register PriorityRegister = new Register();
            public Register SelectAreaRegister = new Register();

            public Static()
                : base(new Extend())
            {
                // Five names are accepted for a target's Type.
                TypeRegister.Regist("Self");
                TypeRegister.Regist("TargetActor");
                TypeRegister.Regist("TargetPosition");
                TypeRegister.Regist("MasterSelf");
                TypeRegister.Regist("MasterTarget");

                // Names accepted for Priority.
                PriorityRegister.Regist("Forward");
                PriorityRegister.Regist("Distance");

                // Four area names are registered. The Target record itself has no field checked
                // against this register.
                SelectAreaRegister.Regist("RectFull");
                SelectAreaRegister.Regist("RectFront");
                SelectAreaRegister.Regist("RectBack");
                SelectAreaRegister.Regist("RectAngle");
 
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
