/*
 * Describes one monster table entry as an editable Flyweight and a plain BinaryFlyweight. The
 * Flyweight holds Actor, Level, nested skill sets that reference battle skill flyweights, a
 * UseDeadTimeSlow flag, and the optional LockRotation, CollideAttack and SpecialDead parts.
 * OnAfterLink walks every referenced skill chain and clears a flag on each link. Serialize writes
 * a Flyweight to a byte stream, storing each skill reference as a ushort index, and Deserialize
 * reads that stream into a BinaryFlyweight in the same order, keeping those indices as raw
 * numbers.
 */
namespace Logic.NTable.NFlyweight.NDummy {

    using System.Collections.Generic;
    using Swift.Infra.NFlyweight;
    using Swift.Infra.IO;
    using Subs = NSubFlyweight;
    using NBattleSkill = Logic.NTable.NFlyweight.NBattle.NSkill;

    /// <summary>
    /// 설명 Monster
    /// </summary>
    public class Monster {

        public class Flyweight : SubFlyweight {

            /// <summary>
            /// 설명 Actor
            /// </summary>
            public Subs.Actor.Flyweight Actor;

            /// <summary>
            /// 설명 Level
            /// </summary>
            public Integer Level;

            /// <summary>
            /// Two levels of lists: each set has an Index and its own list of skill references.
            /// </summary>
            public Swift.Infra.NFlyweight.Elements<SkillSetElement> SkillSet;
            public class SkillInfoElement : AElement {

                /// <summary>
                /// Points at a battle skill flyweight; Serialize writes only that skill's Index,
                /// never its data.
                /// </summary>
                public CodeRef<NBattleSkill.Skill.Flyweight> Flyweight;

                public SkillInfoElement() {
                    this.Flyweight = new CodeRef<NBattleSkill.Skill.Flyweight>("Flyweight", this);
                }

            }

            public class SkillSetElement : AElement {
                public Integer Index;

                public Swift.Infra.NFlyweight.Elements<SkillInfoElement> SkillInfo;

                public SkillSetElement() {
                    this.Index = new Integer("Index", this);
                    this.SkillInfo = new Swift.Infra.NFlyweight.Elements<SkillInfoElement>("SkillInfo", this);
                }

            }

            /// <summary>
            /// 설명 LockRotation
            /// </summary>
            public LockRotationSub LockRotation;
            /// <summary>
            /// Optional block with a single Direction flag; the outer constructor marks it
            /// nullable.
            /// </summary>
            public class LockRotationSub : SubFlyweight {

                /// <summary>
                /// 설명 [설명 Direction:BoolResource]
                /// </summary>
                public Bool Direction;

                public LockRotationSub(string name, AFlyweight flyweight)
                        : base(name, flyweight) {
                    this.Direction = new Bool("Direction", this);
                }

            }
            /// <summary>
            /// 설명 CollideAttack
            /// </summary>
            public Subs.Attack.Flyweight CollideAttack;

            /// <summary>
            /// 설명 데스시 타임슬로우 사용 여부
            /// </summary>
            public Bool UseDeadTimeSlow;

            /// <summary>
            /// 설명 SpecialDead
            /// </summary>
            public SpecialDeadSub SpecialDead;
            public class SpecialDeadSub : SubFlyweight {

                /// <summary>
                /// 설명 Use
                /// </summary>
                public Bool Use;

                /// <summary>
                /// 설명 [설명 Anim:IndexResource, (T/A-에셋&gt;04_CharacterAnimationVer2&gt;ResourcePath폴더&gt;CharacterActionCategory 에서의 인덱스들 작성!). greater_0;]
                /// </summary>
                public Swift.Infra.NFlyweight.Elements<AnimElement> Anim;
                /// <summary>
                /// Each entry carries one name; after Deserialize that name sits in AnimTree under
                /// its position in this list.
                /// </summary>
                public class AnimElement : AElement {

                    public Text Name;

                    public AnimElement() {
                        this.Name = new Text("Name", this);
                    }

                }

                public SpecialDeadSub(string name, AFlyweight flyweight)
                        : base(name, flyweight) {
                    this.Use = new Bool("Use", this);
                    this.Anim = new Swift.Infra.NFlyweight.Elements<AnimElement>("Anim", this);
                }

            }

            /// <summary>
            /// All parts are created first and only then marked nullable or given a default, so
            /// every field exists before those calls run; UseDeadTimeSlow defaults to false.
            /// </summary>
            public Flyweight(string name, AFlyweight flyweight)
                    : base(name, flyweight) {
                this.Actor = new Subs.Actor.Flyweight("Actor", this);
                this.Level = new Integer("Level", this);
                this.SkillSet = new Swift.Infra.NFlyweight.Elements<SkillSetElement>("SkillSet", this);
                this.LockRotation = new LockRotationSub("LockRotation", this);
                this.CollideAttack = new Subs.Attack.Flyweight("CollideAttack", this);
                this.UseDeadTimeSlow = new Bool("UseDeadTimeSlow", this);
                this.SpecialDead = new SpecialDeadSub("SpecialDead", this);
                this.CollideAttack.SetNullable();
                this.LockRotation.SetNullable();
                this.UseDeadTimeSlow.SetDefault(false);
                this.SpecialDead.SetNullable();
            }

            /// <summary>
            /// For each skill reference, starts at the referenced skill and follows nextFlyweight
            /// until it reaches null, clearing IsUserUseSkill on every link. A reference that
            /// resolves to null is skipped by the while test. Example: a set holding one skill that
            /// links to a second skill through nextFlyweight clears the flag on both.
            /// </summary>
            public void OnAfterLink() {
                foreach(var skillSetElement in SkillSet) {
                    foreach(var skillInfoElement in skillSetElement.SkillInfo) {
                        var curFW = skillInfoElement.Flyweight.Flyweight;
                        while(curFW != null) {
                            // 유저가 사용하도록 만든 스킬은 false로 셋팅 
                            curFW.IsUserUseSkill = false;
                            curFW = curFW.nextFlyweight;
                        }
                    }
                }
            }
        }

        public class BinaryFlyweight {

            public bool Null;

            /// <summary>
            /// 설명 Actor
            /// </summary>
            public Subs.Actor.BinaryFlyweight Actor = new Subs.Actor.BinaryFlyweight();

            /// <summary>
            /// 설명 Level
            /// </summary>
            public int Level;

            /// <summary>
            /// Filled by Deserialize, one element per set in stream order.
            /// </summary>
            public List<SkillSetElement> SkillSet = new List<SkillSetElement>();
            public class SkillSetElement {
                public int Index;

                /// <summary>
                /// Receives the ushort skill indices read from the stream, in order; two skills
                /// with indices 5 and 9 give [5, 9].
                /// </summary>
                public List<ushort> SkillIndexInfo = new List<ushort>();

                public List<NBattleSkill.Skill.BinaryFlyweight> SkillInfo =
                         new List<NBattleSkill.Skill.BinaryFlyweight>();

            }

            /// <summary>
            /// 설명 LockRotation
            /// </summary>
            public LockRotationSub LockRotation = new LockRotationSub();
            public class LockRotationSub {

                public bool Null;

                /// <summary>
                /// 설명 [설명 Direction:BoolResource]
                /// </summary>
                public bool Direction;

                /// <summary>
                /// Writes the null flag and, only when not null, the Direction bool.
                /// </summary>
                public static void Serialize(Flyweight.LockRotationSub flyweight, AWriter writer) {
                    bool isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull) {
                        return;
                    }
                    {
                        // Direction
                        var value = flyweight.Direction.Value;
                        writer.Write(value);
                    }
                }

                /// <summary>
                /// When the flag is true, Direction is not read and keeps its default false.
                /// </summary>
                public static void Deserialize(BinaryFlyweight.LockRotationSub flyweight, AReader reader) {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null) {
                        return;
                    }
                    bool Direction;
                    reader.Read(out Direction);
                    flyweight.Direction = Direction;
                }

            }

            /// <summary>
            /// 설명 CollideAttack
            /// </summary>
            public Subs.Attack.BinaryFlyweight CollideAttack = new Subs.Attack.BinaryFlyweight();

            /// <summary>
            /// 설명 데스시 타임슬로우 사용 여부
            /// </summary>
            public bool UseDeadTimeSlow;

            /// <summary>
            /// 설명 SpecialDead
            /// </summary>
            public SpecialDeadSub SpecialDead = new SpecialDeadSub();
            public class SpecialDeadSub {

                public bool Null;

                /// <summary>
                /// 설명 Use
                /// </summary>
                public bool Use;

                /// <summary>
                /// 설명 [설명 Anim:IndexResource, (T/A-에셋&gt;04_CharacterAnimationVer2&gt;ResourcePath폴더&gt;CharacterActionCategory 에서의 인덱스들 작성!). greater_0;]
                /// </summary>
                public Dictionary<byte, string> AnimTree = new Dictionary<byte, string>();

                /// <summary>
                /// Wire layout is the null flag, the Use bool, a one-byte Anim count, then each
                /// name as a string.
                /// </summary>
                public static void Serialize(Flyweight.SpecialDeadSub flyweight, AWriter writer) {
                    bool isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull) {
                        return;
                    }
                    {
                        // Use
                        var value = flyweight.Use.Value;
                        writer.Write(value);
                    }
                    {
                        // Anim
                        var count = (byte)flyweight.Anim.Count;
                        writer.Write(count);
                        var curElement = flyweight.Anim.GetEnumerator();
                        while(curElement.MoveNext()) {
                            var element = curElement.Current;
                            //Name
                            string textValue = element.Name.Value;
                            writer.Write(textValue);
                        }
                    }
                }

                public static void Deserialize(BinaryFlyweight.SpecialDeadSub flyweight, AReader reader) {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (flyweight.Null) {
                        return;
                    }
                    bool Use;
                    reader.Read(out Use);
                    flyweight.Use = Use;
                    byte AnimCount;
                    reader.Read(out AnimCount);
                    // Keys are positions: the first name read goes under key 0 and the second
                    // under key 1. The object should be fresh, since Dictionary.Add throws when a
                    // key is already present.
                    for (byte i = 0; i < AnimCount; ++i) {
                        string AnimName;
                        reader.Read(out AnimName);
                        flyweight.AnimTree.Add(i, AnimName);
                    }
                }

            }

            /// <summary>
            /// Field order on the wire is the null flag, Level, UseDeadTimeSlow, LockRotation,
            /// SpecialDead, Actor, CollideAttack, then SkillSet. This differs from declaration
            /// order, and Deserialize must follow it exactly or every later value is misread.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer) {
                bool isNull = flyweight.Null;
                writer.Write(isNull);
                if (isNull) {
                    return;
                }
                {
                    // Level
                    int value = flyweight.Level.Value;
                    writer.Write(value);
                }
                {
                    // UseDeadTimeSlow
                    bool value = flyweight.UseDeadTimeSlow.Value;
                    writer.Write(value);
                }
                BinaryFlyweight.LockRotationSub.Serialize(flyweight.LockRotation, writer);
                BinaryFlyweight.SpecialDeadSub.Serialize(flyweight.SpecialDead, writer);
                Subs.Actor.BinaryFlyweight.Serialize(flyweight.Actor, writer);
                Subs.Attack.BinaryFlyweight.Serialize(flyweight.CollideAttack, writer);
                {
                    // SkillSet
                    int count = flyweight.SkillSet.Count;
                    writer.Write(count);
                    foreach(var element in flyweight.SkillSet) {
                        {
                            // Index
                            int value = element.Index.Value;
                            writer.Write(value);
                        }
                        {
                            // SkillInfo
                            int count2 = element.SkillInfo.Count;
                            writer.Write(count2);
                            foreach(var element2 in element.SkillInfo) {
                                {
                                    // Flyweight
                                    ushort RefIndex_0 = element2.Flyweight.Flyweight.Index.Value;
                                    writer.Write(RefIndex_0);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Mirrors Serialize step by step; a null entry consumes only the flag and leaves the
            /// lists empty.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader) {
                bool isNull;
                reader.Read(out isNull);
                flyweight.Null = isNull;
                if (flyweight.Null) {
                    return;
                }
                int Level;
                reader.Read(out Level);
                bool UseDeadTimeSlow;
                reader.Read(out UseDeadTimeSlow);
                // Level and UseDeadTimeSlow are read into locals first, then stored once both
                // reads are done.
                flyweight.Level = Level;
                flyweight.UseDeadTimeSlow = UseDeadTimeSlow;
                BinaryFlyweight.LockRotationSub.Deserialize(flyweight.LockRotation, reader);
                BinaryFlyweight.SpecialDeadSub.Deserialize(flyweight.SpecialDead, reader);
                Subs.Actor.BinaryFlyweight.Deserialize(flyweight.Actor, reader);
                Subs.Attack.BinaryFlyweight.Deserialize(flyweight.CollideAttack, reader);
                int SkillSetCount;
                reader.Read(out SkillSetCount);
                // Each set is rebuilt with its Index and raw skill indices; references stay as
                // ushort values in SkillIndexInfo.
                for (int i0 = 0; i0 < SkillSetCount; ++i0) {
                    var element = new BinaryFlyweight.SkillSetElement();
                    int Index;
                    reader.Read(out Index);
                    element.Index = Index;
                    int SkillInfoCount;
                    reader.Read(out SkillInfoCount);
                    // Reads one ushort per skill, matching the width Serialize used for each
                    // index.
                    for (int i1 = 0; i1 < SkillInfoCount; ++i1) {
                        ushort SkillInfoflyweight_R_Index;
                        reader.Read(out SkillInfoflyweight_R_Index);
                        element.SkillIndexInfo.Add(SkillInfoflyweight_R_Index);
                    }
                    flyweight.SkillSet.Add(element);
                }
            }

        }

    }

}
