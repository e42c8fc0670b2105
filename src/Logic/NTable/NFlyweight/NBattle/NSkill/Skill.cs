/*
 * Describes the skill table in two forms: a loadable row schema (Flyweight with its Upgrade,
 * Switch, PassiveSwitch and OrderToBaseServant sub-rows) and a compact Binary* mirror filled from
 * a byte stream. Each sub-row's Serialize here writes a Null flag and then the present fields, and
 * its Deserialize reads them back in the same order, so the two must change together. Skill
 * references travel as ushort indexes (0 when empty) or, for PassiveSwitch, as Code strings, and
 * resolve on first access through Static.Instance.BinaryContainer. Extend threads Upgrade.Skill
 * into upgrade chains and stamps each step's root, tail and accumulatePoint.
 */
namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    #region [ Flyweight ]
    /// <summary>
    /// Serves only as an enclosing scope, so the schema, the binary mirror, the hooks and the
    /// facade of the skill table all share the Skill prefix, as in Skill.Static.Instance.
    /// </summary>
    public class Skill
    {
        /// <summary>
        /// Sub-row for one step of an upgrade chain. Skill names the step this one upgrades into,
        /// and Extend.OnAfterLink turns it into nextFlyweight/prevFlyweight. An empty Skill marks
        /// the last step of a chain.
        /// </summary>
        public class Upgrade : Swift.Infra.NFlyweight.SubFlyweight
        {
            public Swift.Infra.NFlyweight.Integer RequiredLevel;
            public Swift.Infra.NFlyweight.Integer RequiredMetho;
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> Skill;
            /// <summary>
            /// When this is empty, the step adds 1 to the accumulatePoint of every later step in
            /// its chain (see Extend.OnAfterValidate).
            /// </summary>
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> SPParentSkill;

            public Upgrade(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
            {
                this.RequiredLevel = new Swift.Infra.NFlyweight.Integer("RequiredLevel", this);
                this.RequiredMetho = new Swift.Infra.NFlyweight.Integer("RequiredMetho", this);
                this.Skill = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("Skill", this);
                this.SPParentSkill = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("SPParentSkill", this);

                // Blank level and Metho cells load as 0, and either reference may be left empty
                // without failing the row.
                this.RequiredLevel.SetDefault(0);
                this.RequiredMetho.SetDefault(0);
                this.Skill.SetNullable();
                this.SPParentSkill.SetNullable();
            }
        }

        /// <summary>
        /// Sub-row holding switch conditions, link skills and an optional buff skill. BinarySwitch
        /// stores LinkSkill and BuffSkill as indexes and resolves them later.
        /// </summary>
        public class Switch : Swift.Infra.NFlyweight.SubFlyweight
        {
            public Swift.Infra.NFlyweight.Bool Default;
            public Swift.Infra.NFlyweight.Bool UseLinkDescription;
            public Swift.Infra.NFlyweight.Bool UseSkillNotDuplication;
            public Swift.Infra.NFlyweight.Elements<NTable.NSubFlyweight.SwitchCondition.Flyweight.ConditionElement> Condition;
            public Swift.Infra.NFlyweight.Elements<SkillElement> LinkSkill;
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> BuffSkill;

            public Switch(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
            {
                this.Default = new Swift.Infra.NFlyweight.Bool("Default", this);
                this.UseLinkDescription = new Swift.Infra.NFlyweight.Bool("UseLinkDescription", this);
                this.UseSkillNotDuplication = new Swift.Infra.NFlyweight.Bool("UseSkillNotDuplication", this);
                this.Condition = new Swift.Infra.NFlyweight.Elements<NTable.NSubFlyweight.SwitchCondition.Flyweight.ConditionElement>("Condition", this);
                this.LinkSkill = new Swift.Infra.NFlyweight.Elements<SkillElement>("LinkSkill", this);
                this.BuffSkill = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("BuffSkill", this);

                // Default gets no SetDefault call, unlike the other two flags. An empty BuffSkill
                // is written to the stream as index 0.
                this.UseLinkDescription.SetDefault(true);
                this.UseSkillNotDuplication.SetDefault(false);
                this.BuffSkill.SetNullable();
            }

            /// <summary>
            /// One row of the LinkSkill list. Code is not made nullable, and BinarySwitch.Serialize
            /// reads its Index directly, so every element must resolve to a skill before
            /// serializing.
            /// </summary>
            public class SkillElement : Swift.Infra.NFlyweight.AElement
            {
                public Swift.Infra.NFlyweight.CodeRef<Flyweight> Code;

                public SkillElement()
                {
                    this.Code = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("Code", this);
                }
            }
        }

        /// <summary>
        /// Nullable sub-row mirrored by BinaryOrderToBaseServantSub. CancleSkillRootCode and
        /// CallSkill leave this schema as skill indexes.
        /// </summary>
        public class OrderToBaseServantSub : Swift.Infra.NFlyweight.SubFlyweight
        {
            public Swift.Infra.NFlyweight.Bool Use;                                         // 기본으로 false. true시 skill되도록 함
            public Swift.Infra.NFlyweight.Bool AfterSuccessPCSkillUse;                    // PC ReportBattleAction.SkillSuccess 로 보낼 것인지?
            public Swift.Infra.NFlyweight.Elements<CancleSkillRootCodeElement> CancleSkillRootCode;   // 실행시 해당 root스킬 연계 클리어시킴. 즉 Skill.RootFlyweight.Upgrade.Skill 까지 모두 clear.
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> CallSkill;
            public Swift.Infra.NFlyweight.Bool CallReturn;                                  // PC다시 되돌아가기 동작 사용할 것인지?
            public Swift.Infra.NFlyweight.Integer CallReturnMotion;                         // PC다시 되돌아가기하는 모션 재싱 번호 사용시 -1로 설정

            public OrderToBaseServantSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
            {
                this.Use = new Swift.Infra.NFlyweight.Bool("Use", this);
                this.AfterSuccessPCSkillUse = new Swift.Infra.NFlyweight.Bool("AfterSuccessPCSkillUse", this);
                this.CancleSkillRootCode = new Swift.Infra.NFlyweight.Elements<CancleSkillRootCodeElement>("CancleSkillRootCode", this);
                this.CallSkill = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("CallSkill", this);
                this.CallReturn = new Swift.Infra.NFlyweight.Bool("CallReturn", this);
                this.CallReturnMotion = new Swift.Infra.NFlyweight.Integer("CallReturnMotion", this);

                // Use is given no SetDefault here, while the other two flags default to false and
                // CallReturnMotion to -1.
                this.AfterSuccessPCSkillUse.SetDefault(false);
                this.CallSkill.SetNullable();
                this.CallReturn.SetDefault(false);
                this.CallReturnMotion.SetDefault(-1);
            }

            /// <summary>
            /// Element of CancleSkillRootCode. BinaryOrderToBaseServantSub.Serialize writes its
            /// target's Index without a null check, so each element must name an existing skill.
            /// </summary>
            public class CancleSkillRootCodeElement : Swift.Infra.NFlyweight.AElement
            {
                public Swift.Infra.NFlyweight.CodeRef<Flyweight> Code;

                public CancleSkillRootCodeElement()
                {
                    this.Code = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("Code", this);
                }
            }
        }

        /// <summary>
        /// Nullable sub-row naming a source root skill, a target skill and switch conditions.
        /// Unlike the other sub-rows, its binary mirror keeps the two references as Code strings
        /// rather than indexes. Neither reference is made nullable, and Serialize reads both Code
        /// values whenever the sub-row is present.
        /// </summary>
        public class PassiveSwitchSub : Swift.Infra.NFlyweight.SubFlyweight
        {
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> FromSkillRootCode;
            public Swift.Infra.NFlyweight.CodeRef<Flyweight> ToCode;
            public Swift.Infra.NFlyweight.Elements<Logic.NTable.NSubFlyweight.SwitchCondition.Flyweight.ConditionElement> Condition;

            public PassiveSwitchSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
            {
                this.FromSkillRootCode = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("FromSkillRootCode", this);
                this.ToCode = new Swift.Infra.NFlyweight.CodeRef<Flyweight>("ToCode", this);
                this.Condition = new Swift.Infra.NFlyweight.Elements<Logic.NTable.NSubFlyweight.SwitchCondition.Flyweight.ConditionElement>("Condition", this);
            }
        }

        /// <summary>
        /// Row schema for the Skill sheet. Column-backed members are field objects built in the
        /// constructor. The plain fields (root, the chain pointers, tail, IsPassive,
        /// accumulatePoint) are not columns and are filled by Extend after the rows have been
        /// loaded.
        /// </summary>
        [Swift.Infra.NFlyweight.Flyweight("Skill")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            // schema
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Integer Level;
            public Swift.Infra.NFlyweight.CodeRef<NCharacter.Job.Flyweight> Job;
            /// <summary>
            /// Chain bookkeeping written by Extend: prevFlyweight and nextFlyweight come from
            /// OnAfterLink, while root, tail and their flyweights come from OnAfterValidate. A
            /// skill with no predecessor is its own root, and one with no successor is its own
            /// tail.
            /// </summary>
            public bool root;
            public Flyweight rootFlyweight;
            public Flyweight prevFlyweight;
            public Flyweight nextFlyweight;
            public bool tail;
            public Flyweight tailFlyweight;
            public Upgrade Upgrade;
            public Active Active;
            public Passive Passive;
            public SecondJump SecondJump;
            public Teleport Teleport;
            public Wings Wings;
            public Swift.Infra.NFlyweight.Bool RushQuickSlot;
            public Switch Switch;
            public Swift.Infra.NFlyweight.Bool BuffSkill;                           // Buff Default설정 여부.
            public Swift.Infra.NFlyweight.Integer MovementDistance;                   // 이동거리(만큼 다시동작)
            public Swift.Infra.NFlyweight.Text FakeLanguageCode;

            /// <summary>
            /// Set to true by Extend.OnAfterLoad only when some Passive.Option list loaded values.
            /// It is never read from a column.
            /// </summary>
            public bool IsPassive;
            public bool IsUserUseSkill;                             //수동으로 사용자가 발동하는 스킬.기본값:true. 몬스터가 발동하는 스킬의 경우는 false.이것이 false일경우는 스킬장착할때 퀵입력버튼에 바인딩하지않는다
            /// <summary>
            /// Count of earlier chain steps with an empty SPParentSkill. OnAfterValidate assigns it
            /// only while walking down from the root, so it stays 0 until validation runs.
            /// </summary>
            public int accumulatePoint;
            public OrderToBaseServantSub OrderToBaseServant;
            public PassiveSwitchSub PassiveSwitch;

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
                this.Level = new Swift.Infra.NFlyweight.Integer("Level", this);
                this.Job = new Swift.Infra.NFlyweight.CodeRef<NCharacter.Job.Flyweight>("Job", this);
                // Every sub-row object is created even when nullable, and SetNullable below only
                // lets a row leave it empty. This is why OnAfterLink can read skill.Upgrade.Skill
                // without first checking Upgrade.
                this.Active = new Active("Active", this);
                this.Passive = new Passive("Passive", this);
                this.SecondJump = new SecondJump("SecondJump", this);
                this.Teleport = new Teleport("Teleport", this);
                this.Wings = new Wings("Wings", this);
                this.Upgrade = new Upgrade("Upgrade", this);
                this.RushQuickSlot = new Swift.Infra.NFlyweight.Bool("RushQuickSlot", this);
                this.Switch = new Switch("Switch", this);
                this.BuffSkill = new Swift.Infra.NFlyweight.Bool("BuffSkill", this);
                this.MovementDistance = new Swift.Infra.NFlyweight.Integer("MovementDistance", this);
                this.FakeLanguageCode = new Swift.Infra.NFlyweight.Text("FakeLanguageCode", this);
                this.PassiveSwitch = new PassiveSwitchSub("PassiveSwitch", this);
                this.OrderToBaseServant = new OrderToBaseServantSub("OrderToBaseServant", this);

                // These non-column fields keep these values unless Extend changes them. IsPassive
                // flips only in OnAfterLoad.
                this.IsPassive = false;
                this.IsUserUseSkill = true;
                this.accumulatePoint = 0;

                this.Job.SetNullable();
                this.Upgrade.SetNullable();
                this.Active.SetNullable();
                this.Passive.SetNullable();
                this.SecondJump.SetNullable();
                this.Teleport.SetNullable();
                this.Wings.SetNullable();
                this.RushQuickSlot.SetDefault(false);
                this.Switch.SetNullable();
                this.BuffSkill.SetDefault(false);
                this.MovementDistance.SetDefault(0);
                this.FakeLanguageCode.SetDefault(string.Empty);
                this.PassiveSwitch.SetNullable();
                this.OrderToBaseServant.SetNullable();
            }
        }
        #endregion


        #region [ Extend ]
        /// <summary>
        /// Hooks handed to the Facade base by Static's constructor. OnAfterValidate depends on the
        /// prev/next links written by OnAfterLink, so linking must complete first. Both hooks
        /// iterate every row in Static.Instance.Container.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight skill = flyweight as Flyweight;
                // Loads the option columns whose names begin with "Passive." from the raw row
                // before the passive check below reads the lists.
                skill.Passive.Option.Load("Passive.", row);

                // A row with, say, one Passive. integer option and nothing else has
                // IntegerList.Count 1, so IsPassive becomes true. A row with no such columns stays
                // false. BinaryFlyweight.Deserialize repeats this same test on the binary side.
                if (skill.Passive.Option.IntegerList.Count != 0 || skill.Passive.Option.PercentList.Count != 0 || skill.Passive.Option.PermillList.Count != 0 || skill.Passive.Option.BooleanList.Count != 0)
                {
                    skill.IsPassive = true;
                }

                // Active's post-load step runs only when the row has Active data, and it passes an
                // empty key prefix.
                if (skill.Active.Null == false)
                {
                    skill.Active.OnAfterLoad(string.Empty, row);
                }
            }

            public void OnAfterLink()
            {
                foreach (Flyweight skill in Static.Instance.Container)
                {
                    // Upgrade.Skill is the forward edge, and this writes it in both directions. If
                    // two skills name the same upgrade target, the last one visited owns
                    // next.prevFlyweight. The else branch writes null explicitly instead of
                    // leaving any earlier value in place.
                    Flyweight next = skill.Upgrade.Skill.Flyweight;

                    if (next != null)
                    {
                        skill.nextFlyweight = next;
                        next.prevFlyweight = skill;
                    }
                    else
                    {
                        skill.nextFlyweight = null;
                    }

                    // Called for every row, whether or not Active holds data, and it receives the
                    // owning skill.
                    skill.Active.OnAfterLink(skill);
                }
            }

            public void OnAfterValidate()
            {
                foreach (Flyweight skill in Static.Instance.Container)
                {
                    Flyweight prev = skill.prevFlyweight;

                    // A skill that no other skill upgrades into starts a chain. It becomes its own
                    // root and, in one pass, assigns accumulatePoint to every step down to the
                    // tail.
                    if (prev == null)
                    {
                        skill.root = true;
                        skill.rootFlyweight = skill;

                        int accumulatePoint = 0;
                        // Walks from the root along nextFlyweight, giving each step the count of
                        // earlier steps that have an empty SPParentSkill. Example: in chain A→B→C
                        // where only B has an SPParentSkill, A gets 0 (counter becomes 1), B gets
                        // 1 (counter stays 1) and C gets 1.
                        for (Flyweight child = skill; child != null; child = child.nextFlyweight)
                        {
                            child.accumulatePoint = accumulatePoint;

                            // This checks whether the SPParentSkill reference resolves to a row.
                            // A step with no SP parent skill increments the counter.
                            if (child.Upgrade.SPParentSkill.Flyweight == null)
                            {
                                ++accumulatePoint;
                            }
                        }
                    }
                    else
                    {
                        // For a non-root step, this walks back along prevFlyweight. If a
                        // predecessor already has rootFlyweight set, because it came earlier in
                        // Container order, that value is taken and the walk stops early. Otherwise
                        // the walk ends at the step with no predecessor. Example: for A→B→C
                        // visited as A then C, at C the predecessor B has no root yet, so root
                        // moves to B. B's predecessor A has root A, so root becomes A.
                        Flyweight root = skill;

                        while (root.prevFlyweight != null)
                        {
                            if (root.prevFlyweight.rootFlyweight != null)
                            {
                                root = root.prevFlyweight.rootFlyweight;
                                break;
                            }

                            root = root.prevFlyweight;
                        }

                        skill.root = false;
                        skill.rootFlyweight = root;
                    }

                    Flyweight next = skill.nextFlyweight;

                    // A skill with no successor is its own tail.
                    if (next == null)
                    {
                        skill.tail = true;
                        skill.tailFlyweight = skill;
                    }
                    else
                    {
                        // Walks forward along nextFlyweight to the step with no successor. If the
                        // current step's predecessor already knows its tail, that tail is reused
                        // and the walk stops. Example: for A→B→C visited in order, A walks A→B→C
                        // and gets C. At B the first check sees A.tailFlyweight = C and takes it
                        // at once.
                        Flyweight tail = skill;

                        while (tail.nextFlyweight != null)
                        {
                            if (tail.prevFlyweight != null && tail.prevFlyweight.tailFlyweight != null)
                            {
                                tail = tail.prevFlyweight.tailFlyweight;
                                break;
                            }

                            tail = tail.nextFlyweight;
                        }

                        skill.tail = false;
                        skill.tailFlyweight = tail;
                    }
                }
            }
        }
        #endregion

        #region [ BinaryFlyweight ]
        /// <summary>
        /// Runtime mirror of Upgrade. The two skill references are kept as ushort indexes from the
        /// stream and resolved to BinaryFlyweight on first property access. The targets therefore
        /// only need to be in BinaryContainer by that access, not when this object is deserialized.
        /// </summary>
        public class BinaryUpgrade
        {
            public bool Null;
            public int RequiredLevel;
            public int RequiredMetho;
            private ushort SkillIndex;
            private BinaryFlyweight skill;
            private ushort SPParentSkillIndex;
            private BinaryFlyweight SPParentskill;

            public BinaryFlyweight Skill
            {
                get
                {
                    // Only a found skill is cached. A null lookup result is searched again on the
                    // next access.
                    if (skill == null)
                    {
                        skill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(SkillIndex);
                    }

                    return skill;
                }
            }

            public BinaryFlyweight SPParentSkill
            {
                get
                {
                    if (SPParentskill == null)
                    {
                        SPParentskill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(SPParentSkillIndex);
                    }

                    return SPParentskill;
                }
            }

            public BinaryUpgrade()
            {
            }

            /// <summary>
            /// Writes the Null flag, and then, only when the sub-row is present, RequiredLevel and
            /// RequiredMetho (int each) followed by the Skill and SPParentSkill indexes (ushort
            /// each, 0 when the reference is empty). Deserialize reads these five values in the
            /// same order.
            /// </summary>
            public static void Serialize(Upgrade flyweight, Swift.Infra.IO.AWriter writer)
            {
                bool result = flyweight.Null;
                writer.Write(result);

                if (result)
                {
                    return;
                }

                int result1 = flyweight.RequiredLevel.Value;
                writer.Write(result1);
                result1 = flyweight.RequiredMetho.Value;
                writer.Write(result1);

                ushort result2 = flyweight.Skill.Flyweight == null ? (ushort)0 : flyweight.Skill.Flyweight.Index.Value;
                writer.Write(result2);

                result2 = flyweight.SPParentSkill.Flyweight == null ? (ushort)0 : flyweight.SPParentSkill.Flyweight.Index.Value;
                writer.Write(result2);
            }

            /// <summary>
            /// For an empty sub-row this returns right after the flag, leaving the level, Metho and
            /// index fields untouched.
            /// </summary>
            public static void Deserialize(BinaryUpgrade flyweight, Swift.Infra.IO.AReader reader)
            {
                bool result;

                reader.Read(out result);
                flyweight.Null = result;

                if (flyweight.Null)
                {
                    return;
                }

                int result2;
                reader.Read(out result2);
                flyweight.RequiredLevel = result2;
                reader.Read(out result2);
                flyweight.RequiredMetho = result2;

                ushort result3;
                reader.Read(out result3);
                flyweight.SkillIndex = result3;
                reader.Read(out result3);
                flyweight.SPParentSkillIndex = result3;
            }
        }

        /// <summary>
        /// Runtime mirror of Switch. Deserialize appends to ConditionList and LinkSkillIndexList
        /// without clearing them, so deserializing twice into one instance doubles both lists.
        /// </summary>
        public class BinarySwitch
        {
            public bool Null;
            public bool Default;
            public bool UseLinkDescription;
            public bool UseSkillNotDuplication;
            public System.Collections.Generic.List<NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement> ConditionList = new System.Collections.Generic.List<NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement>();
            public System.Collections.Generic.List<ushort> LinkSkillIndexList = new System.Collections.Generic.List<ushort>();
            public ushort BuffSkillIndex;

            private System.Collections.Generic.List<BinaryFlyweight> linkSkillList;
            private BinaryFlyweight buffSkill;

            public BinarySwitch()
            {
            }

            public BinaryFlyweight BuffSkill
            {
                get
                {
                    // Caches only a found skill. While the lookup returns null, each access
                    // searches again.
                    if (this.buffSkill == null)
                    {
                        this.buffSkill = Skill.Static.Instance.BinaryContainer.SearchIndex(BuffSkillIndex);
                    }

                    return this.buffSkill;
                }
            }

            /// <summary>
            /// Built once, on first access, from LinkSkillIndexList. Indexes that BinaryContainer
            /// cannot find are dropped, so this list can be shorter than the index list and
            /// positions need not match. Indexes added after that first access are not reflected.
            /// </summary>
            public System.Collections.Generic.List<BinaryFlyweight> LinkSkillList
            {
                get
                {
                    if (this.linkSkillList == null)
                    {
                        this.linkSkillList = new System.Collections.Generic.List<BinaryFlyweight>();

                        foreach (ushort index in this.LinkSkillIndexList)
                        {
                            BinaryFlyweight flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(index);

                            if (flyweight != null)
                            {
                                this.linkSkillList.Add(flyweight);
                            }
                        }
                    }

                    return this.linkSkillList;
                }
            }

            /// <summary>
            /// Stream layout: the Null flag; Default, UseLinkDescription and UseSkillNotDuplication
            /// (bool); the condition count (int) and each condition through
            /// ConditionElement.Serialize; the link count (int) with one ushort Index per link;
            /// then the BuffSkill index (ushort, 0 if empty).
            /// </summary>
            public static void Serialize(Switch flyweight, Swift.Infra.IO.AWriter writer)
            {
                bool result = flyweight.Null;
                writer.Write(result);

                if (result)
                {
                    return;
                }

                result = flyweight.Default.Value;
                writer.Write(result);

                result = flyweight.UseLinkDescription.Value;
                writer.Write(result);

                result = flyweight.UseSkillNotDuplication.Value;
                writer.Write(result);

                int result3 = flyweight.Condition.Count;
                writer.Write(result3);

                foreach (NSubFlyweight.SwitchCondition.Flyweight.ConditionElement element in flyweight.Condition)
                {
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement.Serialize(element, writer);
                }

                result3 = flyweight.LinkSkill.Count;
                writer.Write(result3);

                ushort result2;

                foreach (Switch.SkillElement element in flyweight.LinkSkill)
                {
                    result2 = element.Code.Flyweight.Index.Value;
                    writer.Write((ushort)result2);
                }

                result2 = flyweight.BuffSkill.Flyweight == null ? (ushort)0 : flyweight.BuffSkill.Flyweight.Index.Value;
                writer.Write((ushort)result2);
            }

            /// <summary>
            /// Reads exactly the layout Serialize writes. The two int counts decide how many
            /// conditions and link indexes are consumed, so any disagreement with Serialize shifts
            /// every later field of the skill.
            /// </summary>
            public static void Deserialize(BinarySwitch flyweight, Swift.Infra.IO.AReader reader)
            {
                bool result;

                reader.Read(out result);
                flyweight.Null = result;

                if (flyweight.Null)
                {
                    return;
                }

                reader.Read(out result);
                flyweight.Default = result;

                reader.Read(out result);
                flyweight.UseLinkDescription = result;

                reader.Read(out result);
                flyweight.UseSkillNotDuplication = result;

                int result2;
                reader.Read(out result2);

                for (int i = 0; i < result2; ++i)
                {
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement element = new NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement();
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement.Deserialize(element, reader);
                    flyweight.ConditionList.Add(element);
                }

                reader.Read(out result2);

                for (int i = 0; i < result2; ++i)
                {
                    ushort result3;
                    reader.Read(out result3);
                    flyweight.LinkSkillIndexList.Add(result3);
                }

                ushort result4;
                reader.Read(out result4);
                flyweight.BuffSkillIndex = result4;
            }
        }

        /// <summary>
        /// Runtime mirror of PassiveSwitchSub. The two references travel as Code strings, stay
        /// empty strings until Deserialize runs, and are resolved with SearchCode on first access.
        /// </summary>
        public class BinaryPassiveSwitch
        {
            public bool Null;
            public string FromSkillRootCode = string.Empty;
            public string ToCode = string.Empty;
            public System.Collections.Generic.List<NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement> ConditionList = new System.Collections.Generic.List<NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement>();

            private BinaryFlyweight fromSkillRoot;
            private BinaryFlyweight toSkill;

            public BinaryFlyweight FromSkillRoot
            {
                get
                {
                    // Only a found skill is cached, so a null result is looked up again next time.
                    // The same holds for ToSkill below.
                    if (this.fromSkillRoot == null)
                    {
                        this.fromSkillRoot = Skill.Static.Instance.BinaryContainer.SearchCode(FromSkillRootCode);
                    }

                    return this.fromSkillRoot;
                }
            }

            public BinaryFlyweight ToSkill
            {
                get
                {
                    if (this.toSkill == null)
                    {
                        this.toSkill = Skill.Static.Instance.BinaryContainer.SearchCode(ToCode);
                    }

                    return this.toSkill;
                }
            }

            public BinaryPassiveSwitch()
            {
            }

            /// <summary>
            /// Layout: the Null flag, then FromSkillRootCode and ToCode as the target rows' Code
            /// strings, then the condition count (int) and each condition. Both references are
            /// dereferenced directly, so a present sub-row needs both to resolve.
            /// </summary>
            public static void Serialize(PassiveSwitchSub flyweight, Swift.Infra.IO.AWriter writer)
            {
                bool result = flyweight.Null;
                writer.Write(result);

                if (result)
                {
                    return;
                }

                writer.Write((string)flyweight.FromSkillRootCode.Flyweight.Code.Value);
                writer.Write((string)flyweight.ToCode.Flyweight.Code.Value);

                int result2 = flyweight.Condition.Count;
                writer.Write(result2);

                foreach (NSubFlyweight.SwitchCondition.Flyweight.ConditionElement element in flyweight.Condition)
                {
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement.Serialize(element, writer);
                }
            }

            public static void Deserialize(BinaryPassiveSwitch flyweight, Swift.Infra.IO.AReader reader)
            {
                bool result;

                reader.Read(out result);
                flyweight.Null = result;

                if (flyweight.Null)
                {
                    return;
                }

                string result2;

                reader.Read(out result2);
                flyweight.FromSkillRootCode = result2;

                reader.Read(out result2);
                flyweight.ToCode = result2;

                int result3;

                reader.Read(out result3);

                for (int i = 0; i < result3; ++i)
                {
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement element = new NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement();
                    NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement.Deserialize(element, reader);
                    flyweight.ConditionList.Add(element);
                }
            }
        }

        /// <summary>
        /// Runtime mirror of OrderToBaseServantSub. Null starts as true, unlike the other binary
        /// sub-rows here, so an instance that was never deserialized reads as absent.
        /// </summary>
        public class BinaryOrderToBaseServantSub
        {
            public bool Null = true;
            public bool Use;                                                        // 기본으로 false. true시 skill되도록 함
            public bool AfterSuccessPCSkillUse;                                   // PC ReportBattleAction.SkillSuccess 로 보낼 것인지?
            public System.Collections.Generic.List<CancleSkillRootCodeElement> CancleSkillRootCode = new System.Collections.Generic.List<CancleSkillRootCodeElement>();    // 실행시 해당 root스킬 연계 클리어시킴. 즉 Skill.RootFlyweight.Upgrade.Skill 까지 모두 clear.
            public ushort skillIndex;
            public bool CallReturn;                                         // PC다시 되돌아가기 동작 사용할 것인지?
            public int CallReturnMotion;                                     // PC다시 되돌아가기하는 모션 재싱 번호 사용시 -1로 설정

            private BinaryFlyweight skillFlyweight;

            public BinaryFlyweight CallSkill
            {
                get
                {
                    // Resolves skillIndex lazily and caches only a non-null result.
                    if (this.skillFlyweight == null)
                    {
                        this.skillFlyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
                    }

                    return this.skillFlyweight;
                }
            }

            public BinaryOrderToBaseServantSub()
            {
            }

            /// <summary>
            /// Layout: the Null flag; Use and AfterSuccessPCSkillUse (bool); the cancel count (int)
            /// with one ushort Index per element; the CallSkill index (ushort, 0 if empty);
            /// CallReturn (bool); then CallReturnMotion (int).
            /// </summary>
            public static void Serialize(OrderToBaseServantSub flyweight, Swift.Infra.IO.AWriter writer)
            {
                bool result = flyweight.Null;
                writer.Write(result);

                if (result)
                {
                    return;
                }

                result = flyweight.Use.Value;
                writer.Write(result);
                result = flyweight.AfterSuccessPCSkillUse.Value;
                writer.Write(result);

                int result4 = flyweight.CancleSkillRootCode.Count;
                writer.Write(result4);

                ushort result2;

                foreach (OrderToBaseServantSub.CancleSkillRootCodeElement element in flyweight.CancleSkillRootCode)
                {
                    result2 = element.Code.Flyweight.Index.Value;
                    writer.Write(result2);
                }

                result2 = flyweight.CallSkill.Flyweight == null ? (ushort)0 : flyweight.CallSkill.Flyweight.Index.Value;
                writer.Write(result2);

                result = flyweight.CallReturn.Value;
                writer.Write(result);

                int result3 = flyweight.CallReturnMotion.Value;
                writer.Write(result3);
            }

            /// <summary>
            /// Mirrors Serialize field by field. Each cancel index is wrapped in a new
            /// CancleSkillRootCodeElement whose Skill resolves later, and the int buffer used for
            /// the count is reused for CallReturnMotion.
            /// </summary>
            public static void Deserialize(BinaryOrderToBaseServantSub flyweight, Swift.Infra.IO.AReader reader)
            {
                bool result;

                reader.Read(out result);
                flyweight.Null = result;

                if (flyweight.Null)
                {
                    return;
                }

                reader.Read(out result);
                flyweight.Use = result;
                reader.Read(out result);
                flyweight.AfterSuccessPCSkillUse = result;

                int result2;
                reader.Read(out result2);

                for (int i = 0; i < result2; ++i)
                {
                    ushort result3;
                    reader.Read(out result3);
                    CancleSkillRootCodeElement element = new CancleSkillRootCodeElement();
                    element.Index = result3;
                    flyweight.CancleSkillRootCode.Add(element);
                }

                ushort result4;
                reader.Read(out result4);
                flyweight.skillIndex = result4;

                reader.Read(out result);
                flyweight.CallReturn = result;

                reader.Read(out result2);
                flyweight.CallReturnMotion = result2;
            }

            /// <summary>
            /// Holds one cancel target as a raw index. Skill looks it up in BinaryContainer on
            /// first access and caches only a non-null result.
            /// </summary>
            public class CancleSkillRootCodeElement
            {
                public ushort Index;

                private BinaryFlyweight skill;

                public BinaryFlyweight Skill
                {
                    get
                    {
                        if (skill == null)
                        {
                            skill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(Index);
                        }

                        return skill;
                    }
                }

                public CancleSkillRootCodeElement()
                {
                }
            }
        }

        /// <summary>
        /// Runtime skill row built from the stream. Code and Index are not written or read by this
        /// class's Serialize/Deserialize. Of the fields declared after PassiveSwitch, Deserialize
        /// fills only Job and OrderToBaseServant.
        /// </summary>
        public class BinaryFlyweight
        {
            public object pair;
            public string Code;
            public ushort Index;
            public int Level;
            /// <summary>
            /// Sub-row objects are allocated up front so that Deserialize can fill them in place.
            /// </summary>
            public BinaryActive Active = new BinaryActive();
            public BinaryPassive Passive = new BinaryPassive();
            public BinarySecondJump SecondJump = new BinarySecondJump();
            public BinaryTeleport Teleport = new BinaryTeleport();
            public BinaryWings Wings = new BinaryWings();
            public BinaryUpgrade Upgrade = new BinaryUpgrade();
            public bool RushQuickSlot;
            public BinarySwitch Switch = new BinarySwitch();
            public bool BuffSkill;                              // Buff Default설정 여부.
            public int MovementDistance;                        // 이동거리(만큼 다시동작)
            public string FakeLanguageCode;
            public bool IsPassive;
            public bool IsUserUseSkill = true;                  //수동으로 사용자가 발동하는 스킬.기본값:true. 몬스터가 발동하는 스킬의 경우는 false.이것이 false일경우는 스킬장착할때 퀵입력버튼에 바인딩하지않는다
            public BinaryPassiveSwitch PassiveSwitch = new BinaryPassiveSwitch();

            public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight Job;
            public bool root;
            public BinaryFlyweight rootFlyweight;
            public BinaryFlyweight prevFlyweight;
            public BinaryFlyweight nextFlyweight;
            public bool tail;
            public BinaryFlyweight tailFlyweight;
            public int accumulatePoint;
            public BinaryOrderToBaseServantSub OrderToBaseServant = new BinaryOrderToBaseServantSub();
            public SkillLayer.Flyweight SkillLayer;

            public BinaryFlyweight()
            {
            }

            /// <summary>
            /// Writes the row in a fixed order: Level (int), RushQuickSlot (bool), the Job index
            /// (ushort, 0 if none) and IsUserUseSkill (bool); then the Active, Passive, SecondJump,
            /// Teleport, Wings, Upgrade and Switch sub-rows; then BuffSkill (bool),
            /// MovementDistance (int) and FakeLanguageCode (string); and last PassiveSwitch and
            /// OrderToBaseServant. Deserialize must read in this same order.
            /// </summary>
            public static void Serialize(Flyweight skill, Swift.Infra.IO.AWriter writer)
            {
                int result = skill.Level.Value;
                bool result2 = skill.RushQuickSlot.Value;
                ushort result3 = skill.Job.Flyweight == null ? (ushort)0 : skill.Job.Flyweight.Index.Value;
                bool result4 = skill.IsUserUseSkill;
                writer.Write(result);
                writer.Write(result2);
                writer.Write(result3);
                writer.Write(result4);

                BinaryActive.Serialize(skill.Active, writer);
                BinaryPassive.Serialize(skill.Passive, writer);
                BinarySecondJump.Serialize(skill.SecondJump, writer);
                BinaryTeleport.Serialize(skill.Teleport, writer);
                BinaryWings.Serialize(skill.Wings, writer);
                BinaryUpgrade.Serialize(skill.Upgrade, writer);
                BinarySwitch.Serialize(skill.Switch, writer);
                writer.Write(skill.BuffSkill.Value);
                writer.Write(skill.MovementDistance.Value);
                writer.Write(skill.FakeLanguageCode.Value);
                BinaryPassiveSwitch.Serialize(skill.PassiveSwitch, writer);
                BinaryOrderToBaseServantSub.Serialize(skill.OrderToBaseServant, writer);
            }

            public static void Deserialize(BinaryFlyweight skill, Swift.Infra.IO.AReader reader)
            {
                int result;
                bool result2;
                ushort result3;

                reader.Read(out result);
                reader.Read(out result2);
                reader.Read(out result3);

                bool result4;
                reader.Read(out result4);

                Swift.Infra.NFlyweight.Static.DebugVariable1.SetDeserialize(result3);
                skill.Level = result;
                skill.RushQuickSlot = result2;
                // IsPassive is not part of the stream, so it is cleared here and recomputed below
                // from the deserialized Passive options.
                skill.IsPassive = false;
                skill.IsUserUseSkill = result4;
                // Job is looked up at once in the Job table's Container. Skill references in the
                // sub-rows, by contrast, wait until first access.
                skill.Job = NCharacter.Job.Static.Instance.Container.SearchIndex(result3);

                BinaryActive.Deserialize(skill.Active, reader);
                BinaryPassive.Deserialize(skill.Passive, reader);
                BinarySecondJump.Deserialize(skill.SecondJump, reader);
                BinaryTeleport.Deserialize(skill.Teleport, reader);
                BinaryWings.Deserialize(skill.Wings, reader);
                BinaryUpgrade.Deserialize(skill.Upgrade, reader);
                BinarySwitch.Deserialize(skill.Switch, reader);

                bool result5;
                reader.Read(out result5);
                skill.BuffSkill = result5;

                int result6;

                reader.Read(out result6);
                skill.MovementDistance = result6;

                string result7;
                reader.Read(out result7);
                skill.FakeLanguageCode = result7;

                // Same test as Extend.OnAfterLoad, run after BinaryPassive.Deserialize has filled
                // the option lists, so both forms of a row agree on IsPassive.
                if (skill.Passive.Option.IntegerList.Count != 0 || skill.Passive.Option.PercentList.Count != 0 || skill.Passive.Option.PermillList.Count != 0 || skill.Passive.Option.BooleanList.Count != 0)
                {
                    skill.IsPassive = true;
                }

                // These two sub-rows come last, after the three scalars, matching the order
                // Serialize writes them in.
                BinaryPassiveSwitch.Deserialize(skill.PassiveSwitch, reader);
                BinaryOrderToBaseServantSub.Deserialize(skill.OrderToBaseServant, reader);
            }
        }
        #endregion

        #region [ Serializer ]
        /// <summary>
        /// Sheet serializer registered by Static. All four methods have empty bodies, so calls
        /// through it read, write and link nothing.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
            }

            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }
        #endregion

        #region [ Static ]
        /// <summary>
        /// Process-wide facade for the skill table. The single instance is built by the static
        /// field initializer, passes Extend to the Facade base, and owns the BinaryContainer that
        /// every lazy getter in the binary types searches.
        /// </summary>
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight> BinaryContainer
            {
                get;
                private set;
            }

            public Static() : base(new Extend())
            {
                // The container starts empty, and the lazy getters find nothing in it until it has
                // been filled.
                this.BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight>();

                this.SetSerializer(new Serializer());
            }
        }
        #endregion
    }
}
