/*
 * Defines the battle Activator table in two shapes and moves its rows between them through a
 * binary stream. Flyweight holds a row as named, typed column objects with defaults: scalar
 * timings and flags, a list of Hit entries and seven optional movement sub-tables. BinaryFlyweight
 * holds the same data as plain fields. Serializer.Serialize walks the Flyweight rows in the Static
 * container and writes them field by field. Serializer.Deserialize reads them back in the same
 * order into BinaryFlyweight rows keyed by Code. The stream has no field tags, so the writer and
 * the reader must keep one field order or every later value is read out of place.
 */
using Swift.Infra.NFlyweight;
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NBattle
{
    /// <summary>
    /// Groups the loaded-row type, its plain binary twin, the serializer and the shared facade for
    /// one table. The outer class itself holds no fields and no methods.
    /// </summary>
    public class Activator
    {
        /// <summary>
        /// The attribute tags this row type with the name Activator. Each column object below is
        /// built with its column name and this row as owner, and each name is spelled like the
        /// field it is stored in.
        /// </summary>
        [Flyweight("Activator")]
        public class Flyweight : AFlyweight
        {
            public Flyweight()
                : base()
            {
                // Every column is created before any SetDefault or SetNullable call further down.
                // Those calls act on these objects, so calling them first would dereference null
                // fields.
                Code = new Code("Code", this);
                TotalTimeLength = new Integer("TotalTimeLength", this);
                SubTotalTimeLength = new Integer("SubTotalTimeLength", this);
                MovementTimeLength = new Integer("MovementTimeLength", this);
                SubMovementTimeLength = new Integer("SubMovementTimeLength", this);
                MovementDistance = new Integer("MovementDistance", this);
                // Hit holds HitElement rows. The serializer writes their count first and then
                // three integers for each element, after all of the sub-tables.
                Hit = new Elements<HitElement>("Hit", this);
                MovementTarget = new Bool("MovementTarget", this);
                MovementFixedTimeLength = new Bool("MovementFixedTimeLength", this);
                MovementDirection = new Bool("MovementDirection", this);
                MovementDirectionLeftLook = new Bool("MovementDirectionLeftLook", this);
                // Each movement sub-table is built with its own name and this row as parent. Its
                // own constructor creates its inner columns and sets their defaults.
                MovementJump = new MovementJumpSub("MovementJump", this);
                MovementFall = new MovementFallSub("MovementFall", this);
                MovementChain = new MovementCahinSub("MovementChain", this);
                MovementStayFall = new MovementStayFallSub("MovementStayFall", this);
                MovementChoice = new MovementChoiceSub("MovementChoice", this);
                MovementFlash = new MovementFlashSub("MovementFlash", this);
                OptionalMoveTimeLength = new OptionalMoveTimeLengthSub("OptionalMoveTimeLength", this);

                // Defaults for the four movement flags. The two direction flags start as true, and
                // Target and FixedTimeLength start as false.
                MovementTarget.SetDefault(false);
                MovementFixedTimeLength.SetDefault(false);
                MovementDirection.SetDefault(true);
                MovementDirectionLeftLook.SetDefault(true);

                // All seven movement sub-tables are made nullable. For each one the serializer
                // writes a Null flag first and writes nothing more for that sub-table when the
                // flag is set.
                MovementJump.SetNullable();
                MovementFall.SetNullable();
                MovementChain.SetNullable();
                MovementStayFall.SetNullable();
                MovementChoice.SetNullable();
                MovementFlash.SetNullable();
                OptionalMoveTimeLength.SetNullable();

                // Both Sub lengths default to -1 rather than 0. A row that leaves them unset
                // therefore reaches the stream as -1, the same default HitElement.SubTimeLength
                // uses.
                SubTotalTimeLength.SetDefault(-1);
                SubMovementTimeLength.SetDefault(-1);
            }

            /// <summary>
            /// Code is the row key. It is the first value written for each record, and it is the
            /// key under which Deserialize inserts the rebuilt BinaryFlyweight.
            /// </summary>
            public Code Code;
            /// <summary>
            /// Read through Value and written as the first int of each record, directly after Code.
            /// </summary>
            public Integer TotalTimeLength;
            // 발동 시 전체 캐스팅 시간 
            // 중간에 인터럽트 가능
            // 시전자가 피격됐을때 중간에 스킬 목록에 남아있는(이동, 발동)것들 지운다.

            public Integer SubTotalTimeLength;
            // 발동 시 전체 캐스팅 시간(SubTimeLength 체크) 
            // 시전자가 피격됐을때 중간에 이동 스킬 가능여부 체크
            // 모든 액션은 SubTimeLength 을 체크하며 TotalTimeLength 이전에는 끊지 않는다.

            public Integer MovementTimeLength;
            // 스킬 이동 시 이동 시간
            // 피격된 경우에는 삭제한다. (Jump > Fall도 Fall만 제외 모두 삭제)
            
            public Integer SubMovementTimeLength;
            // 스킬 점프 시 이동 시간(SubTimeLength 체크) 
            // 피격된 경우에는 이동 가능여부 체크하여 삭제한다. (Jump > Fall도 Fall만 제외 모두 삭제)
            // 모든 해제 이동은 SubTimeLength 을 체크하며 TimeLength 이전에는 끊지 않는다.

            public Integer MovementDistance;

            /// <summary>
            /// The stream writes these four flags in the order Direction, LeftLook,
            /// FixedTimeLength, Target. That differs from the order the constructor builds them in,
            /// and only the serializer order fixes the layout.
            /// </summary>
            public Bool MovementDirection;
            public Bool MovementDirectionLeftLook;
            public Bool MovementFixedTimeLength;
            public Bool MovementTarget; // 타겟을 향해 이동하면 true 
            /// <summary>
            /// Hit is written last in each record, after OptionalMoveTimeLength. A reader therefore
            /// reaches the hit list only after it has consumed every sub-table.
            /// </summary>
            public Elements<HitElement> Hit;
            /// <summary>
            /// Sub-tables are serialized in this declaration order, Jump through Flash, followed by
            /// OptionalMoveTimeLength.
            /// </summary>
            public MovementJumpSub MovementJump;
            public MovementFallSub MovementFall;
            public MovementCahinSub MovementChain;
            public MovementStayFallSub MovementStayFall;
            public MovementChoiceSub MovementChoice;
            public MovementFlashSub MovementFlash;

            public OptionalMoveTimeLengthSub OptionalMoveTimeLength;

            /// <summary>
            /// One timing entry in the Hit list. Its three integers are written as Order,
            /// TimeLength, SubTimeLength and read back in that order into
            /// BinaryFlyweight.HitElement.
            /// </summary>
            public class HitElement : AElement
            {
                public HitElement()
                    : base()
                {
                    Order = new Integer("Order", this);
                    TimeLength = new Integer("TimeLength", this);
                    SubTimeLength = new Integer("SubTimeLength", this);
                    // Only SubTimeLength gets a default, -1, matching the initializer on the
                    // binary HitElement. Order and TimeLength have none here.
                    SubTimeLength.SetDefault(-1);
                }
                public Integer Order;
                public Integer TimeLength;
                // 피격 시점 시간
                public Integer SubTimeLength;
                // 피격 시 중간에 멈출 수 있는 시점의 시간
                // Move에서 SubTotalTimeLength을 체크할 때 5라면, 이 Order가 5 이상이라면 체크하지 않는다.
            }

            /// <summary>
            /// Jump settings. After the Null flag they are written as UseJump, three ints,
            /// RiseToUpTerrain, AfterFallSpeed, two more bools and StayTimeLength: nine values in
            /// all.
            /// </summary>
            public class MovementJumpSub : SubFlyweight
            {
                public MovementJumpSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    UseJump = new Bool("UseJump", this);
                    MoveSpeed = new Integer("MoveSpeed", this);
                    RiseSpeed = new Integer("RiseSpeed", this);
                    RiseHeight = new Integer("RiseHeight", this);
                    RiseToUpTerrain = new Bool("RiseToUpTerrain", this);
                    AfterFallSpeed = new Integer("AfterFallSpeed", this);
                    KeepOn = new Bool("KeepOn", this);
                    UseSkillDistanceInAirOnce = new Bool("UseSkillDistanceInAirOnce", this);
                    StayTimeLength = new Integer("StayTimeLength", this);

                    // Only the five later settings get defaults here. UseJump, MoveSpeed,
                    // RiseSpeed and RiseHeight get none.
                    AfterFallSpeed.SetDefault(0);
                    KeepOn.SetDefault(false);
                    UseSkillDistanceInAirOnce.SetDefault(false);
                    StayTimeLength.SetDefault(0);
                    RiseToUpTerrain.SetDefault(false);
                }
                public Bool UseJump;
                public Integer MoveSpeed;
                public Integer RiseSpeed;
                public Integer RiseHeight;
                public Bool RiseToUpTerrain;
                // 땅 위로 올라가야 하는지
                public Integer AfterFallSpeed; // 떨어지기 전에 이동하는 스피드
                public Bool KeepOn; // 갈 때까지 가겠는가
                public Bool UseSkillDistanceInAirOnce; // 마지막에 공중에서 스킬 사거리 만큼 이동
                public Integer StayTimeLength;
            }

            /// <summary>
            /// Fall settings. After the Null flag they are written as UseFall, then MoveSpeed,
            /// FallSpeed and StayTimeLength as ints, then UseLookDirection and UseJumpOnly.
            /// </summary>
            public class MovementFallSub : SubFlyweight
            {
                public MovementFallSub(string name, AFlyweight flyweight) 
                    : base(name, flyweight)
                {
                    UseFall = new Bool("UseFall", this);
                    MoveSpeed = new Integer("MoveSpeed", this);
                    FallSpeed = new Integer("FallSpeed", this);
                    StayTimeLength = new Integer("StayTimeLength", this);
                    UseLookDirection = new Bool("UseLookDirection", this);
                    UseJumpOnly = new Bool("UseJumpOnly", this);

                    // Only the two trailing flags default to false. UseFall and the three integers
                    // have no default here.
                    UseLookDirection.SetDefault(false);
                    UseJumpOnly.SetDefault(false);
                }
                public Bool UseFall;
                public Integer MoveSpeed;
                public Integer FallSpeed;
                public Integer StayTimeLength;
                public Bool UseLookDirection;
                public Bool UseJumpOnly;
            }
            
            /// <summary>
            /// Chain settings. After the Null flag they are written as UseChain followed by three
            /// ints, and none of the four columns gets a default.
            /// </summary>
            public class MovementCahinSub : SubFlyweight
            {
                public MovementCahinSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    UseChain = new Bool("UseChain", this);
                    ChainSpeed = new Integer("ChainSpeed", this);
                    SlideDistance = new Integer("SlideDistance", this);
                    SlideSpeed = new Integer("SlideSpeed", this);
                }
                public Bool UseChain;
                public Integer ChainSpeed;
                public Integer SlideDistance;
                public Integer SlideSpeed;
            }

            /// <summary>
            /// Two bools only, written after the Null flag as UseStayFall then NeedTarget. Neither
            /// gets a default.
            /// </summary>
            public class MovementStayFallSub : SubFlyweight
            {
                public MovementStayFallSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    UseStayFall = new Bool("UseStayFall", this);
                    NeedTarget = new Bool("NeedTarget", this);
                }
                public Bool UseStayFall;
                public Bool NeedTarget;
            }

            /// <summary>
            /// Three bools written after the Null flag in the order UseChoice, KeyDownLeft,
            /// KeyDownRight, none of them defaulted.
            /// </summary>
            public class MovementChoiceSub : SubFlyweight
            {
                public MovementChoiceSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    UseChoice = new Bool("UseChoice", this);
                    KeyDownLeft = new Bool("KeyDownLeft", this);
                    KeyDownRight = new Bool("KeyDownRight", this);
                }
                public Bool UseChoice;
                public Bool KeyDownLeft;
                public Bool KeyDownRight;
            }

            /// <summary>
            /// Flash settings. After the Null flag they are written as a bool, two ints and a bool,
            /// in declaration order.
            /// </summary>
            public class MovementFlashSub : SubFlyweight
            {
                public MovementFlashSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    UseFlash = new Bool("UseFlash", this);
                    Effect = new Integer("Effect", this);
                    EffectFactorPercent = new Integer("EffectFactorPercent", this);
                    UseNotTargetMove = new Bool("UseNotTargetMove", this);

                    // This is the only sub-table whose defaults include a true flag and a nonzero
                    // number. An unset EffectFactorPercent is written as 100, and an unset
                    // UseNotTargetMove as true.
                    EffectFactorPercent.SetDefault(100);
                    UseNotTargetMove.SetDefault(true);
                }
                public Bool UseFlash;
                public Integer Effect; // 효과 id
                public Integer EffectFactorPercent; // 효과 배율
                public Bool UseNotTargetMove;
            }
            
            /// <summary>
            /// The only sub-table with a text column. Its Condition string reaches the stream
            /// unchanged, and the reader turns it into an EBoolean. Value follows it as an int.
            /// </summary>
            public class OptionalMoveTimeLengthSub : SubFlyweight
            {
                public OptionalMoveTimeLengthSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    // Condition is read as text and written with the string overload. The binary
                    // reader must therefore read a string at this position.
                    Condition = new Text("Condition", this);
                    Value = new Integer("Value", this);
                }
                // movetimelength 이동 종류가 다수일 시 가장 처음 것만 사용하지만 예외처리용
                public Text Condition;
                public Integer Value;
            }
        }
        /// <summary>
        /// Handed to the Facade base constructor by Static. All of its hooks are empty, so this
        /// table adds no steps of its own after load, link or validate.
        /// </summary>
        private class Extend : IExtend
        {
                public Extend()
            {
                
            }
            /// <summary>
            /// Receives the row and a dictionary of its string cells, but uses neither.
            /// </summary>
            public  void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {

            }
            public void OnAfterLink()
            {

            }
            public void OnAfterValidate()
            {
            }
        }
        /// <summary>
        /// Plain-field form of one row, created and filled by Serializer.Deserialize and stored in
        /// Static.Instance.BinaryContainer. Each nested sub-table class holds its plain values and
        /// also hosts a static pair. In that pair, Serialize reads from the Flyweight column
        /// objects and Deserialize writes into these fields.
        /// </summary>
        public class BinaryFlyweight
        {
            /// <summary>
            /// Key under which Deserialize inserts this row into the container.
            /// </summary>
            public string Code;
            public int TotalTimeLength;
            public int SubTotalTimeLength;
            public int MovementTimeLength;
            public int SubMovementTimeLength;
            public int MovementDistance;
            public bool MovementDirection;
            public bool MovementDirectionLeftLook;
            public bool MovementFixedTimeLength;
            public bool MovementTarget;
            /// <summary>
            /// Sub-table objects are created with the row so Deserialize can fill them in place. A
            /// sub-table whose Null flag is read as true keeps its other fields at their type
            /// defaults, false or 0.
            /// </summary>
            public MovementJumpSub MovementJump = new MovementJumpSub();
            public MovementFallSub MovementFall = new MovementFallSub();
            public MovementCahinSub MovementChain = new MovementCahinSub();
            public MovementStayFallSub MovementStayFall = new MovementStayFallSub();
            public MovementChoiceSub MovementChoice = new MovementChoiceSub();
            public MovementFlashSub MovementFlash = new MovementFlashSub();

            /// <summary>
            /// Hit starts empty. Deserialize appends one element for each stored entry, in stream
            /// order.
            /// </summary>
            public List<HitElement> Hit = new List<HitElement>();
            public OptionalMoveTimeLengthSub OptionalMoveTimeLength = new OptionalMoveTimeLengthSub();

            public class HitElement
            {
                public int Order;
                public int TimeLength;
                /// <summary>
                /// Starts at -1, but Deserialize always overwrites it with the stored value.
                /// </summary>
                public int SubTimeLength = -1;
            }

            public class MovementJumpSub
            {
                /// <summary>
                /// Starts false and is replaced by whatever flag Deserialize reads.
                /// </summary>
                public bool Null = false;
                public bool UseJump;
                public int MoveSpeed;
                public int RiseSpeed;
                public int RiseHeight;
                public bool RiseToUpTerrain;
                public int AfterFallSpeed;
                public bool KeepOn;
                public int KeepOnLimitCount;
                public bool UseSkillDistanceInAirOnce;
                public int StayTimeLength;

                /// <summary>
                /// Writes the Null flag first. When the flag is true nothing else is written for
                /// this sub-table, and the reader likewise stops after the flag. Otherwise it takes
                /// each column's Value and writes the nine values in the fixed order Deserialize
                /// below repeats.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementJumpSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if(nullable)
                    {
                        return;
                    }

                    var UseJump = flyweight.UseJump.Value;
                    var MoveSpeed = flyweight.MoveSpeed.Value;
                    var RiseSpeed = flyweight.RiseSpeed.Value;
                    var RiseHeight = flyweight.RiseHeight.Value;
                    var RiseToUpTerrain = flyweight.RiseToUpTerrain.Value;
                    var AfterFallSpeed = flyweight.AfterFallSpeed.Value;
                    var KeepOn = flyweight.KeepOn.Value;
                    var UseSkillDistanceInAirOnce = flyweight.UseSkillDistanceInAirOnce.Value;
                    var StayTimeLength = flyweight.StayTimeLength.Value;

                    writer.Write(UseJump);
                    writer.Write(MoveSpeed);
                    writer.Write(RiseSpeed);
                    writer.Write(RiseHeight);
                    writer.Write(RiseToUpTerrain);
                    writer.Write(AfterFallSpeed);
                    writer.Write(KeepOn);
                    writer.Write(UseSkillDistanceInAirOnce);
                    writer.Write(StayTimeLength);
                }

                /// <summary>
                /// Reads back exactly what Serialize wrote: the Null flag, then, only when it is
                /// false, nine values with the same types in the same order. Reading a bool where
                /// an int was written would shift every later read for the rest of the record.
                /// </summary>
                public static void Deserialize(Activator.BinaryFlyweight.MovementJumpSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    // The flag is stored before the early return. A caller can then test Null to
                    // tell an absent jump from one whose settings are all zero.
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    // Values are read into locals and assigned afterwards. Only the order of the
                    // reads matters; the order of the assignments below does not.
                    bool UseJump;
                    reader.Read(out UseJump);
                    int MoveSpeed;
                    reader.Read(out MoveSpeed);
                    int RiseSpeed;
                    reader.Read(out RiseSpeed);
                    int RiseHeight;
                    reader.Read(out RiseHeight);
                    bool RiseToUpTerrain;
                    reader.Read(out RiseToUpTerrain);
                    int AfterFallSpeed;
                    reader.Read(out AfterFallSpeed);
                    bool KeepOn;
                    reader.Read(out KeepOn);
                    bool UseSkillDistanceInAirOnce;
                    reader.Read(out UseSkillDistanceInAirOnce);
                    int StayTimeLength;
                    reader.Read(out StayTimeLength);

                    flyweight.UseJump = UseJump;
                    flyweight.MoveSpeed = MoveSpeed;
                    flyweight.RiseSpeed = RiseSpeed;
                    flyweight.RiseHeight = RiseHeight;
                    flyweight.RiseToUpTerrain = RiseToUpTerrain;
                    flyweight.AfterFallSpeed = AfterFallSpeed;
                    flyweight.KeepOn = KeepOn;
                    flyweight.UseSkillDistanceInAirOnce = UseSkillDistanceInAirOnce;
                    flyweight.StayTimeLength = StayTimeLength;
                }
            }

            /// <summary>
            /// Plain mirror of the fall sub-table, with Null recording whether the stream marked it
            /// absent.
            /// </summary>
            public class MovementFallSub
            {
                public bool Null = false;
                public bool UseFall;
                public int MoveSpeed;
                public int FallSpeed;
                public int StayTimeLength;
                public bool UseLookDirection;
                public bool UseJumpOnly;

                /// <summary>
                /// Example: a row with fall data writes false, a bool, three ints and two bools,
                /// seven values in all. A row without fall data writes a single true.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementFallSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var UseFall = flyweight.UseFall.Value;
                    var MoveSpeed = flyweight.MoveSpeed.Value;
                    var FallSpeed = flyweight.FallSpeed.Value;
                    var StayTimeLength = flyweight.StayTimeLength.Value;
                    var UseLookDirection = flyweight.UseLookDirection.Value;
                    var UseJumpOnly = flyweight.UseJumpOnly.Value;

                    writer.Write(UseFall);
                    writer.Write(MoveSpeed);
                    writer.Write(FallSpeed);
                    writer.Write(StayTimeLength);
                    writer.Write(UseLookDirection);
                    writer.Write(UseJumpOnly);
                }

                /// <summary>
                /// After a false flag this reads bool, int, int, int, bool, bool, which must stay
                /// in step with the writes above.
                /// </summary>
                public static void Deserialize(Activator.BinaryFlyweight.MovementFallSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    bool UseFall;
                    reader.Read(out UseFall);
                    int MoveSpeed;
                    reader.Read(out MoveSpeed);
                    int FallSpeed;
                    reader.Read(out FallSpeed);
                    int StayTimeLength;
                    reader.Read(out StayTimeLength);
                    bool UseLookDirection;
                    reader.Read(out UseLookDirection);
                    bool UseJumpOnly;
                    reader.Read(out UseJumpOnly);

                    flyweight.UseFall = UseFall;
                    flyweight.MoveSpeed = MoveSpeed;
                    flyweight.FallSpeed = FallSpeed;
                    flyweight.StayTimeLength = StayTimeLength;
                    flyweight.UseLookDirection = UseLookDirection;
                    flyweight.UseJumpOnly = UseJumpOnly;
                }
            }
            
            /// <summary>
            /// Plain mirror of the chain settings: one bool and three ints behind the Null flag.
            /// </summary>
            public class MovementCahinSub
            {
                public bool Null = false;
                public bool UseChain;
                public int ChainSpeed;
                public int SlideDistance;
                public int SlideSpeed;

                /// <summary>
                /// At most five values: the flag, UseChain and the three chain and slide integers.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementCahinSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var UseChain = flyweight.UseChain.Value;
                    var ChainSpeed = flyweight.ChainSpeed.Value;
                    var SlideDistance = flyweight.SlideDistance.Value;
                    var SlideSpeed = flyweight.SlideSpeed.Value;

                    writer.Write(UseChain);
                    writer.Write(ChainSpeed);
                    writer.Write(SlideDistance);
                    writer.Write(SlideSpeed);
                }

                /// <summary>
                /// Consumes the flag, and only when it is false also UseChain, ChainSpeed,
                /// SlideDistance and SlideSpeed, in that order.
                /// </summary>
                public static void Deserialize(Activator.BinaryFlyweight.MovementCahinSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    bool UseChain;
                    reader.Read(out UseChain);
                    int ChainSpeed;
                    reader.Read(out ChainSpeed);
                    int SlideDistance;
                    reader.Read(out SlideDistance);
                    int SlideSpeed;
                    reader.Read(out SlideSpeed);

                    flyweight.UseChain = UseChain;
                    flyweight.ChainSpeed = ChainSpeed;
                    flyweight.SlideDistance = SlideDistance;
                    flyweight.SlideSpeed = SlideSpeed;
                }
            }

            /// <summary>
            /// Plain mirror of the stay-fall settings, two bools behind the Null flag.
            /// </summary>
            public class MovementStayFallSub
            {
                public bool Null = false;
                public bool UseStayFall;
                public bool NeedTarget;

                /// <summary>
                /// The smallest payload of the sub-tables: the flag plus at most two bools.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementStayFallSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var UseStayFall = flyweight.UseStayFall.Value;
                    var NeedTarget = flyweight.NeedTarget.Value;

                    writer.Write(UseStayFall);
                    writer.Write(NeedTarget);
                }

                public static void Deserialize(Activator.BinaryFlyweight.MovementStayFallSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    bool UseStayFall;
                    reader.Read(out UseStayFall);
                    bool NeedTarget;
                    reader.Read(out NeedTarget);

                    flyweight.UseStayFall = UseStayFall;
                    flyweight.NeedTarget = NeedTarget;
                }
            }

            /// <summary>
            /// Plain mirror of the choice settings, three bools behind the Null flag.
            /// </summary>
            public class MovementChoiceSub
            {
                public bool Null = false;
                public bool UseChoice;
                public bool KeyDownLeft;
                public bool KeyDownRight;

                /// <summary>
                /// Writes the flag, then, when it is false, UseChoice, KeyDownLeft and
                /// KeyDownRight.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementChoiceSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var UseChoice = flyweight.UseChoice.Value;
                    var KeyDownLeft = flyweight.KeyDownLeft.Value;
                    var KeyDownRight = flyweight.KeyDownRight.Value;

                    writer.Write(UseChoice);
                    writer.Write(KeyDownLeft);
                    writer.Write(KeyDownRight);
                }

                public static void Deserialize(Activator.BinaryFlyweight.MovementChoiceSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    bool UseChoice;
                    reader.Read(out UseChoice);
                    bool KeyDownLeft;
                    reader.Read(out KeyDownLeft);
                    bool KeyDownRight;
                    reader.Read(out KeyDownRight);

                    flyweight.UseChoice = UseChoice;
                    flyweight.KeyDownLeft = KeyDownLeft;
                    flyweight.KeyDownRight = KeyDownRight;
                }
            }

            /// <summary>
            /// Plain mirror of the flash settings behind the Null flag.
            /// </summary>
            public class MovementFlashSub
            {
                /// <summary>
                /// Starts true here, unlike the first five sub-tables, but Deserialize overwrites
                /// it before the other fields. The initial value shows only on an instance that was
                /// never deserialized.
                /// </summary>
                public bool Null = true;
                public bool UseFlash;
                public int Effect;
                public int EffectFactorPercent;
                public bool UseNotTargetMove;

                /// <summary>
                /// Writes Effect and EffectFactorPercent as ints between the UseFlash and
                /// UseNotTargetMove bools.
                /// </summary>
                public static void Serialize(Activator.Flyweight.MovementFlashSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var UseFlash = flyweight.UseFlash.Value;
                    var Effect = flyweight.Effect.Value;
                    var EffectFactorPercent = flyweight.EffectFactorPercent.Value;
                    var UseNotTargetMove = flyweight.UseNotTargetMove.Value;

                    writer.Write(UseFlash);
                    writer.Write(Effect);
                    writer.Write(EffectFactorPercent);
                    writer.Write(UseNotTargetMove);
                }

                /// <summary>
                /// Reads the four values in the order bool, int, int, bool, only after a false
                /// flag.
                /// </summary>
                public static void Deserialize(Activator.BinaryFlyweight.MovementFlashSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    bool UseFlash;
                    reader.Read(out UseFlash);
                    int Effect;
                    reader.Read(out Effect);
                    int EffectFactorPercent;
                    reader.Read(out EffectFactorPercent);
                    bool UseNotTargetMove;
                    reader.Read(out UseNotTargetMove);

                    flyweight.UseFlash = UseFlash;
                    flyweight.Effect = Effect;
                    flyweight.EffectFactorPercent = EffectFactorPercent;
                    flyweight.UseNotTargetMove = UseNotTargetMove;
                }
            }
            
            /// <summary>
            /// Holds the condition already converted to an EBoolean rather than the text the
            /// Flyweight keeps, plus the integer Value.
            /// </summary>
            public class OptionalMoveTimeLengthSub
            {
                /// <summary>
                /// Also starts true, and is likewise replaced by the flag read from the stream.
                /// </summary>
                public bool Null = true;
                public Logic.NTable.NSubFlyweight.Option.Type.EBoolean eCondition;
                public int Value;

                public static void Serialize(Activator.Flyweight.OptionalMoveTimeLengthSub flyweight, Swift.Infra.IO.AWriter writer)
                {
                    var nullable = flyweight.Null;
                    writer.Write(nullable);
                    if (nullable)
                    {
                        return;
                    }

                    var Condition = flyweight.Condition.Value;
                    var Value = flyweight.Value.Value;

                    writer.Write(Condition);
                    writer.Write(Value);
                }

                /// <summary>
                /// After a false flag this reads a string and then an int, matching the two writes
                /// above.
                /// </summary>
                public static void Deserialize(Activator.BinaryFlyweight.OptionalMoveTimeLengthSub flyweight, Swift.Infra.IO.AReader reader)
                {
                    bool Null;
                    reader.Read(out Null);
                    flyweight.Null = Null;
                    if (flyweight.Null)
                    {
                        return;
                    }

                    string Condition;
                    reader.Read(out Condition);
                    int Value;
                    reader.Read(out Value);

                    // The stored text is turned into an EBoolean through Option.GetBoolean. The
                    // raw string is not kept on the binary row.
                    flyweight.eCondition = Logic.NTable.NSubFlyweight.Option.GetBoolean(Condition);
                    flyweight.Value = Value;
                }
            }
        }
        /// <summary>
        /// Serializer for this table. Serialize turns the loaded Flyweight rows into one flat
        /// stream, and Deserialize rebuilds BinaryFlyweight rows from it. Link and Validate do
        /// nothing.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {

            }
            /// <summary>
            /// Writes one record per container item, with no count and no separator, so the fixed
            /// field layout alone marks where each record ends. Layout: Code, five ints, four
            /// bools, seven sub-tables each led by a Null flag, an int hit count, then three ints
            /// per hit.
            /// </summary>
            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
                foreach (var item in Static.Instance.Container)
                {
                    var flyweight = item as Flyweight;

                    // Scalar values are gathered first and written in a separate block. The write
                    // order below, not this gather order, fixes the layout.
                    var Code = flyweight.Code.Value;
                    var TotalTimeLength = flyweight.TotalTimeLength.Value;
                    var SubTotalTimeLength = flyweight.SubTotalTimeLength.Value;
                    var MovementTimeLength = flyweight.MovementTimeLength.Value;
                    var SubMovementTimeLength = flyweight.SubMovementTimeLength.Value;
                    var MovementDistance = flyweight.MovementDistance.Value;
                    var MovementDirection = flyweight.MovementDirection.Value;
                    var MovementDirectionLeftLook = flyweight.MovementDirectionLeftLook.Value;
                    var MovementFixedTimeLength = flyweight.MovementFixedTimeLength.Value;
                    var MovementTarget = flyweight.MovementTarget.Value;

                    // Code has to be the first value of every record, because Deserialize treats a
                    // failed Code read as the end of the stream.
                    writer.Write(Code);
                    writer.Write(TotalTimeLength);
                    writer.Write(SubTotalTimeLength);
                    writer.Write(MovementTimeLength);
                    writer.Write(SubMovementTimeLength);
                    writer.Write(MovementDistance);
                    writer.Write(MovementDirection);
                    writer.Write(MovementDirectionLeftLook);
                    writer.Write(MovementFixedTimeLength);
                    writer.Write(MovementTarget);

                    // Sub-tables are written as Jump, Fall, Chain, StayFall, Choice, Flash and
                    // then OptionalMoveTimeLength. This matches the calls in Deserialize one for
                    // one.
                    BinaryFlyweight.MovementJumpSub.Serialize(flyweight.MovementJump, writer);
                    BinaryFlyweight.MovementFallSub.Serialize(flyweight.MovementFall, writer);
                    BinaryFlyweight.MovementCahinSub.Serialize(flyweight.MovementChain, writer);
                    BinaryFlyweight.MovementStayFallSub.Serialize(flyweight.MovementStayFall, writer);
                    BinaryFlyweight.MovementChoiceSub.Serialize(flyweight.MovementChoice, writer);
                    BinaryFlyweight.MovementFlashSub.Serialize(flyweight.MovementFlash, writer);

                    BinaryFlyweight.OptionalMoveTimeLengthSub.Serialize(flyweight.OptionalMoveTimeLength, writer);

                    // The count goes before the elements so the reader knows how many triples
                    // follow. Example: two hits write 2, then Order, TimeLength and SubTimeLength
                    // twice, seven ints in all.
                    var Hit_Count = flyweight.Hit.Count;
                    writer.Write(Hit_Count);
                    foreach (var element in flyweight.Hit)
                    {
                        var Order = element.Order.Value;
                        var TimeLength = element.TimeLength.Value;
                        var SubTimeLength = element.SubTimeLength.Value;

                        writer.Write(Order);
                        writer.Write(TimeLength);
                        writer.Write(SubTimeLength);
                    }
                }
            }
            /// <summary>
            /// Reads records until a Code read fails. For each one it builds a BinaryFlyweight,
            /// fills it in stream order and inserts it under its Code.
            /// </summary>
            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
                while(true)
                {
                    string Code;
                    // Code is read before any BinaryFlyweight is created, so reaching the end of
                    // the stream creates no extra row.
                    if(reader.Read(out Code) == false)
                    {
                        break;
                    }
                    var flyweight = new BinaryFlyweight();

                    // After Code come nine scalar reads, five ints and then four bools, mirroring
                    // the writes in Serialize.
                    int TotalTimeLength;
                    reader.Read(out TotalTimeLength);
                    int SubTotalTimeLength;
                    reader.Read(out SubTotalTimeLength);
                    int MovementTimeLength;
                    reader.Read(out MovementTimeLength);
                    int SubMovementTimeLength;
                    reader.Read(out SubMovementTimeLength);
                    int MovementDistance;
                    reader.Read(out MovementDistance);
                    bool MovementDirection;
                    reader.Read(out MovementDirection);
                    bool MovementDirectionLeftLook;
                    reader.Read(out MovementDirectionLeftLook);
                    bool MovementFixedTimeLength;
                    reader.Read(out MovementFixedTimeLength);
                    bool MovementTarget;
                    reader.Read(out MovementTarget);
                    
                    flyweight.Code = Code;
                    flyweight.TotalTimeLength = TotalTimeLength;
                    flyweight.SubTotalTimeLength = SubTotalTimeLength;
                    flyweight.MovementTimeLength = MovementTimeLength;
                    flyweight.SubMovementTimeLength = SubMovementTimeLength;
                    flyweight.MovementDistance = MovementDistance;
                    flyweight.MovementDirection = MovementDirection;
                    flyweight.MovementDirectionLeftLook = MovementDirectionLeftLook;
                    flyweight.MovementFixedTimeLength = MovementFixedTimeLength;
                    flyweight.MovementTarget = MovementTarget;

                    // Each sub-table Deserialize consumes its own Null flag and, when the flag is
                    // false, its own fields. That leaves the reader at the start of the next
                    // sub-table.
                    BinaryFlyweight.MovementJumpSub.Deserialize(flyweight.MovementJump, reader);
                    BinaryFlyweight.MovementFallSub.Deserialize(flyweight.MovementFall, reader);
                    BinaryFlyweight.MovementCahinSub.Deserialize(flyweight.MovementChain, reader);
                    BinaryFlyweight.MovementStayFallSub.Deserialize(flyweight.MovementStayFall, reader);
                    BinaryFlyweight.MovementChoiceSub.Deserialize(flyweight.MovementChoice, reader);
                    BinaryFlyweight.MovementFlashSub.Deserialize(flyweight.MovementFlash, reader);

                    BinaryFlyweight.OptionalMoveTimeLengthSub.Deserialize(flyweight.OptionalMoveTimeLength, reader);

                    // Hit_Count sets how many Order, TimeLength, SubTimeLength triples are read. A
                    // count of 0 reads none and leaves Hit empty.
                    int Hit_Count;
                    reader.Read(out Hit_Count);
                    for (int i = 0; i < Hit_Count; i++)
                    {
                        int Order;
                        reader.Read(out Order);
                        int TimeLength;
                        reader.Read(out TimeLength);
                        int SubTimeLength;
                        reader.Read(out SubTimeLength);

                        var element = new BinaryFlyweight.HitElement();
                        element.Order = Order;
                        element.TimeLength = TimeLength;
                        element.SubTimeLength = SubTimeLength;

                        flyweight.Hit.Add(element);
                    }
                    
                    // The finished row goes into the shared BinaryContainer under its Code, one
                    // insert per record read.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                }
            }
            /// <summary>
            /// Link and Validate have empty bodies, so they add no steps for this table.
            /// </summary>
            public void Link()
            {

            }
            public void Validate()
            {

            }
        }
        /// <summary>
        /// Singleton facade for the table. Its constructor passes a new Extend to the base, creates
        /// the BinaryContainer that Deserialize fills and registers a Serializer. Both Serializer
        /// methods reach this same instance through Static.Instance.
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
            /// <summary>
            /// Created by a static field initializer. The facade, its container and its serializer
            /// therefore exist once and are in place before Instance is first read.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The setter is private and only the constructor assigns it. Every Deserialize call
            /// therefore inserts into this one container.
            /// </summary>
            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
    }
}
