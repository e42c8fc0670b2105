/*
 * Supplies creature animation code with the state values it needs through three IActor
 * implementations. Field reads every value live from a field Agent and its current action stock,
 * while UICharacter and UIDummy return fixed defaults for UI screens: terrain 0, vertical speed 0,
 * action bytes 1, normal stand motion, IsEnter true, no options and no skill state. Each
 * constructor opens the shared creature animation container before storing its own values.
 */
namespace NGameObject.NObject.NCreature
{
    public class Actor
    {
        // 필드 상태에서 actor가 이벤트를 실행하기 위해서 사용된다.
        public class Field : Creature.IActor
        {
            /// <summary>
            /// Stores the agent without a null check; most getters below dereference Agent
            /// directly, and only Vehicle and the breadcrumb checks in TerrainIndex test it for
            /// null.
            /// </summary>
            public Field(NGameObject.NObject.NField.Agent agent)
            {
                Static.Instance.CreatureAnimationContainer.Open();

                // 초기화한다.
                this.Agent = agent;
            }

            public NGameObject.NObject.NField.Agent Agent { get; private set; }
            /// <summary>
            /// Read on each access from the agent's current look direction, so it changes as the
            /// agent turns.
            /// </summary>
            public bool Direction { get { return this.Agent.ActionNew.LookDirection; } }

            /// <summary>
            /// Returns 1 when no base action is stocked, the same value the UI actors start with;
            /// otherwise the stocked action's Type.
            /// </summary>
            public byte ActionBase
            {
                get
                {
                    if (null == this.Agent.ActionNew.Stock.Base)
                        return (byte)1;

                    return this.Agent.ActionNew.Stock.Base.Type;
                }
            }

            /// <summary>
            /// Same rule as ActionBase, applied to the stocked jump action.
            /// </summary>
            public byte ActionJump
            {
                get
                {
                    if (null == this.Agent.ActionNew.Stock.Jump)
                        return (byte)1;

                    return this.Agent.ActionNew.Stock.Jump.Type;
                }
            }

            /// <summary>
            /// Same rule as ActionBase, applied to the stocked extra action.
            /// </summary>
            public byte ActionExtra
            {
                get
                {
                    if (null == this.Agent.ActionNew.Stock.Extra)
                        return (byte)1;

                    return this.Agent.ActionNew.Stock.Extra.Type;
                }
            }
            /// <summary>
            /// The try block only leaves a breadcrumb naming the first null link in Agent,
            /// ActionNew, Walker, Terrain, and swallows any exception raised while checking; the
            /// value itself comes from the return after it.
            /// </summary>
            public ushort TerrainIndex
            {
                get
                {
                    try
                    {
                        if( null == this.Agent)
                        {
                            Swift.Infra.Trace.Breadcrumb("null == this.Agent");
                        }

                        else if( null == this.Agent.ActionNew)
                        {
                            Swift.Infra.Trace.Breadcrumb("null == this.Agent.ActionNew");
                        }

                        else if( null == this.Agent.ActionNew.Walker)
                        {
                            Swift.Infra.Trace.Breadcrumb("null == this.Agent.ActionNew.Walker");
                        }

                        else if( null == this.Agent.ActionNew.Walker.Terrain)
                        {
                            Swift.Infra.Trace.Breadcrumb("null == this.Agent.ActionNew.Walker.Terrain");
                        }
                    }
                    catch(global::System.Exception)
                    {
                        // 안씀
                    }
                    
                    return this.Agent.ActionNew.Walker.Terrain.Index; 
                }
            }
            /// <summary>
            /// A player agent yields its job's weapon type; a servant yields its master's weapon
            /// type only when the servant's MasterCopy is not Null and a master agent exists; every
            /// other case gives null. The as cast also gives null when WeaponTypeObject is not a
            /// WeaponType.
            /// </summary>
            public ClientLogic.NXml.PC.WeaponType WeaponType
            {
                get
                {
                    if (null != this.Agent.LogicAgent.Property.Player)
                    {
                        return this.Agent.LogicAgent.Property.Player.Job.WeaponTypeObject as ClientLogic.NXml.PC.WeaponType;
                    }

                    else if (this.Agent.LogicAgent is Logic.NFeature.NAgent.Servant)
                    {
                        if (false == this.Agent.LogicAgent.Property.Dummy.Flyweight.Servant.MasterCopy.Null)
                        {
                            if (null != this.Agent.LogicAgent.Property.ServantMaster.MasterAgent)
                            {
                                return this.Agent.LogicAgent.Property.ServantMaster.MasterAgent.Property.Player.Job.WeaponTypeObject as ClientLogic.NXml.PC.WeaponType;
                            }
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Gives 0 unless the base action exists, reports IsVertical, and is actually a
            /// Vertical instance; for example, a base action with IsVertical true but of another
            /// type still gives 0.
            /// </summary>
            public int VerticalSpeed
            {
                get
                {
                    if (null == this.Agent.ActionNew.Stock.Base)
                        return default(int);

                    else if (false == this.Agent.ActionNew.Stock.Base.IsVertical)
                        return default(int);

                    Logic.NFeature.NProperty.NAction.NBase.Vertical vertical =
                        this.Agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Vertical;

                    if (null == vertical)
                        return default(int);

                    return vertical.DirectionSpeed;
                }
            }

            /// <summary>
            /// Each link from Agent to DrawData is checked, so a half-built agent gives null
            /// instead of throwing.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle
            {
                get
                {
                    if (null == this.Agent)
                        return null;

                    else if (null == this.Agent.Creature)
                        return null;

                    else if (null == this.Agent.Creature.DrawData)
                        return null;

                    return this.Agent.Creature.DrawData.Flyweights.Vehicle;
                }
            }

            /// <summary>
            /// The as cast covers both a missing base action and a non-Stand one, returning the
            /// Normal stand index in either case.
            /// </summary>
            public ushort StandMotionIndex
            {
                get
                {
                    Logic.NFeature.NProperty.NAction.NBase.Stand stand =
                        this.Agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Stand;

                    if (null == stand)
                        return (ushort)Logic.NConfig.Static.StandAction.Normal;

                    return stand.MotionIndex;
                }
            }

            public bool IsEnter
            {
                get
                {
                    return this.Agent.ActionNew.IsEnter;
                }
            }

            /// <summary>
            /// Delegates to the agent's battler option table, so the answer follows the live
            /// agent's options.
            /// </summary>
            public bool CheckOption(Logic.NTable.NSubFlyweight.Option.Type.EBoolean option)
            {
                return this.Agent.LogicAgent.Property.Battler.Option.GetBoolean(option);
            }

            /// <summary>
            /// Passes through whatever skill state the agent currently holds.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState
            {
                get
                {
                    return this.Agent.SkillState;
                }
            }

            public string QuestChangeAnimation { get; set; } // 포톤을 통한 퀘스트용 에니메이션 조작시 확인용
        }

        // UI 상태
        // - 캐릭터 슬롯 ( System/..... )
        // - 캐릭터 생성
        public class UICharacter : Creature.IActor
        {
            /// <summary>
            /// Backing field for Vehicle; UICharacter is the only actor here whose vehicle can be
            /// set from outside.
            /// </summary>
            private ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight vehicle;

            /// <summary>
            /// jobFlyweight is dereferenced unchecked; its WeaponTypeObject becomes the fixed
            /// weapon type, or null when it is not a WeaponType.
            /// </summary>
            public UICharacter(Logic.NTable.NFlyweight.NCharacter.Job.Flyweight jobFlyweight, bool direction)
            {
                Static.Instance.CreatureAnimationContainer.Open();

                // 초기화한다.
                this.WeaponType = jobFlyweight.WeaponTypeObject as ClientLogic.NXml.PC.WeaponType;
                this.Direction = direction;
                this.ActionBase = (byte)1;
                this.ActionJump = (byte)1;
                this.ActionExtra = (byte)1;
            }

            #region IActor

            #region 상태 값
            /// <summary>
            /// A UI character has no terrain, so this is always 0.
            /// </summary>
            public ushort TerrainIndex
            {
                get { return (ushort)0; }
            }

            /// <summary>
            /// Settable, unlike Field, whose direction follows the agent.
            /// </summary>
            public bool Direction { get; set; }

            public byte ActionBase { get; set; }

            public byte ActionJump { get; set; }

            public byte ActionExtra { get; set; }

            public ClientLogic.NXml.PC.WeaponType WeaponType { get; private set; }

            /// <summary>
            /// UI characters never move vertically, so this is always 0.
            /// </summary>
            public int VerticalSpeed
            {
                get
                {
                    return default(int);
                }
            }

            public ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle
            {
                get { return this.vehicle; }
                set { this.vehicle = value; }
            }
            #endregion

            /// <summary>
            /// UI characters always use the Normal stand motion.
            /// </summary>
            public ushort StandMotionIndex
            {
                get
                {
                    return (ushort)Logic.NConfig.Static.StandAction.Normal;
                }
            }

            /// <summary>
            /// Always true for UI characters.
            /// </summary>
            public bool IsEnter
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Every option reads as false.
            /// </summary>
            public bool CheckOption(Logic.NTable.NSubFlyweight.Option.Type.EBoolean option)
            {
                return false;
            }

            /// <summary>
            /// No skill state is ever reported.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState
            {
                get { return null; }
            }

            public string QuestChangeAnimation { get; set; } // 포톤을 통한 퀘스트용 에니메이션 조작시 확인용

            #endregion
        }
        /// <summary>
        /// Like UICharacter, but has no weapon, a vehicle that is always null with no setter, and
        /// it keeps the dummy flyweight it was built from.
        /// </summary>
        public class UIDummy : Creature.IActor
        {
            /// <summary>
            /// dummyFlyweight is stored as given, with no null check.
            /// </summary>
            public UIDummy(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, bool direction)
            {
                Static.Instance.CreatureAnimationContainer.Open();

                // 초기화한다.
                this.WeaponType = null;// 무기는 없음
                this.Direction = direction;
                this.ActionBase = (byte)1;
                this.ActionJump = (byte)1;
                this.ActionExtra = (byte)1;

                this.DummyFlyweight = dummyFlyweight;
            }

            #region IActor
            /// <summary>
            /// Only this actor exposes the flyweight it was built from.
            /// </summary>
            public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight DummyFlyweight { get; private set; }

            #region 상태 값
            public ushort TerrainIndex
            {
                get { return (ushort)0; }
            }

            public bool Direction { get; set; }

            public byte ActionBase { get; set; }

            public byte ActionJump { get; set; }

            public byte ActionExtra { get; set; }

            public ClientLogic.NXml.PC.WeaponType WeaponType { get; private set; }

            public int VerticalSpeed
            {
                get
                {
                    return default(int);
                }
            }

            /// <summary>
            /// Always null, and unlike UICharacter there is no setter.
            /// </summary>
            public ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight Vehicle
            {
                get { return null; }
            }
            #endregion

            public ushort StandMotionIndex
            {
                get
                {
                    return (ushort)Logic.NConfig.Static.StandAction.Normal;
                }
            }

            public bool IsEnter
            {
                get
                {
                    return true;
                }
            }

            public bool CheckOption(Logic.NTable.NSubFlyweight.Option.Type.EBoolean option)
            {
                return false;
            }

            public ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement SkillState
            {
                get { return null; }
            }

            public string QuestChangeAnimation { get; set; } // 포톤을 통한 퀘스트용 에니메이션 조작시 확인용

            #endregion
        }
    }
}
