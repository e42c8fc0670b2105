/*
 * Holds the second-jump data of a skill in two forms. SecondJump is the table form, with a mana
 * cost, an animation name and four nullable ValusSub variants; BinarySecondJump is the runtime
 * form. BinarySecondJump.Serialize writes a Null flag, NeedMana and Animation, then the variants
 * in the order Normal, UseThird, UseUp, UseDown. Deserialize reads them back in that same order
 * into ValusSub objects created up front. Each variant carries its own Null flag, so an absent one
 * costs a single bool in the stream.
 */
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Logic.NTable.NSubFlyweight;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    public class SecondJump : SubFlyweight
    {
        /// <summary>
        /// Written right after the Null flag, and also handed to DebugVariable2 during both
        /// Serialize and Deserialize.
        /// </summary>
        public Integer NeedMana;

        // 播放动画
        public Text Animation;

        // 正常跳跃时的表现
        public ValusSub Normal;

        // 第三段跳跃时的表现
        public ValusSub UseThird;

        // 切换到上跳后的表现
        public ValusSub UseUp;

        // 切换到下跳后的表现
        public ValusSub UseDown;


        public SecondJump(string name, AFlyweight flyweight) : base(name, flyweight)
        {
            NeedMana = new Integer("NeedMana", this);
            Animation = new Text("Animation", this);
            Normal = new ValusSub("Normal", this);
            UseThird = new ValusSub("UseThird", this);
            UseUp = new ValusSub("UseUp", this);
            UseDown = new ValusSub("UseDown", this);

            // Animation defaults to an empty string; all four variants are nullable, so a jump may
            // define any subset of them.
            Animation.SetDefault(string.Empty);
            Normal.SetNullable();
            UseThird.SetNullable();
            UseUp.SetNullable();
            UseDown.SetNullable();
        }

        public class ValusSub : SubFlyweight
        {
            // 达到顶点的高度
            public Integer HeightInRise;

            // 下落到地面的高度
            public Integer HeightInFall;

            // 上升速度
            public Integer RiseSpeed;

            // 移动速度
            public Integer MoveSpeed;

            // 附加指定特效
            public Integer Fx;

            // 特效出现时间
            public Integer FxStartTime;

            // 切换条件
            public SwitchCondition.Flyweight SwitchCondition;

            /// <summary>
            /// Defaults to -1, set below; it is the last value in a variant's binary layout, after
            /// SwitchCondition.
            /// </summary>
            public Integer BaseServantMotion;

            public ValusSub(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                HeightInRise = new Integer("HeightInRise", this);
                HeightInFall = new Integer("HeightInFall", this);
                RiseSpeed = new Integer("RiseSpeed", this);
                MoveSpeed = new Integer("MoveSpeed", this);
                Fx = new Integer("Fx", this);
                FxStartTime = new Integer("FxStartTime", this);
                SwitchCondition = new SwitchCondition.Flyweight("SwitchCondition", this);
                BaseServantMotion = new Integer("BaseServantMotion", this);
                // SwitchCondition is nullable; its own binary serializer writes it between
                // FxStartTime and BaseServantMotion.
                SwitchCondition.SetNullable();
                BaseServantMotion.SetDefault(-1);
            }
        }
    }

    /// <summary>
    /// The four ValusSub fields are allocated here, so Deserialize fills existing objects and they
    /// are never null. When the whole jump is null, Deserialize returns before touching them and
    /// their own Null flags stay false, so test BinarySecondJump.Null first.
    /// </summary>
    public class BinarySecondJump
    {
        public bool Null;
        public int NeedMana;
        public string Animation;
        public ValusSub Normal = new ValusSub();
        public ValusSub UseThird = new ValusSub();
        public ValusSub UseUp = new ValusSub();
        public ValusSub UseDown = new ValusSub();

        /// <summary>
        /// Example: a jump with NeedMana 10 and only Normal present is written as false, 10, the
        /// animation text, then false followed by Normal's fields, then true three times for the
        /// absent UseThird, UseUp and UseDown.
        /// </summary>
        static public void Serialize(SecondJump flyweight, AWriter writer)
        {
            var NullTemp = flyweight.Null;
            writer.Write(NullTemp);
            if (NullTemp)
            {
                return;
            }
            var NeedManaTemp = flyweight.NeedMana.Value;
            writer.Write(NeedManaTemp);

            var AnimationTemp = flyweight.Animation.Value;
            writer.Write(AnimationTemp);

            Swift.Infra.NFlyweight.Static.DebugVariable2.SetSerialize(NeedManaTemp);
            ValusSub.Serialize(flyweight.Normal, writer);
            ValusSub.Serialize(flyweight.UseThird, writer);
            ValusSub.Serialize(flyweight.UseUp, writer);
            ValusSub.Serialize(flyweight.UseDown, writer);
        }

        static public void Deserialize(BinarySecondJump flyweight, AReader reader)
        {
            bool NullTemp;
            reader.Read(out NullTemp);
            flyweight.Null = NullTemp;
            if (flyweight.Null)
            {
                return;
            }
            int NeedManaTemp;
            reader.Read(out NeedManaTemp);
            flyweight.NeedMana = NeedManaTemp;

            string AnimationTemp;
            reader.Read(out AnimationTemp);
            flyweight.Animation = AnimationTemp;


            Swift.Infra.NFlyweight.Static.DebugVariable2.SetDeserialize(NeedManaTemp);
            ValusSub.Deserialize(flyweight.Normal, reader);
            ValusSub.Deserialize(flyweight.UseThird, reader);
            ValusSub.Deserialize(flyweight.UseUp, reader);
            ValusSub.Deserialize(flyweight.UseDown, reader);
        }

        public class ValusSub
        {
            public bool Null;
            public int HeightInRise;
            public int HeightInFall;
            public int RiseSpeed;
            public int MoveSpeed;
            public int Fx;
            public int FxStartTime;
            /// <summary>
            /// Pre-allocated so Deserialize can fill it in place through the SwitchCondition binary
            /// reader.
            /// </summary>
            public SwitchCondition.BinaryFlyweight SwitchCondition = new SwitchCondition.BinaryFlyweight();

            public int BaseServantMotion;
            /// <summary>
            /// Collects all six integers first and then writes them in field order, the same order
            /// Deserialize reads them before assigning.
            /// </summary>
            static public void Serialize(SecondJump.ValusSub flyweight, AWriter writer)
            {
                var NullTemp = flyweight.Null;
                writer.Write(NullTemp);
                if (NullTemp)
                {
                    return;
                }
                var HeightInRiseTemp = flyweight.HeightInRise.Value;
                var HeightInFallTemp = flyweight.HeightInFall.Value;
                var RiseSpeedTemp = flyweight.RiseSpeed.Value;
                var MoveSpeedTemp = flyweight.MoveSpeed.Value;
                var FxTemp = flyweight.Fx.Value;
                var FxStartTimeTemp = flyweight.FxStartTime.Value;
                writer.Write(HeightInRiseTemp);
                writer.Write(HeightInFallTemp);
                writer.Write(RiseSpeedTemp);
                writer.Write(MoveSpeedTemp);
                writer.Write(FxTemp);
                writer.Write(FxStartTimeTemp);

                
                NSubFlyweight.SwitchCondition.BinaryFlyweight.Serialize(flyweight.SwitchCondition, writer);
                var BaseServantMotionTemp = flyweight.BaseServantMotion.Value;
                writer.Write(BaseServantMotionTemp);
            }

            /// <summary>
            /// A null variant stops after the flag and leaves every other field at its default,
            /// including the pre-built SwitchCondition instance.
            /// </summary>
            static public void Deserialize(BinarySecondJump.ValusSub flyweight, AReader reader)
            {
                bool NullTemp;
                reader.Read(out NullTemp);
                flyweight.Null = NullTemp;
                if (flyweight.Null)
                {
                    return;
                }
                int HeightInRiseTemp;
                reader.Read(out HeightInRiseTemp);
                int HeightInFallTemp;
                reader.Read(out HeightInFallTemp);
                int RiseSpeedTemp;
                reader.Read(out RiseSpeedTemp);
                int MoveSpeedTemp;
                reader.Read(out MoveSpeedTemp);
                int FxTemp;
                reader.Read(out FxTemp);
                int FxStartTimeTemp;
                reader.Read(out FxStartTimeTemp);
                flyweight.HeightInRise = HeightInRiseTemp;
                flyweight.HeightInFall = HeightInFallTemp;
                flyweight.RiseSpeed = RiseSpeedTemp;
                flyweight.MoveSpeed = MoveSpeedTemp;
                flyweight.Fx = FxTemp;
                flyweight.FxStartTime = FxStartTimeTemp;

                NSubFlyweight.SwitchCondition.BinaryFlyweight.Deserialize(flyweight.SwitchCondition, reader);
                int BaseServantMotionTemp;
                reader.Read(out BaseServantMotionTemp);
                flyweight.BaseServantMotion = BaseServantMotionTemp;
            }
        }
    }
}
