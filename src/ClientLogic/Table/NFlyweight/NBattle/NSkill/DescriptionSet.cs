/*
 * Declares the client's skill-description table. Each row, keyed by Code, holds a Current and a
 * Next list of columns, and each column's Type must name an entry registered in Static's
 * TypeRegister. Static's constructor registers every name in typeNames, builds the binary
 * container and installs the Serializer. For each loaded row, the Serializer writes the code, the
 * number of current columns and each column's language code, and it reads that layout back into
 * BinaryFlyweight objects stored in BinaryContainer by code. Extend adds no checks after load.
 */
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// How a skill's description is built: for the current level and for the next, a list of
    /// columns, each drawn by the description strategy its Type names with the given language
    /// code and the skill values it points at. Keyed by the skill's code.
    /// </summary>
    public class DescriptionSet
    {
        /// <summary>
        /// The names a column's Type may hold; the game attaches one description strategy to each
        /// at start.
        /// </summary>
        static readonly string[] typeNames = new string[]
        {
                "ActiveConsumePet", "ActiveCooltimeIndividualTimeLength", "ActiveMovementDistance",
                "ActiveNeedMana", "ActiveStateNeedMana", "ActiveTarget",
                "HitCalculateAttackDamagePermill", "HitCalculateAttackDamageType",
                "HitCalculateBuffAttackBuffOption", "HitCalculateBuffAttackBuffTimeLength",
                "HitCalculateBuffAttackRatePercent", "HitCalculateBuffOption",
                "HitCalculateBuffResultFinishResultDamageMinimum",
                "HitCalculateBuffResultFinishResultDamagePermill",
                "HitCalculateBuffResultRepeatResultDamageMinimum",
                "HitCalculateBuffResultRepeatResultDamagePermill", "HitCalculateBuffTimeLength",
                "HitCalculateHealHealth", "HitCalculateRotationBuffOption",
                "HitCalculateRotationBuffTimeLength", "HitCalculateServantTimeLength",
                "HitCalculateServantCount", "HitCalculateTotemTimeLength", "HitSelectMaxCount",
                "HitSumCalculateAttackDamageMinimum", "HitCalculateAttackDamageMinimum",
                "PassiveOption", "SecondJumpMoveSpeed", "SecondJumpNeedMana",
                "SecondJumpRiseSpeed", "ShotHitCalculateAttackDamageMinimum",
                "ShotHitCalculateAttackDamagePermill", "ShotHitCalculateAttackDamageType",
                "ShotHitCalculateBuffOption", "ShotHitCalculateBuffTimeLength",
                "ShotHitCalculateMultiResultAttackDamageMinimum",
                "ShotHitSumCalculateAttackDamageMinimum",
                "IndirectHitCalculateAttackDamageMinimum",
                "IndirectHitCalculateAttackDamagePermill", "IndirectHitCalculateAttackDamageType",
                "IndirectHitCalculateBuffOption", "IndirectHitCalculateBuffTimeLength",
                "IndirectHitSumCalculateAttackDamageMinimum",
                "TeleportCooltimeIndividualTimeLength", "TeleportHorizontalRectWidth",
                "TeleportNeedMana", "TeleportVerticalRectpHeight", "SkillLevel", "UpgradePCLevel",
                "NormalDescription", "UserDefineMessage", "SkillDescription",
                "PassiveAttackHitCalculateDamagePermill", "PassiveAttackHitCalculateDamageMinimum",
                "PassiveAttackRatePercent", "PassiveAttackMaxUseCount",
                "PassiveAttackUseTimeLength", "PassiveDodgeBuffOption",
                "PassiveDodgeBuffTimeLength", "ShotHitCalculateMultiResultAttackDamagePermill",
                "ShotHitCalculateMultiResultTargetCount", "PassiveDodgeHitCalculateDamageMinimum",
                "PassiveDodgeHitCalculateDamagePermill",
                "HitCalculateTotemBuffAttackDamageMinimum",
                "HitCalculateTotemBuffAttackDamagePermill",
                "HitCalculateBuffAttackBuffAttackDamageMinimum",
                "HitCalculateBuffAttackBuffAttackDamagePermill",
                "HitCalculateBuffImmortalTimeLength",
                "HitCalculateBuffImmortalRecoveryHealthPercent",
                "HitCalculateBuffImmortalRecoveryManaPercent", "ActiveDecreaseCooltimeTimeLength",
                "HitCalculateShotLinkCount", "HitCalculateConsumeServantHealthPercent",
                "HitCalculateServantDummyMasterPassiveAttackRatePercent",
                "HitCalculateServantDummyMasterCopyDamageRatePercent",
                "PassiveUseSkillHitCalculateDamageMinimum",
                "PassiveUseSkillHitCalculateDamagePermill", "HitCalculateHealMana",
                "HitCalculateRemoveBuffExchangeStackCount",
                "HitCalculateRemoveBuffExchangeBuffTimeLength",
                "HitCalculateRemoveBuffExchangeBuffOption"
        };

        /// <summary>
        /// Sheet form of a row. Current and Next are two blocks of the same column type, told apart
        /// only by the block name.
        /// </summary>
        [Flyweight("Client.DescriptionSet")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// One column; the list ends at the first column without a Type.
            /// </summary>
            public class ColumnElement : AElement
            {
                /// <summary>
                /// Resolved against TypeRegister, so only names registered in Static's constructor
                /// can resolve.
                /// </summary>
                public StrategyRef Type;
                public Text LanguageCode;
                public Integer StateOrder;
                public Integer HitOrder;
                public Integer SubHitOrder;
                public Integer ElementIndex;
                public Text SkillCode;

                public ColumnElement()
                {
                    Type = new StrategyRef("Type", this, Static.Instance.TypeRegister);
                    LanguageCode = new Text("LanguageCode", this);
                    StateOrder = new Integer("StateOrder", this);
                    HitOrder = new Integer("HitOrder", this);
                    SubHitOrder = new Integer("SubHitOrder", this);
                    ElementIndex = new Integer("ElementIndex", this);
                    SkillCode = new Text("SkillCode", this);

                    // A column names the skill's own first state, hit and element unless it says
                    // otherwise.
                    StateOrder.SetDefault(0);
                    HitOrder.SetDefault(0);
                    SubHitOrder.SetDefault(0);
                    ElementIndex.SetDefault(0);
                    SkillCode.SetDefault(string.Empty);
                }
            }

            /// <summary>
            /// One list of columns. The same type serves both Current and Next, so both blocks have
            /// the same cells.
            /// </summary>
            public class TColumnSet : SubFlyweight
            {
                public Elements<ColumnElement> Column;

                public TColumnSet(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Column = new Elements<ColumnElement>("Column", this);
                }
            }

            /// <summary>
            /// Key of the sheet row and also of the binary container.
            /// </summary>
            public Code Code;
            public TColumnSet Current;
            /// <summary>
            /// Loaded from the sheet but not written by Serializer, so the runtime form has no
            /// next-level columns.
            /// </summary>
            public TColumnSet Next;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Current = new TColumnSet("Current", this);
                Next = new TColumnSet("Next", this);
            }
        }

        /// <summary>
        /// Every hook is empty, so rows load without further checks.
        /// </summary>
        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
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
        /// Runtime form read back from the binary stream: the code and, for each current column,
        /// only its language code. Type, the order cells and SkillCode are not carried over.
        /// </summary>
        public class BinaryFlyweight
        {
            public class ColumnElement
            {
                public string LanguageCode;
            }

            public string Code;
            /// <summary>
            /// The columns of the current level.
            /// </summary>
            public List<ColumnElement> Current = new List<ColumnElement>();
        }

        public class Serializer : ISerializer
        {
            /// <summary>
            /// Writes rows back to back with no row count: the code, the column count, then one
            /// language code per column.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.Code.Value);
                    writer.Write(flyweight.Current.Column.Count);
                    foreach (Flyweight.ColumnElement column in flyweight.Current.Column)
                    {
                        writer.Write(column.LanguageCode.Value);
                    }
                }
            }

            /// <summary>
            /// Reads until the code can no longer be read. Each row's column count tells how many
            /// language codes follow it.
            /// </summary>
            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    if (false == reader.Read(out flyweight.Code))
                    {
                        break;
                    }
                    int count;
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        BinaryFlyweight.ColumnElement column = new BinaryFlyweight.ColumnElement();
                        reader.Read(out column.LanguageCode);
                        flyweight.Current.Add(column);
                    }
                    // Keyed by Code, the same key the sheet row has.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// The single shared instance, created by the static initializer.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The field initializer runs before the constructor body, so the register exists when
            /// the names are added below.
            /// </summary>
            public Register TypeRegister = new Register();

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                // Registers names only. A name missing from typeNames has no entry for a column's
                // Type to resolve to.
                foreach (string name in typeNames)
                {
                    TypeRegister.Regist(name);
                }
                // Stays empty until Deserialize inserts rows.
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
