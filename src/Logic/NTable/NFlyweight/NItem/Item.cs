/*
 * Describes one item-table row as a sheet-bound flyweight with many optional sections, such as
 * equipment, potions, pets, jewels, boxes and coupons, alongside plain Binary classes that write
 * and read those sections as a compact stream. Each Binary type has a static Serialize that takes
 * the sheet section and an AWriter, and a Deserialize that fills the binary object from an
 * AReader. BinaryFlyweight calls them in one fixed order, so every read must mirror its write in
 * order and type. Extend runs after each row loads to parse text into enums, load option columns
 * and report bad values, and runs again after linking and validation for cross-table checks.
 * References to other tables are stored either as code strings resolved on read or as 16-bit
 * indices, many of them resolved on first access and then cached.
 */
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NItem
{
    /// <summary>
    /// Holds every item-table type as nested classes: the sheet sections (SubFlyweight subclasses),
    /// their Binary counterparts, the load hooks in Extend, the stored enums and the Static facade.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Upgrade section of an equipment row. Equip constructs it and marks it nullable, so an
        /// item can carry no upgrade data at all.
        /// </summary>
        public class Upgrade : SubFlyweight
        {
            /// <summary>
            /// The string passed to each member's constructor is the name it is bound under, not
            /// the field name: UpgradeRef uses Code and Title uses Name, so renaming a field does
            /// not change which value it receives.
            /// </summary>
            public CodeRef<NUpgrade.Upgrade.Flyweight> UpgradeRef;
            public CodeRef<NUpgrade.Cost.Flyweight> CostRef;
            public CodeRef<NUpgrade.Cost.Flyweight> UnsealCostRef;
            public Integer MaxLevel;
            public Text Title;


            /// <summary>
            /// Every member is created with this section as its owner, which is how each value
            /// attaches to the section before the row is read.
            /// </summary>
            public Upgrade(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                UpgradeRef = new CodeRef<NUpgrade.Upgrade.Flyweight>("Code", this);
                CostRef = new CodeRef<NUpgrade.Cost.Flyweight>("Cost", this);
                UnsealCostRef = new CodeRef<NUpgrade.Cost.Flyweight>("UnsealCost", this);
                MaxLevel = new Integer("MaxLevel", this);
                Title = new Text("Name", this);
            }
        }

        /// <summary>
        /// Potential section of an equipment row, holding references to a potential entry and its
        /// cost entry. BinaryPotential stores both as handle indices, not codes.
        /// </summary>
        public class Potential : SubFlyweight
        {
            public CodeRef<NPotential.Potential.Flyweight> CodeRef;
            public CodeRef<NPotential.PotentialCost.Flyweight> CostRef;

            /// <summary>
            /// Both references are bound under the names Code and Cost, so the field CodeRef reads
            /// the value named Code.
            /// </summary>
            public Potential(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                CodeRef = new CodeRef<NPotential.Potential.Flyweight>("Code", this);
                CostRef = new CodeRef<NPotential.PotentialCost.Flyweight>("Cost", this);
            }
        }

        /// <summary>
        /// Masterpiece section of an equipment row. BinaryMasterPiece writes its single reference
        /// as a code string and resolves it by code on read.
        /// </summary>
        public class MasterPiece : SubFlyweight
        {
            public CodeRef<NMasterPiece.MasterPiece.Flyweight> CodeRef;

            public MasterPiece(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                CodeRef = new CodeRef<NMasterPiece.MasterPiece.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Equipment section. It nests the Upgrade, Potential and MasterPiece sections, all
        /// nullable, plus an Option block that name binding never fills; Extend.OnAfterLoad loads
        /// that block using the Equip. prefix.
        /// </summary>
        public class Equip : SubFlyweight
        {
            public CodeRef<Parts.Flyweight> Parts;
            /// <summary>
            /// Starts empty and has a private setter. BinaryEquip.Serialize writes the Index of
            /// every entry present when it runs, and the binary side rebuilds the list from those
            /// indices.
            /// </summary>
            public List<SetItems.Flyweight> SetItemsList { get; private set; }
            /// <summary>
            /// JobSet is bound under its own name and, when the section is present, is finished in
            /// Extend.OnAfterLink through JobSet.OnAfterLink.
            /// </summary>
            public NCharacter.JobSet JobSet;
            public NSubFlyweight.Option Option;
            public Integer Level;
            public CodeRef<NStatic.Gender.Flyweight> GenderRef;
            public Upgrade Upgrade;
            public Potential Potential;
            public MasterPiece MasterPiece;
            public Bool Unique;

            public Equip(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Parts = new CodeRef<Parts.Flyweight>("Parts", this);
                JobSet = new NCharacter.JobSet("JobSet", this);
                // Option is built without a name or owner, so sheet binding does not reach it. Its
                // values come only from Extend.OnAfterLoad, and only when Equip is present.
                Option = new NSubFlyweight.Option();
                Level = new Integer("Level", this);
                GenderRef = new CodeRef<NStatic.Gender.Flyweight>("GenderRef", this);
                Upgrade = new Upgrade("Upgrade", this);
                Potential = new Potential("Potential", this);
                MasterPiece = new MasterPiece("MasterPiece", this);
                Unique = new Bool("Unique", this);

                // Potential, GenderRef, Upgrade and MasterPiece are optional; Unique falls back to
                // false when the row leaves it out.
                Potential.SetNullable();
                GenderRef.SetNullable();
                Upgrade.SetNullable();
                MasterPiece.SetNullable();
                Unique.SetDefault(false);

                // Created last, after the bound members, so its entries stay outside the
                // name-based binding that the other members use.
                SetItemsList = new List<SetItems.Flyweight>();
            }
        }

        /// <summary>
        /// Potion section with flat level, health and mana values. AutoEquip defaults to true here,
        /// as it does for Elixir, while Vehicle and Pet default it to false.
        /// </summary>
        public class Potion : SubFlyweight
        {
            public Integer Level;
            public Integer Health;
            public Integer Mana;
            public Bool AutoEquip;

            public Potion(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                Health = new Integer("Health", this);
                Mana = new Integer("Mana", this);
                AutoEquip = new Bool("AutoEquip", this);

                AutoEquip.SetDefault(true);
            }
        }

        /// <summary>
        /// Warp section holding a level and a destination place. BinaryWarp writes the destination
        /// as its Index, or 0 when the reference did not link, and resolves it by index on read.
        /// </summary>
        public class Warp : SubFlyweight
        {
            public Integer Level;
            public CodeRef<NWorld.Place.Flyweight> ToPlace;

            public Warp(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                ToPlace = new CodeRef<NWorld.Place.Flyweight>("ToPlace", this);
            }
        }

        /// <summary>
        /// Return section holding only a level, written and read as a single int after the Null
        /// flag.
        /// </summary>
        public class Return : SubFlyweight
        {
            public Integer Level;

            public Return(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
            }
        }


        /// <summary>
        /// Vehicle section. Like Equip, its Option block is unbound and filled by
        /// Extend.OnAfterLoad, here with the Vehicle. prefix.
        /// </summary>
        public class Vehicle : SubFlyweight
        {
            public Bool Attackable;
            public NSubFlyweight.Option Option;
            public Bool AutoEquip;
            public Bool Chair;

            public Vehicle(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Attackable = new Bool("Attackable", this);
                Option = new NSubFlyweight.Option();
                AutoEquip = new Bool("AutoEquip", this);
                Chair = new Bool("Chair", this);

                // AutoEquip defaults to false; Attackable and Chair receive no default here.
                AutoEquip.SetDefault(false);
            }
        }

        /// <summary>
        /// Pet section. Two of its references are stored as codes in the sheet but exposed as
        /// binary flyweights through cached lookups, and after linking it registers its owning item
        /// with the referenced dummy.
        /// </summary>
        public class Pet : SubFlyweight
        {
            /// <summary>
            /// Bound under the name DummyCode. The DummyCode property below searches the binary
            /// dummy container with this reference's code value.
            /// </summary>
            public CodeRef<NDummy.Dummy.Flyweight> ToolkitDummyCode;
            NDummy.Dummy.BinaryFlyweight dummy;
            public NDummy.Dummy.BinaryFlyweight DummyCode
            {
                get
                {
                    // The lookup runs on first read and its result is cached. When the search
                    // returns null, nothing is cached, so the next read searches again.
                    if (dummy == null)
                    {
                        dummy = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(ToolkitDummyCode.Value);
                    }
                    return dummy;
                }
            }

            /// <summary>
            /// An index reference to a pet level. BinaryPet writes the linked flyweight's Index, or
            /// 0 when it did not link.
            /// </summary>
            public IndexRef<PetLevel.Flyweight> StartLevel;
            public CodeRef<PeriodType.Flyweight> PeriodType;
            /// <summary>
            /// Bound under the name FeedItemCode. The property below resolves its code through
            /// Item.Static.Instance.BinaryContainer, which forwards the lookup to the client-side
            /// item table.
            /// </summary>
            public CodeRef<Item.Flyweight> feedItemCode;
            Item.BinaryFlyweight item;
            public Item.BinaryFlyweight FeedItemCode
            {
                get
                {
                    // Same cache-on-success pattern as DummyCode: a null result leaves the cache
                    // empty, so the lookup repeats on later reads.
                    if (item == null)
                    {
                        item = Item.Static.Instance.BinaryContainer.SearchCode(feedItemCode.Value);
                    }
                    return item;
                }
            }

            /// <summary>
            /// Unbound option block for the pet, filled by Extend.OnAfterLoad with the Pet. prefix
            /// when the section is present.
            /// </summary>
            public NSubFlyweight.Option Option;
            public CodeRef<NCharacter.Class.Flyweight> Class;
            public Integer Level;
            public Bool AutoEquip;

            public Pet(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                ToolkitDummyCode = new CodeRef<NDummy.Dummy.Flyweight>("DummyCode", this);
                StartLevel = new IndexRef<PetLevel.Flyweight>("StartLevel", this);
                PeriodType = new CodeRef<PeriodType.Flyweight>("PeriodType", this);
                feedItemCode = new CodeRef<Item.Flyweight>("FeedItemCode", this);
                Option = new NSubFlyweight.Option();
                Class = new CodeRef<NCharacter.Class.Flyweight>("Class", this);
                Level = new Integer("Level", this);
                AutoEquip = new Bool("AutoEquip", this);

                // Class is optional, and BinaryPet writes its code as text even when empty;
                // AutoEquip defaults to false.
                Class.SetNullable();
                AutoEquip.SetDefault(false);
            }

            /// <summary>
            /// Called from Extend.OnAfterLink once for each item whose Pet section is present, with
            /// that item as owner. It adds the owner to the linked dummy's PetItemTree, where key
            /// and value are the same item, so the dummy can list every item that uses it.
            /// </summary>
            public void OnAfterLink(Item.Flyweight owner)
            {
                // With no linked dummy there is no tree to join, so the item is skipped without
                // error.
                if (ToolkitDummyCode.Flyweight == null)
                {
                    return;
                }

                // This check keeps a second call for the same owner from throwing on
                // Dictionary.Add with a duplicate key.
                if (ToolkitDummyCode.Flyweight.Pet.PetItemTree.ContainsKey(owner))
                {
                    return;
                }

                ToolkitDummyCode.Flyweight.Pet.PetItemTree.Add(owner, owner);
            }
        }

        /// <summary>
        /// Pet equipment section. Extend.OnAfterLoad turns the Equip list of code elements into
        /// PetEquipCode flyweights in EquipCodeTree and parses UsableOptionType into UsableOption.
        /// </summary>
        public class PetEquip : SubFlyweight
        {
            public IndexRef<PetEquipLevel.Flyweight> StartLevel;

            /// <summary>
            /// Used as a set: each key maps to itself. Extend.OnAfterLoad fills it, reporting and
            /// skipping any code that a row lists twice.
            /// </summary>
            public Dictionary<PetEquipCode.Flyweight, PetEquipCode.Flyweight> EquipCodeTree { get; private set; }

            /// <summary>
            /// One entry of the Equip list, carrying a single code as text; the code is matched
            /// against PetEquipCode by value.
            /// </summary>
            public class EquipElement : AElement
            {
                public Text Code;

                public EquipElement()
                {
                    Code = new Text("Code", this);
                }
            }

            public NSubFlyweight.Option Option;
            public Text UsableOptionType;
            /// <summary>
            /// Not bound by name. It keeps its default until Extend.OnAfterLoad maps
            /// UsableOptionType onto one of four stat values, and BinaryPetEquip writes it as an
            /// int.
            /// </summary>
            public NSubFlyweight.Option.Type.EInteger UsableOption;
            public Integer Level;
            public Elements<EquipElement> Equip;

            public PetEquip(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                StartLevel = new IndexRef<PetEquipLevel.Flyweight>("StartLevel", this);
                Option = new NSubFlyweight.Option();
                UsableOptionType = new Text("UsableOptionType", this);
                Level = new Integer("Level", this);
                Equip = new Elements<EquipElement>("Equip", this);
                // Constructed empty with the section, so Extend.OnAfterLoad can add to it for any
                // present PetEquip row.
                EquipCodeTree = new Dictionary<PetEquipCode.Flyweight, PetEquipCode.Flyweight>();
            }
        }

        /// <summary>
        /// Pet food section holding the experience one feed grants. Extend.OnAfterValidate requires
        /// any pet's feed item to have this section present.
        /// </summary>
        public class PetFeed : SubFlyweight
        {
            public Integer Exp;

            public PetFeed(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Exp = new Integer("Exp", this);
            }
        }

        /// <summary>
        /// Name plate section holding one name-tag reference, written as its code string and
        /// resolved by code on read.
        /// </summary>
        public class NamePlate : SubFlyweight
        {
            public CodeRef<NAgent.NameTag.Flyweight> NameTag;

            public NamePlate(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                NameTag = new CodeRef<NAgent.NameTag.Flyweight>("NameTag", this);
            }
        }

        /// <summary>
        /// Megaphone section. Category is free text that BinaryMegaphone.Serialize maps to a byte
        /// enum, falling back to Normal for any text it does not recognize.
        /// </summary>
        public class Megaphone : SubFlyweight
        {
            public Text Category;
            public Text MessageColorCode;
            public Integer AppearTime;
            public Integer WalkOutTime;
            public Integer PlayTime;

            public Megaphone(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Category = new Text("Category", this);
                MessageColorCode = new Text("MessageColorCode", this);
                AppearTime = new Integer("AppearTime", this);
                WalkOutTime = new Integer("WalkOutTime", this);
                PlayTime = new Integer("PlayTime", this);

                // All three timing values default to 0 when a row leaves them out.
                AppearTime.SetDefault(0);
                WalkOutTime.SetDefault(0);
                PlayTime.SetDefault(0);
            }
        }

        /// <summary>
        /// Weather effect section. Direction must hold Top, Bottom, Left or Right by the time
        /// BinaryWeatherEffect.Serialize runs, because that method throws on any other text.
        /// </summary>
        public class WeatherEffect : SubFlyweight
        {
            public Bool IsRotation;
            public Integer Speed;
            public Integer EffectTimeLength;
            public Text Direction;
            public Bool IsBaseSound;
            public CodeRef<NBattle.Buff.Flyweight> BuffCode;
            public Integer OffsetX;
            public Integer OffsetY;

            public WeatherEffect(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                IsRotation = new Bool("IsRotation", this);
                Speed = new Integer("Speed", this);
                EffectTimeLength = new Integer("EffectTimeLength", this);
                Direction = new Text("Direction", this);
                IsBaseSound = new Bool("IsBaseSound", this);
                BuffCode = new CodeRef<NBattle.Buff.Flyweight>("BuffCode", this);
                OffsetX = new Integer("OffsetX", this);
                OffsetY = new Integer("OffsetY", this);

                // IsBaseSound defaults to true, BuffCode is optional, and both offsets default to
                // 0.
                IsBaseSound.SetDefault(true);
                BuffCode.SetNullable();
                OffsetX.SetDefault(0);
                OffsetY.SetDefault(0);
            }
        }


        /// <summary>
        /// Holds a maximum count for the karma scissors rule, written as a single int.
        /// </summary>
        public class KarmaScissorsCount : SubFlyweight
        {
            public Integer MaxCount;

            public KarmaScissorsCount(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                MaxCount = new Integer("MaxCount", this);
            }
        }

        /// <summary>
        /// Binding flags. Every flag defaults to false except KarmaScissors, which defaults to
        /// true. For tradable items, Extend.OnAfterLoad checks Bag, Suit and Trade against
        /// StackCount.
        /// </summary>
        public class Bind : SubFlyweight
        {
            public Bool Character;
            public Bool Bag;
            public Bool Suit;
            public Bool Trade;
            public Bool KarmaScissors;
            public Bool TradeForStorage;

            public Bind(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Character = new Bool("Character", this);
                Bag = new Bool("Bag", this);
                Suit = new Bool("Suit", this);
                Trade = new Bool("Trade", this);
                KarmaScissors = new Bool("KarmaScissors", this);
                TradeForStorage = new Bool("TradeForStorage", this);

                // Defaults matter here because BinaryBind writes all six flags, so a missing
                // column still produces a defined byte in the stream.
                Character.SetDefault(false);
                Bag.SetDefault(false);
                Suit.SetDefault(false);
                Trade.SetDefault(false);
                KarmaScissors.SetDefault(true);
                TradeForStorage.SetDefault(false);
            }
        }

        /// <summary>
        /// Cube section with one reference. BinaryCube writes it as an Index and resolves it lazily
        /// through the cube IndexContainer.
        /// </summary>
        public class Cube : SubFlyweight
        {
            public CodeRef<NPotential.Cube.Flyweight> Code;

            public Cube(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Code = new CodeRef<NPotential.Cube.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Pet period extension section whose single period reference is written as code text.
        /// </summary>
        public class PetPeriodExtension : SubFlyweight
        {
            public CodeRef<Period.Flyweight> Code;

            public PetPeriodExtension(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Code = new CodeRef<Period.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Jewel section. All three references are written as codes and resolved by code on read;
        /// DetachCost follows them as an int.
        /// </summary>
        public class Jewel : SubFlyweight
        {
            public CodeRef<JewelOption.Flyweight> OptionCode;
            public CodeRef<JewelColor.Flyweight> Color;
            public CodeRef<JewelGrade.Flyweight> Grade;
            public Integer DetachCost;

            public Jewel(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                OptionCode = new CodeRef<JewelOption.Flyweight>("OptionCode", this);
                Color = new CodeRef<JewelColor.Flyweight>("Color", this);
                Grade = new CodeRef<JewelGrade.Flyweight>("Grade", this);
                DetachCost = new Integer("DetachCost", this);
            }
        }

        /// <summary>
        /// Jewel combining section. Its base jewel points back into this same item table, through
        /// code in the sheet and through an index on the binary side.
        /// </summary>
        public class JewelCombine : SubFlyweight
        {
            public Integer Cost;
            public Integer Rate;
            public CodeRef<Item.Flyweight> baseJewelCode;
            Item.BinaryFlyweight item;
            /// <summary>
            /// Resolves the base jewel by code through the item binary container, with the same
            /// retry-on-null cache as the pet properties.
            /// </summary>
            public Item.BinaryFlyweight BaseJewelCode
            {
                get
                {
                    if (item == null)
                    {
                        item = Item.Static.Instance.BinaryContainer.SearchCode(baseJewelCode.Value);
                    }
                    return item;
                }
            }

            public JewelCombine(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Cost = new Integer("Cost", this);
                Rate = new Integer("Rate", this);
                baseJewelCode = new CodeRef<Item.Flyweight>("BaseJewelCode", this);
            }
        }

        /// <summary>
        /// Random box section. Expiration is a reference that Extend.OnAfterLink links against the
        /// random box expiration container; Class defaults to the empty string.
        /// </summary>
        public class RandomBox : SubFlyweight
        {
            public NSubFlyweight.Expiration.Reference Expiration;
            public Integer MinLevel;
            public Integer MaxLevel;
            public Text Class;
            public Bool InvisibleProbabilityInfo;

            public RandomBox(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Expiration = new NSubFlyweight.Expiration.Reference("Expiration", this);
                Class = new Text("Class", this);
                MinLevel = new Integer("MinLevel", this);
                MaxLevel = new Integer("MaxLevel", this);
                InvisibleProbabilityInfo = new Bool("InvisibleProbabilityInfo", this);

                // Defaults keep BinaryRandomBox.Serialize from writing an unset Class or flag; the
                // stored Class is this text, possibly empty.
                Class.SetDefault(string.Empty);
                InvisibleProbabilityInfo.SetDefault(false);
            }
        }

        /// <summary>
        /// Potential stamp section with a single added count.
        /// </summary>
        public class PotentialStamp : SubFlyweight
        {
            public Integer AddCount;

            public PotentialStamp(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                AddCount = new Integer("AddCount", this);
            }
        }

        /// <summary>
        /// Potential scroll section. BinaryPotentialScroll writes Rate first and then the grade's
        /// Index, which is 0 when the grade did not link.
        /// </summary>
        public class PotentialScroll : SubFlyweight
        {
            public CodeRef<NPotential.PotentialGrade.Flyweight> Grade;
            public Integer Rate;

            public PotentialScroll(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Grade = new CodeRef<NPotential.PotentialGrade.Flyweight>("Grade", this);
                Rate = new Integer("Rate", this);
            }
        }

        /// <summary>
        /// Disassembly section whose single reference is written as code text.
        /// </summary>
        public class Disassemble : SubFlyweight
        {
            public CodeRef<NStatic.Disassemble.Flyweight> Code;

            public Disassemble(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Code = new CodeRef<NStatic.Disassemble.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Karma scissors section holding how many uses are subtracted.
        /// </summary>
        public class KarmaScissors : SubFlyweight
        {
            public Integer SubtractionCount;
            public KarmaScissors(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                SubtractionCount = new Integer("SubtractionCount", this);
            }
        }

        /// <summary>
        /// Rebirth flame section holding a single count.
        /// </summary>
        public class RebirthFlame : SubFlyweight
        {
            public Integer Count;

            public RebirthFlame(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Count = new Integer("Count", this);
            }
        }

        /// <summary>
        /// Teleport section. MoveBetweenWorld defaults to false; Spend has no default here.
        /// </summary>
        public class Teleport : SubFlyweight
        {
            public Bool Spend;
            public Bool MoveBetweenWorld;

            public Teleport(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Spend = new Bool("Spend", this);
                MoveBetweenWorld = new Bool("MoveBetweenWorld", this);

                MoveBetweenWorld.SetDefault(false);
            }
        }


        /// <summary>
        /// Masterpiece item section with one premium flag.
        /// </summary>
        public class MasterPieceItem : SubFlyweight
        {
            public Bool Premium;

            public MasterPieceItem(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Premium = new Bool("Premium", this);
            }
        }

        /// <summary>
        /// Buff potion section. BinaryBuffPotion writes the buff as its Index and resolves it
        /// lazily; PetSkill defaults to false.
        /// </summary>
        public class BuffPotion : SubFlyweight
        {
            public Integer Level;
            public Bool PetSkill;
            public CodeRef<NBattle.Buff.Flyweight> BuffCode;

            public BuffPotion(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                PetSkill = new Bool("PetSkill", this);
                BuffCode = new CodeRef<NBattle.Buff.Flyweight>("BuffCode", this);

                PetSkill.SetDefault(false);
            }
        }

        /// <summary>
        /// Fever buff potion section with a level and a gauge value, both written as ints.
        /// </summary>
        public class FeverBuffPotion : SubFlyweight
        {
            public Integer Level;
            public Integer Gauge;

            public FeverBuffPotion(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                Gauge = new Integer("Gauge", this);
            }
        }

        /// <summary>
        /// Auto-hunt potion section with a level and a charge time, both written as ints.
        /// </summary>
        public class AutoHuntPotion : SubFlyweight
        {
            public Integer Level;
            public Integer ChargeTimeLength;

            public AutoHuntPotion(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                ChargeTimeLength = new Integer("ChargeTimeLength", this);
            }
        }

        /// <summary>
        /// Skill potion section. The skill layer reference is written as its code and resolved by
        /// code on read.
        /// </summary>
        public class SkillPotion : SubFlyweight
        {
            public Integer Level;
            public CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight> SkillLayer;
            public Integer Point;

            public SkillPotion(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                SkillLayer = new CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight>("SkillLayer", this);
                Point = new Integer("Point", this);
            }
        }

        /// <summary>
        /// Ticket section. TicketTypeCode is text that BinaryTicket.Serialize maps to a byte-sized
        /// ETicketType.
        /// </summary>
        public class Ticket : SubFlyweight
        {
            public Integer Count;
            public Integer Level;
            public Text TicketTypeCode;

            public Ticket(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Count = new Integer("Count", this);
                Level = new Integer("Level", this);
                TicketTypeCode = new Text("TicketTypeCode", this);
            }
        }
        /// <summary>
        /// Lucky day section with a single rate.
        /// </summary>
        public class LuckyDay : SubFlyweight
        {
            public Integer Rate;

            public LuckyDay(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Rate = new Integer("Rate", this);
            }
        }

        /// <summary>
        /// Elixir section with percentage restores; AutoEquip defaults to true, as for Potion.
        /// </summary>
        public class Elixir : SubFlyweight
        {
            public Integer Level;
            public Integer HealthPercent;
            public Integer ManaPercent;
            public Bool AutoEquip;

            public Elixir(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Level = new Integer("Level", this);
                HealthPercent = new Integer("HealthPercent", this);
                ManaPercent = new Integer("ManaPercent", this);
                AutoEquip = new Bool("AutoEquip", this);

                AutoEquip.SetDefault(true);
            }
        }

        /// <summary>
        /// Auction section. All prices default to 0, and Extend.OnAfterLoad reports a row whose
        /// positive CeilingPrice is lower than its DecliningPrice.
        /// </summary>
        public class Auction : SubFlyweight
        {
            public Integer CeilingPrice;
            public Integer DecliningPrice;
            public Integer StandardPrice;

            public Auction(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                CeilingPrice = new Integer("CeilingPrice", this);
                DecliningPrice = new Integer("DecliningPrice", this);
                StandardPrice = new Integer("StandardPrice", this);

                CeilingPrice.SetDefault(0);
                DecliningPrice.SetDefault(0);
                StandardPrice.SetDefault(0);
            }
        }

        /// <summary>
        /// Nickname change section with a single flag bound under the name Value.
        /// </summary>
        public class NicknameChange : SubFlyweight
        {
            public Bool Value;

            public NicknameChange(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Value = new Bool("Value", this);
            }
        }

        /// <summary>
        /// Box section. The UseChioce field is bound under the name UseChoice. Level defaults to 1,
        /// and Extend.OnAfterValidate reports a box that uses choice but has ChoiceCount 0.
        /// </summary>
        public class Box : SubFlyweight
        {
            public Bool UseChioce;
            public Integer ChoiceCount;
            public Integer Level;
            public CodeRef<PackageItems.Flyweight> PackageItems;

            public Box(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                PackageItems = new CodeRef<PackageItems.Flyweight>("PackageItems", this);

                UseChioce = new Bool("UseChoice", this);
                ChoiceCount = new Integer("ChoiceCount", this);
                Level = new Integer("Level", this);

                UseChioce.SetDefault(false);
                ChoiceCount.SetDefault(0);
                Level.SetDefault(1);
            }
        }

        public class ChatBalloon : SubFlyweight
        {
            public CodeRef<NAgent.ChatBalloon.Flyweight> Code;

            public ChatBalloon(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Code = new CodeRef<NAgent.ChatBalloon.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Random money section. Sets holds percent and money pairs. totalPercent, min and max are
        /// not bound to the sheet: Extend.OnAfterLoad computes them when Use is true, and
        /// BinaryRandomMoney.Deserialize computes its own copies on read.
        /// </summary>
        public class RandomMoney : SubFlyweight
        {
            public Bool Use;
            public Elements<Set> Sets;
            /// <summary>
            /// Sum of Percent over the sets that were counted. min and max use -1 to mean no set
            /// has been counted yet, which works because Extend.OnAfterLoad rejects negative money.
            /// </summary>
            public int totalPercent;
            public long min;
            public long max;

            public RandomMoney(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Use = new Bool("Use", this);
                Sets = new Elements<Set>("Sets", this);

                Use.SetDefault(false);
            }

            /// <summary>
            /// One percent and money pair; money is a 64-bit value, and BinaryRandomMoney carries
            /// it as a long.
            /// </summary>
            public class Set : AElement
            {
                public Integer Percent;
                public Integer64 Money;

                public Set()
                {
                    Percent = new Integer("Percent", this);
                    Money = new Integer64("Money", this);
                }
            }
        }

        /// <summary>
        /// Beauty coupon section. Extend.OnAfterLink links its expiration reference against the
        /// beauty shop's expiration container.
        /// </summary>
        public class BeautyCoupon : SubFlyweight
        {
            public NSubFlyweight.Expiration.Reference Expiration;

            public BeautyCoupon(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Expiration = new NSubFlyweight.Expiration.Reference("Expiration", this);
            }
        }

        /// <summary>
        /// Coin section holding a sort order.
        /// </summary>
        public class Coin : SubFlyweight
        {
            public Integer SortOrder;

            public Coin(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                SortOrder = new Integer("SortOrder", this);
            }
        }

        /// <summary>
        /// Growth potion section with a level range and the number of levels to add.
        /// </summary>
        public class GrowthPotion : SubFlyweight
        {
            public Integer MinLevel;
            public Integer MaxLevel;
            public Integer AddLevel;

            public GrowthPotion(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                MinLevel = new Integer("MinLevel", this);
                MaxLevel = new Integer("MaxLevel", this);
                AddLevel = new Integer("AddLevel", this);
            }
        }

        /// <summary>
        /// Direct upgrade section with a target level and a Permill value, both written as ints.
        /// </summary>
        public class DirectUpgrade : SubFlyweight
        {
            public Integer DirectUpgradeLevel;
            public Integer Permill;

            public DirectUpgrade(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                DirectUpgradeLevel = new Integer("DirectUpgradeLevel", this);
                Permill = new Integer("Permill", this);
            }
        }

        /// <summary>
        /// Holds two optional percent ranges, each switched on by its own flag. BinaryInocent
        /// writes them in the order flag, min, max, first for Sub and then for Add.
        /// </summary>
        public class Inocent : SubFlyweight
        {
            public Bool SubUse;
            public Integer SubMinPercent;
            public Integer SubMaxPercent;
            public Bool AddUse;
            public Integer AddMinPercent;
            public Integer AddMaxPercent;

            public Inocent(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                SubUse = new Bool("SubUse", this);
                SubMinPercent = new Integer("SubMinPercent", this);
                SubMaxPercent = new Integer("SubMaxPercent", this);
                AddUse = new Bool("AddUse", this);
                AddMinPercent = new Integer("AddMinPercent", this);
                AddMaxPercent = new Integer("AddMaxPercent", this);
            }
        }

        /// <summary>
        /// Jewel page expansion section holding how many pages it adds.
        /// </summary>
        public class JewelPageExpansion : SubFlyweight
        {
            public Integer ExpansionCount;

            public JewelPageExpansion(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                ExpansionCount = new Integer("ExpansionCount", this);
            }
        }

        /// <summary>
        /// Step upgrade section. Rate is a list of level bands, each with its own RatioPermill.
        /// BinaryStepUpgrade writes the count first and then three ints per band.
        /// </summary>
        public class StepUpgrade : SubFlyweight
        {
            public Integer AddLevel;
            public Elements<RateElement> Rate;

            public StepUpgrade(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                AddLevel = new Integer("AddLevel", this);
                Rate = new Elements<RateElement>("Rate", this);
            }

            /// <summary>
            /// One band of the Rate list: a MinLevel to MaxLevel range paired with its RatioPermill
            /// value.
            /// </summary>
            public class RateElement : AElement
            {
                public Integer MinLevel;
                public Integer MaxLevel;
                public Integer RatioPermill;

                public RateElement()
                {
                    MinLevel = new Integer("MinLevel", this);
                    MaxLevel = new Integer("MaxLevel", this);
                    RatioPermill = new Integer("RatioPermill", this);
                }
            }
        }

        /// <summary>
        /// Gold apple section with two flags.
        /// </summary>
        public class GoldApple : SubFlyweight
        {
            public Bool IsGoldApple;
            public Bool IsCoupon;

            public GoldApple(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                IsGoldApple = new Bool("IsGoldApple", this);
                IsCoupon = new Bool("IsCoupon", this);
            }
        }

        /// <summary>
        /// Gacha coupon section holding a level and a type kept as free text, which the binary side
        /// also keeps as a string.
        /// </summary>
        public class GachaCoupon : SubFlyweight
        {
            public Integer GachaLevel;
            public Text GachaType;

            public GachaCoupon(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                GachaLevel = new Integer("GachaLevel", this);
                GachaType = new Text("GachaType", this);
            }
        }

        /// <summary>
        /// Sheet row for the item table, registered under the name Item by the attribute. Every
        /// section is constructed up front and then marked nullable, so a row can carry any mix of
        /// them, while the top-level flags receive defaults.
        /// </summary>
        [Flyweight("Item")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Code and Index identify the row. Other tables store references to items either by
            /// this code or by this index, depending on the Binary type.
            /// </summary>
            public Code Code;
            public Index Index;
            public Integer StackCount;
            public Text PeriodEnableType;
            /// <summary>
            /// Parsed form of PeriodEnableType. It starts as Infinite to match the text default, is
            /// recomputed in Extend.OnAfterLoad, and BinaryFlyweight writes it as an int.
            /// </summary>
            public PeriodEnableType ePeriodEnableType;
            public Bool ExpirePeriodDelete;
            public Bool PeriodSpend;
            public Text QuickSlotPlace;
            public Bool ClearSkillPoint;
            public Bool ClearDebuff;
            public Equip Equip;
            public Potion Potion;
            public BuffPotion BuffPotion;
            public FeverBuffPotion FeverBuffPotion;
            public AutoHuntPotion AutoHuntPotion;
            public SkillPotion SkillPotion;
            public Warp Warp;
            public Return Return;
            public Vehicle Vehicle;
            public Integer SellPrice;
            public CodeRef<Package.Flyweight> Package;
            public NQuest.Task.Flyweight Quest;
            public Pet Pet;
            public PetEquip PetEquip;
            public PetFeed PetFeed;
            public NamePlate NamePlate;
            public ChatBalloon ChatBalloon;
            public Megaphone Megaphone;
            public WeatherEffect WeatherEffect;
            public Cube Cube;
            public Bool ShopSell;
            public Bool HaveCheck;
            public Bind Bind;
            public KarmaScissorsCount KarmaScissorsCount;
            public Bool Storage;
            public Bool Trade;

            public PetPeriodExtension PetPeriodExtension;
            public Jewel Jewel;
            public JewelCombine JewelCombine;
            public RandomBox RandomBox;
            public PotentialStamp PotentialStamp;
            public PotentialScroll PotentialScroll;
            public Disassemble Disassemble;
            public KarmaScissors KarmaScissors;
            public RebirthFlame RebirthFlame;
            public Teleport Teleport;
            public MasterPieceItem MasterPieceItem;
            public Ticket Ticket;
            public LuckyDay LuckyDay;
            public Elixir Elixir;
            public Box Box;
            public RandomMoney RandomMoney;
            public CodeRef<PackageItems.Flyweight> PackageItems;
            public NSubFlyweight.CoolTime.Flyweight CoolTime;
            public Auction Auction;
            public NicknameChange NicknameChange;
            public Bool BuffFreezer;
            public Bool AddCharSlot;
            public Bool AddBagSlot;
            public Bool AddStorageSlot;
            public BeautyCoupon BeautyCoupon;
            public Coin Coin;
            /// <summary>
            /// Each element references another item by code; BinaryFlyweight.Serialize writes that
            /// item's Index for each element.
            /// </summary>
            public Elements<PeriodItemElement> PeriodItem;
            public Bool MasterPieceCostItem;
            public GrowthPotion GrowthPotion;
            public DirectUpgrade DirectUpgrade;
            public Inocent Inocent;
            public JewelPageExpansion JewelPageExpansion;
            public StepUpgrade StepUpgrade;
            public GoldApple GoldApple;
            public GachaCoupon GachaCoupon;


            /// <summary>
            /// The order of construction here has no effect on the stream;
            /// BinaryFlyweight.Serialize alone fixes the write order.
            /// </summary>
            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                StackCount = new Integer("StackCount", this);
                PeriodEnableType = new Text("PeriodEnableType", this);
                ExpirePeriodDelete = new Bool("ExpirePeriodDelete", this);
                PeriodSpend = new Bool("PeriodSpend", this);
                QuickSlotPlace = new Text("QuickSlotPlace", this);
                ClearSkillPoint = new Bool("ClearSkillPoint", this);
                ClearDebuff = new Bool("ClearDebuff", this);
                Equip = new Equip("Equip", this);
                Potion = new Potion("Potion", this);
                BuffPotion = new BuffPotion("BuffPotion", this);
                FeverBuffPotion = new FeverBuffPotion("FeverBuffPotion", this);
                AutoHuntPotion = new AutoHuntPotion("AutoHuntPotion", this);
                SkillPotion = new SkillPotion("SkillPotion", this);
                Warp = new Warp("Warp", this);
                Return = new Return("Return", this);
                Vehicle = new Vehicle("Vehicle", this);
                SellPrice = new Integer("SellPrice", this);
                Package = new CodeRef<Package.Flyweight>("Package", this);
                Pet = new Pet("Pet", this);
                PetEquip = new PetEquip("PetEquip", this);
                PetFeed = new PetFeed("PetFeed", this);
                NamePlate = new NamePlate("NamePlate", this);
                ChatBalloon = new ChatBalloon("ChatBalloon", this);
                Megaphone = new Megaphone("Megaphone", this);
                WeatherEffect = new WeatherEffect("WeatherEffect", this);
                ShopSell = new Bool("ShopSell", this);
                HaveCheck = new Bool("HaveCheck", this);
                Bind = new Bind("Bind", this);
                KarmaScissorsCount = new KarmaScissorsCount("KarmaScissorsCount", this);
                Storage = new Bool("Storage", this);
                Trade = new Bool("Trade", this);

                Cube = new Cube("Cube", this);
                Disassemble = new Disassemble("Disassemble", this);
                PetPeriodExtension = new PetPeriodExtension("PetPeriodExtension", this);
                Jewel = new Jewel("Jewel", this);
                JewelCombine = new JewelCombine("JewelCombine", this);
                RandomBox = new RandomBox("RandomBox", this);
                PotentialStamp = new PotentialStamp("PotentialStamp", this);
                PotentialScroll = new PotentialScroll("PotentialScroll", this);
                KarmaScissors = new KarmaScissors("KarmaScissors", this);
                RebirthFlame = new RebirthFlame("RebirthFlame", this);
                Teleport = new Teleport("Teleport", this);
                MasterPieceItem = new MasterPieceItem("MasterPieceItem", this);
                CoolTime = new NSubFlyweight.CoolTime.Flyweight("Cooltime", this);
                Ticket = new Ticket("Ticket", this);
                LuckyDay = new LuckyDay("LuckyDay", this);
                Elixir = new Elixir("Elixir", this);
                Box = new Box("Box", this);
                RandomMoney = new RandomMoney("RandomMoney", this);
                PackageItems = new CodeRef<PackageItems.Flyweight>("PackageItems", this);
                Auction = new Auction("Auction", this);
                NicknameChange = new NicknameChange("NicknameChange", this);
                BuffFreezer = new Bool("BuffFreezer", this);
                AddCharSlot = new Bool("AddCharSlot", this);
                AddBagSlot = new Bool("AddBagSlot", this);
                AddStorageSlot = new Bool("AddStorageSlot", this);
                BeautyCoupon = new BeautyCoupon("BeautyCoupon", this);
                Coin = new Coin("Coin", this);
                PeriodItem = new Elements<PeriodItemElement>("PeriodItem", this);
                MasterPieceCostItem = new Bool("MasterPieceCostItem", this);
                GrowthPotion = new GrowthPotion("GrowthPotion", this);
                DirectUpgrade = new DirectUpgrade("DirectUpgrade", this);
                Inocent = new Inocent("Inocent", this);
                JewelPageExpansion = new JewelPageExpansion("JewelPageExpansion", this);
                StepUpgrade = new StepUpgrade("StepUpgrade", this);
                GoldApple = new GoldApple("GoldApple", this);
                GachaCoupon = new GachaCoupon("GachaCoupon", this);

                // The default text is the enum name Infinite, the same string form that
                // Extend.OnAfterLoad compares against with string.Format.
                PeriodEnableType.SetDefault(NItem.Item.PeriodEnableType.Infinite.ToString());
                ePeriodEnableType = NItem.Item.PeriodEnableType.Infinite;
                ExpirePeriodDelete.SetDefault(false);
                PeriodSpend.SetDefault(false);
                // The default is the name None. BinaryFlyweight.Deserialize parses this text with
                // Enum.Parse, so only defined names may be written.
                QuickSlotPlace.SetDefault(EQuickSlotPlace.None.ToString());
                ClearSkillPoint.SetDefault(false);
                ClearDebuff.SetDefault(false);
                Quest = null;

                // Each section marked here may be absent from a row. Its Binary counterpart then
                // writes only a true Null flag and nothing more for it.
                Equip.SetNullable();
                Potion.SetNullable();
                BuffPotion.SetNullable();
                FeverBuffPotion.SetNullable();
                Warp.SetNullable();
                Return.SetNullable();
                Vehicle.SetNullable();
                SellPrice.SetDefault(0);
                Pet.SetNullable();
                PetEquip.SetNullable();
                PetFeed.SetNullable();
                NamePlate.SetNullable();
                ChatBalloon.SetNullable();
                Megaphone.SetNullable();
                WeatherEffect.SetNullable();
                Cube.SetNullable();
                // ShopSell, Storage and Trade default to true; the other top-level flags in this
                // block default to false.
                ShopSell.SetDefault(true);
                HaveCheck.SetDefault(false);
                Storage.SetDefault(true);
                Trade.SetDefault(true);
                Disassemble.SetNullable();
                PetPeriodExtension.SetNullable();
                Jewel.SetNullable();
                JewelCombine.SetNullable();
                RandomBox.SetNullable();
                PotentialStamp.SetNullable();
                PotentialScroll.SetNullable();
                KarmaScissors.SetNullable();
                RebirthFlame.SetNullable();
                Teleport.SetNullable();
                MasterPieceItem.SetNullable();
                CoolTime.SetNullable();
                KarmaScissorsCount.SetNullable();
                AutoHuntPotion.SetNullable();
                SkillPotion.SetNullable();
                Ticket.SetNullable();
                LuckyDay.SetNullable();
                Elixir.SetNullable();
                Box.SetNullable();
                RandomMoney.SetNullable();
                PackageItems.SetNullable();
                NicknameChange.SetNullable();
                BuffFreezer.SetDefault(false);
                AddCharSlot.SetDefault(false);
                AddBagSlot.SetDefault(false);
                AddStorageSlot.SetDefault(false);
                BeautyCoupon.SetNullable();
                Coin.SetNullable();
                MasterPieceCostItem.SetDefault(false);
                GrowthPotion.SetNullable();
                DirectUpgrade.SetNullable();
                Inocent.SetNullable();
                JewelPageExpansion.SetNullable();
                StepUpgrade.SetNullable();
                GoldApple.SetNullable();
                GachaCoupon.SetNullable();
            }

            public void CheckQuest()
            {
            }

            /// <summary>
            /// Looks up a loaded sheet row by index through the facade's Container; this is the
            /// sheet-side counterpart of BinaryContainer.SearchIndex.
            /// </summary>
            public static Flyweight Search(ushort index)
            {
                return Static.Instance.Container.SearchIndex(index);
            }

            /// <summary>
            /// One entry of PeriodItem. BinaryFlyweight.Serialize reads Code.Flyweight.Index
            /// without a null check, so every entry's code must have linked before writing.
            /// </summary>
            public class PeriodItemElement : AElement
            {
                public CodeRef<Item.Flyweight> Code;

                public PeriodItemElement()
                {
                    Code = new CodeRef<Item.Flyweight>("Code", this);
                }
            }
        }

        /// <summary>
        /// Binary form of Upgrade. The upgrade reference is kept as a HandleIndex and resolved
        /// lazily, while both cost references are written as codes and resolved as soon as they are
        /// read.
        /// </summary>
        public class BinaryUpgrade
        {
            public bool Null;
            public int MaxLevel;
            /// <summary>
            /// Holds the raw handle index read from the stream until UpgradeRef first resolves it;
            /// 0 is what Serialize writes for an unlinked reference.
            /// </summary>
            ushort UpgradeIndex;
            NUpgrade.Upgrade.BinaryFlyweight upgradeRef;
            public NUpgrade.Upgrade.BinaryFlyweight UpgradeRef
            {
                get
                {
                    // Resolved on first read through TryGetValue and cached. A miss leaves
                    // upgradeRef null, so later reads try again rather than caching the failure.
                    if (upgradeRef == null)
                    {
                        NUpgrade.Upgrade.Static.Instance.BinaryContainer.TryGetValue(UpgradeIndex, out upgradeRef);
                    }
                    return upgradeRef;
                }
            }
            public NUpgrade.Cost.Flyweight CostRef;
            public NUpgrade.Cost.Flyweight UnsealCostRef;


            /// <summary>
            /// Writes the Null flag first; for an absent section nothing else follows, and
            /// Deserialize stops after the same flag. Otherwise the order is MaxLevel, the upgrade
            /// HandleIndex (0 when unlinked), the cost code, then the unseal cost code.
            /// </summary>
            public static void Serialize(Upgrade flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var MaxLevel = flyweight.MaxLevel.Value;
                var UpgradeIndex = flyweight.UpgradeRef.Flyweight == null ? (ushort)0 : flyweight.UpgradeRef.Flyweight.HandleIndex;
                var CostRef = flyweight.CostRef.Value;
                var UnsealCostRef = flyweight.UnsealCostRef.Value;

                writer.Write(MaxLevel);
                writer.Write(UpgradeIndex);
                writer.Write(CostRef);
                writer.Write(UnsealCostRef);
            }

            /// <summary>
            /// Reads in exactly the order Serialize writes. A change on one side must be copied to
            /// the other, or every later field of the item, including the following sections, is
            /// read from the wrong offset.
            /// </summary>
            public static void Deserialize(BinaryUpgrade flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int MaxLevel;
                reader.Read(out MaxLevel);
                ushort UpgradeIndex;
                reader.Read(out UpgradeIndex);
                string CostRef;
                reader.Read(out CostRef);
                string UnsealCostRef;
                reader.Read(out UnsealCostRef);

                flyweight.MaxLevel = MaxLevel;
                flyweight.UpgradeIndex = UpgradeIndex;
                // Both costs are resolved by code right away. Whatever SearchCode returns for an
                // empty or unknown code is stored as is.
                flyweight.CostRef = NUpgrade.Cost.Static.Instance.Container.SearchCode(CostRef);
                flyweight.UnsealCostRef = NUpgrade.Cost.Static.Instance.Container.SearchCode(UnsealCostRef);
            }
        }

        /// <summary>
        /// Binary form of Potential. Both references are kept as handle indices and resolved on
        /// first access through each table's HandleIndexTree.
        /// </summary>
        public class BinaryPotential
        {
            public bool Null;
            ushort potentialIndex;
            NPotential.Potential.BinaryFlyweight codeRef;
            public NPotential.Potential.BinaryFlyweight CodeRef
            {
                get
                {
                    if (codeRef == null)
                    {
                        // On a miss TryGetValue leaves codeRef null, so the lookup repeats on the
                        // next read; a hit is cached for good.
                        NPotential.Potential.Static.Instance.HandleIndexTree.TryGetValue(potentialIndex, out codeRef);
                    }
                    return codeRef;
                }
            }

            ushort potentialCostIndex;
            NPotential.PotentialCost.BinaryFlyweight costRef;
            public NPotential.PotentialCost.BinaryFlyweight CostRef
            {
                get
                {
                    if (costRef == null)
                    {
                        NPotential.PotentialCost.Static.Instance.HandleIndexTree.TryGetValue(potentialCostIndex, out costRef);
                    }
                    return costRef;
                }
            }

            /// <summary>
            /// Writes the Null flag and then two ushort handle indices, using 0 for any reference
            /// that did not link.
            /// </summary>
            public static void Serialize(Potential flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var potentialIndex = flyweight.CodeRef.Flyweight == null ? (ushort)0 : flyweight.CodeRef.Flyweight.HandleIndex;
                var potentialCostIndex = flyweight.CostRef.Flyweight == null ? (ushort)0 : flyweight.CostRef.Flyweight.HandleIndex;

                writer.Write(potentialIndex);
                writer.Write(potentialCostIndex);
            }

            /// <summary>
            /// Stores only the raw indices. The CodeRef and CostRef properties resolve them later,
            /// so the potential tables need not be loaded when this runs.
            /// </summary>
            public static void Deserialize(BinaryPotential flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }

                ushort potentialIndex;
                reader.Read(out potentialIndex);
                ushort potentialCostIndex;
                reader.Read(out potentialCostIndex);

                flyweight.potentialIndex = potentialIndex;
                flyweight.potentialCostIndex = potentialCostIndex;
            }
        }

        /// <summary>
        /// Binary form of MasterPiece. Its reference is written as a code and resolved by code
        /// during Deserialize.
        /// </summary>
        public class BinaryMasterPiece
        {
            public bool Null;
            public NMasterPiece.MasterPiece.Flyweight CodeRef;

            public static void Serialize(MasterPiece flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var CodeRef = flyweight.CodeRef.Value;

                writer.Write(CodeRef);
            }

            public static void Deserialize(BinaryMasterPiece flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string CodeRef;
                reader.Read(out CodeRef);

                flyweight.CodeRef = NMasterPiece.MasterPiece.Static.Instance.Container.SearchCode(CodeRef);
            }
        }

        /// <summary>
        /// Binary form of Equip. Level, Parts and GenderRef come first, then the nested sections
        /// through their own Serialize methods in a fixed order, then the set-item indices and
        /// Unique.
        /// </summary>
        public class BinaryEquip
        {
            public bool Null;
            /// <summary>
            /// The nested objects are allocated here so Deserialize can fill them in place; their
            /// own Null flags tell whether each section is present.
            /// </summary>
            public NCharacter.JobSet.Binary JobSet = new NCharacter.JobSet.Binary();
            public NSubFlyweight.Option Option = new NSubFlyweight.Option();
            public int Level;
            public Parts.Flyweight Parts;
            /// <summary>
            /// Raw set-item indices from the stream; SetItemsList resolves them on demand.
            /// </summary>
            List<ushort> SetItemsIndexList = new List<ushort>();
            List<SetItems.BinaryFlyweight> setItemsList = new List<SetItems.BinaryFlyweight>();
            public List<SetItems.BinaryFlyweight> SetItemsList
            {
                get
                {
                    // Rebuilds the resolved list whenever its length differs from the index list.
                    // For example, after Deserialize adds three indices, the first read resolves
                    // all three and later reads return the cached list. Every search result, null
                    // or not, is added, so the counts then match and no rebuild repeats.
                    if (setItemsList.Count != SetItemsIndexList.Count)
                    {
                        setItemsList.Clear();
                        foreach (ushort index in SetItemsIndexList)
                        {
                            SetItems.BinaryFlyweight binWork = SetItems.Static.Instance.BinaryContainer.SearchIndex(index);
                            setItemsList.Add(binWork);
                        }
                    }
                    return setItemsList;
                }
            }
            public NStatic.Gender.Flyweight GenderRef;
            public BinaryUpgrade Upgrade = new BinaryUpgrade();
            public BinaryPotential Potential = new BinaryPotential();
            public BinaryMasterPiece MasterPiece = new BinaryMasterPiece();
            public bool Unique;


            /// <summary>
            /// Write order: Null, Level, Parts code, GenderRef code, then JobSet, Option, Upgrade,
            /// Potential and MasterPiece, then the set-item count with one index each, and Unique
            /// last.
            /// </summary>
            public static void Serialize(Equip flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var Parts = flyweight.Parts.Value;
                var GenderRef = flyweight.GenderRef.Value;

                writer.Write(Level);
                writer.Write(Parts);
                writer.Write(GenderRef);

                // These nested calls each write their own Null flag and fields, so the Equip
                // record grows or shrinks with the nested sections that are present.
                NCharacter.JobSet.Binary.Serialize(flyweight.JobSet, writer);
                NSubFlyweight.Option.Serialize(flyweight.Option, writer);
                BinaryUpgrade.Serialize(flyweight.Upgrade, writer);
                BinaryPotential.Serialize(flyweight.Potential, writer);
                BinaryMasterPiece.Serialize(flyweight.MasterPiece, writer);

                {
                    // The count is written before the indices so Deserialize knows how many
                    // ushorts to read. Each index is the sheet flyweight's Index value.
                    int Size = flyweight.SetItemsList.Count;
                    writer.Write(Size);
                    foreach (SetItems.Flyweight item in flyweight.SetItemsList)
                    {
                        ushort index = item.Index.Value;
                        writer.Write(index);
                    }
                }

                var Unique = flyweight.Unique.Value;

                writer.Write(Unique);
            }

            public static void Deserialize(BinaryEquip flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                string Parts;
                reader.Read(out Parts);
                string GenderRef;
                reader.Read(out GenderRef);

                flyweight.Level = Level;
                // Parts and gender are resolved by code as soon as they are read; the fully
                // qualified Parts name avoids a clash with the local variable named Parts.
                flyweight.Parts = Logic.NTable.NFlyweight.NItem.Parts.Static.Instance.Container.SearchCode(Parts);
                flyweight.GenderRef = NStatic.Gender.Static.Instance.Container.SearchCode(GenderRef);

                // The nested sections are read in the same order they were written, each consuming
                // its own Null flag first.
                NCharacter.JobSet.Binary.Deserialize(flyweight.JobSet, reader);
                NSubFlyweight.Option.Deserialize(flyweight.Option, reader);
                BinaryUpgrade.Deserialize(flyweight.Upgrade, reader);
                BinaryPotential.Deserialize(flyweight.Potential, reader);
                BinaryMasterPiece.Deserialize(flyweight.MasterPiece, reader);

                // Only the indices are stored here; SetItemsList turns them into flyweights on
                // first read.
                int Size;
                reader.Read(out Size);
                for (int i = 0; i < Size; i++)
                {
                    ushort item;
                    reader.Read(out item);
                    flyweight.SetItemsIndexList.Add(item);
                }
                bool Unique;
                reader.Read(out Unique);
                flyweight.Unique = Unique;
            }
        }

        /// <summary>
        /// Binary form of FeverBuffPotion: the Null flag, then Level and Gauge as ints.
        /// </summary>
        public class BinaryFeverBuffPotion
        {
            public bool Null;
            public int Level;
            public int Gauge;

            public static void Serialize(FeverBuffPotion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var Gauge = flyweight.Gauge.Value;

                writer.Write(Level);
                writer.Write(Gauge);
            }

            public static void Deserialize(BinaryFeverBuffPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                int Gauge;
                reader.Read(out Gauge);

                flyweight.Level = Level;
                flyweight.Gauge = Gauge;
            }
        }

        /// <summary>
        /// Binary form of BuffPotion. The buff is stored as an index and resolved on first read
        /// through the buff BinaryContainer.
        /// </summary>
        public class BinaryBuffPotion
        {
            public bool Null;
            public int Level;
            public bool PetSkill;
            public ushort buffIndex;
            public NBattle.Buff.BinaryFlyweight buffCode;
            public NBattle.Buff.BinaryFlyweight BuffCode
            {
                get
                {
                    if (buffCode == null)
                    {
                        // Cached after the first non-null result; a null result leaves the field
                        // empty, so the lookup repeats on later reads.
                        buffCode = NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                    }
                    return buffCode;
                }
            }

            public static void Serialize(BuffPotion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var PetSkill = flyweight.PetSkill.Value;
                // The sheet's Index value is cast to ushort, with 0 standing for an unlinked buff.
                var buffIndex = flyweight.BuffCode.Flyweight == null ? (ushort)0 : (ushort)flyweight.BuffCode.Flyweight.Index.Value;

                writer.Write(Level);
                writer.Write(PetSkill);
                writer.Write(buffIndex);
            }

            public static void Deserialize(BinaryBuffPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                bool PetSkill;
                reader.Read(out PetSkill);
                ushort buffIndex;
                reader.Read(out buffIndex);

                flyweight.Level = Level;
                flyweight.PetSkill = PetSkill;
                flyweight.buffIndex = buffIndex;
            }
        }

        /// <summary>
        /// Binary form of AutoHuntPotion: the Null flag, then Level and ChargeTimeLength as ints.
        /// </summary>
        public class BinaryAutoHuntPotion
        {
            public bool Null;
            public int Level;
            public int ChargeTimeLength;

            public static void Serialize(AutoHuntPotion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var ChargeTimeLength = flyweight.ChargeTimeLength.Value;

                writer.Write(Level);
                writer.Write(ChargeTimeLength);
            }

            public static void Deserialize(BinaryAutoHuntPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                int ChargeTimeLength;
                reader.Read(out ChargeTimeLength);

                flyweight.Level = Level;
                flyweight.ChargeTimeLength = ChargeTimeLength;
            }
        }

        /// <summary>
        /// Binary form of SkillPotion. The skill layer is written as code text between Level and
        /// Point and resolved by code on read.
        /// </summary>
        public class BinarySkillPotion
        {
            public bool Null;
            public int Level;
            public NBattle.NSkill.SkillLayer.Flyweight SkillLayer;
            public int Point;

            public static void Serialize(SkillPotion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var SkillLayer = flyweight.SkillLayer.Value;
                var Point = flyweight.Point.Value;

                writer.Write(Level);
                writer.Write(SkillLayer);
                writer.Write(Point);
            }

            public static void Deserialize(BinarySkillPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                string SkillLayer;
                reader.Read(out SkillLayer);
                int Point;
                reader.Read(out Point);

                flyweight.Level = Level;
                flyweight.SkillLayer = NBattle.NSkill.SkillLayer.Static.Instance.Container.SearchCode(SkillLayer);
                flyweight.Point = Point;
            }
        }

        /// <summary>
        /// Binary form of Potion: the Null flag, then Level, Health, Mana and AutoEquip in that
        /// order.
        /// </summary>
        public class BinaryPotion
        {
            public bool Null;
            public int Level;
            public int Health;
            public int Mana;
            public bool AutoEquip;

            public static void Serialize(Potion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var Health = flyweight.Health.Value;
                var Mana = flyweight.Mana.Value;
                var AutoEquip = flyweight.AutoEquip.Value;

                writer.Write(Level);
                writer.Write(Health);
                writer.Write(Mana);
                writer.Write(AutoEquip);
            }

            public static void Deserialize(BinaryPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                int Health;
                reader.Read(out Health);
                int Mana;
                reader.Read(out Mana);
                bool AutoEquip;
                reader.Read(out AutoEquip);

                flyweight.Level = Level;
                flyweight.Health = Health;
                flyweight.Mana = Mana;
                flyweight.AutoEquip = AutoEquip;
            }
        }

        /// <summary>
        /// Binary form of Warp. The destination is written as a ushort Index, with 0 for an
        /// unlinked place, and resolved by index during Deserialize.
        /// </summary>
        public class BinaryWarp
        {
            public bool Null;
            public int Level;
            public NWorld.Place.Flyweight ToPlace;

            public static void Serialize(Warp flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var ToPlace = flyweight.ToPlace.Flyweight == null ? (ushort)0 : flyweight.ToPlace.Flyweight.Index.Value;

                writer.Write(Level);
                writer.Write(ToPlace);
            }

            public static void Deserialize(BinaryWarp flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                ushort ToPlace;
                reader.Read(out ToPlace);

                flyweight.Level = Level;
                flyweight.ToPlace = NWorld.Place.Static.Instance.Container.SearchIndex(ToPlace);
            }
        }

        /// <summary>
        /// Binary form of Return: the Null flag, then a single int Level.
        /// </summary>
        public class BinaryReturn
        {
            public bool Null;
            public int Level;

            public static void Serialize(Return flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;

                writer.Write(Level);
            }

            public static void Deserialize(BinaryReturn flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);

                flyweight.Level = Level;
            }
        }

        /// <summary>
        /// Binary form of Vehicle. The three flags come first, followed by the Option block through
        /// its own Serialize.
        /// </summary>
        public class BinaryVehicle
        {
            public bool Null;
            public bool Attackable;
            public NSubFlyweight.Option Option = new NSubFlyweight.Option();
            public bool AutoEquip;
            public bool Chair;

            public static void Serialize(Vehicle flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Attackable = flyweight.Attackable.Value;
                var AutoEquip = flyweight.AutoEquip.Value;
                var Chair = flyweight.Chair.Value;

                writer.Write(Attackable);
                writer.Write(AutoEquip);
                writer.Write(Chair);

                // Option is written after the flags, and Deserialize reads it at the same point,
                // after Chair.
                NSubFlyweight.Option.Serialize(flyweight.Option, writer);
            }

            public static void Deserialize(BinaryVehicle flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool Attackable;
                reader.Read(out Attackable);
                bool AutoEquip;
                reader.Read(out AutoEquip);
                bool Chair;
                reader.Read(out Chair);

                flyweight.Attackable = Attackable;
                flyweight.AutoEquip = AutoEquip;
                flyweight.Chair = Chair;

                NSubFlyweight.Option.Deserialize(flyweight.Option, reader);
            }
        }

        /// <summary>
        /// Binary form of Pet. StartLevel and PeriodType are resolved while reading; the dummy, the
        /// feed item and the class are kept as an index or a code and resolved on first read
        /// through cached properties.
        /// </summary>
        public class BinaryPet
        {
            public bool Null;
            public int Level;
            public bool AutoEquip;
            public NDummy.Dummy.BinaryFlyweight DummyCode
            {
                get
                {
                    if (dummy == null)
                    {
                        // Searches the dummy container by index. The sheet-side Pet.DummyCode
                        // searches by code instead, because only the index is stored in the
                        // stream.
                        dummy = NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(dummyIndex);
                    }
                    return dummy;
                }
            }

            public Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight StartLevel;
            public Logic.NTable.NFlyweight.NItem.PeriodType.Flyweight PeriodType;
            public Item.BinaryFlyweight FeedItemCode
            {
                get
                {
                    if (feedItem == null)
                    {
                        // Resolves the feed item by index through the item binary container, which
                        // forwards the lookup to the client table; not resolving during
                        // Deserialize means the referenced item row does not have to be read
                        // first.
                        feedItem = Item.Static.Instance.BinaryContainer.SearchIndex(FeedItemIndex);
                    }
                    return feedItem;
                }
            }

            public NSubFlyweight.Option Option = new NSubFlyweight.Option();
            string ClassCode;
            public Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight Class
            {
                get
                {
                    if (_class == null)
                    {
                        // The class is kept as its code string, and this property searches by that
                        // code on first access.
                        _class = NCharacter.Class.Static.Instance.BinaryContainer.SearchCode(ClassCode);
                    }
                    return _class;
                }
            }


            ushort dummyIndex;
            NDummy.Dummy.BinaryFlyweight dummy;
            ushort FeedItemIndex;
            Item.BinaryFlyweight feedItem;
            /// <summary>
            /// Cache for the Class property; a null search result is not kept, so the next read
            /// searches again.
            /// </summary>
            public NCharacter.Class.BinaryFlyweight _class;

            /// <summary>
            /// Write order: Null, Level, AutoEquip, StartLevel index, PeriodType code, Class code,
            /// dummy index, feed item index, then the Option block.
            /// </summary>
            public static void Serialize(Pet flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var AutoEquip = flyweight.AutoEquip.Value;
                // StartLevel is an index reference; an unlinked one is written as 0.
                var StartLevel = flyweight.StartLevel.Flyweight == null ? (ushort)0 : flyweight.StartLevel.Flyweight.Index.Value;
                var PeriodType = flyweight.PeriodType.Value;
                var ClassCode = flyweight.Class.Value;
                // The dummy and the feed item are written as indices, not codes, using 0 for an
                // unlinked reference; BinaryPet resolves them with SearchIndex.
                var dummyIndex = flyweight.ToolkitDummyCode.Flyweight == null ? (ushort)0 : flyweight.ToolkitDummyCode.Flyweight.Index.Value;
                var FeedItemIndex = flyweight.feedItemCode.Flyweight == null ? (ushort)0 : flyweight.feedItemCode.Flyweight.Index.Value;

                writer.Write(Level);
                writer.Write(AutoEquip);
                writer.Write(StartLevel);
                writer.Write(PeriodType);
                writer.Write(ClassCode);
                writer.Write(dummyIndex);
                writer.Write(FeedItemIndex);

                NSubFlyweight.Option.Serialize(flyweight.Option, writer);
            }

            public static void Deserialize(BinaryPet flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);

                bool AutoEquip;
                reader.Read(out AutoEquip);
                ushort StartLevel;
                reader.Read(out StartLevel);
                string PeriodType;
                reader.Read(out PeriodType);
                string ClassCode;
                reader.Read(out ClassCode);
                ushort dummyIndex;
                reader.Read(out dummyIndex);
                ushort FeedItemIndex;
                reader.Read(out FeedItemIndex);

                flyweight.Level = Level;
                flyweight.AutoEquip = AutoEquip;
                // StartLevel and PeriodType are resolved right away, the first by index and the
                // second by code.
                flyweight.StartLevel = PetLevel.Static.Instance.Container.SearchIndex(StartLevel);
                flyweight.PeriodType = Logic.NTable.NFlyweight.NItem.PeriodType.Static.Instance.Container.SearchCode(PeriodType);
                // The class code, dummy index and feed item index are only stored here and are
                // resolved later through the properties.
                flyweight.ClassCode = ClassCode;
                flyweight.dummyIndex = dummyIndex;
                flyweight.FeedItemIndex = FeedItemIndex;

                NSubFlyweight.Option.Deserialize(flyweight.Option, reader);
            }
        }

        /// <summary>
        /// Binary form of PetEquip. Its code set is read as a list of indices and turned into a
        /// dictionary of PetEquipCode binary flyweights on first access.
        /// </summary>
        public class BinaryPetEquip
        {
            public bool Null;
            public int Level;
            public NItem.PetEquipLevel.Flyweight StartLevel;
            public NSubFlyweight.Option Option = new NSubFlyweight.Option();
            public NSubFlyweight.Option.Type.EInteger UsableOption;
            /// <summary>
            /// Filled by Deserialize and consumed by EquipCodeTree, which clears it and sets it to
            /// null after building the tree.
            /// </summary>
            public List<ushort> PetEquipCodeIndexList = new List<ushort>();
            Dictionary<PetEquipCode.BinaryFlyweight, PetEquipCode.BinaryFlyweight> equipCodeTree;
            public Dictionary<PetEquipCode.BinaryFlyweight, PetEquipCode.BinaryFlyweight> EquipCodeTree
            {
                get
                {
                    // Built once, on first read, from PetEquipCodeIndexList, after which the list
                    // is cleared and set to null. This property must therefore not be read until
                    // Deserialize has filled the list for this object. Dictionary.Add throws on a
                    // repeated index or on the null key left by a failed lookup.
                    if (equipCodeTree == null)
                    {
                        equipCodeTree = new Dictionary<PetEquipCode.BinaryFlyweight, PetEquipCode.BinaryFlyweight>();
                        foreach (ushort item in PetEquipCodeIndexList)
                        {
                            Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight handleIndex;
                            PetEquipCode.Static.Instance.IndexContainer.TryGetValue(item, out handleIndex);
                            equipCodeTree.Add(handleIndex, handleIndex);
                        }
                        PetEquipCodeIndexList.Clear();
                        PetEquipCodeIndexList = null;
                    }
                    return equipCodeTree;
                }
            }

            public static void Serialize(PetEquip flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var StartLevel = flyweight.StartLevel.Value;
                // UsableOption, set by Extend.OnAfterLoad from UsableOptionType, is written as its
                // int value.
                var UsableOption = (int)flyweight.UsableOption;


                writer.Write(Level);
                writer.Write(StartLevel);
                writer.Write(UsableOption);

                NSubFlyweight.Option.Serialize(flyweight.Option, writer);

                // Writes the count and then one HandleIndex per code. Key and value in the sheet
                // tree are the same flyweight, so taking the value's index is the same as taking
                // the key's.
                int Size = flyweight.EquipCodeTree.Count;
                writer.Write(Size);
                foreach (KeyValuePair<PetEquipCode.Flyweight, PetEquipCode.Flyweight> code in flyweight.EquipCodeTree)
                {
                    ushort index = code.Value.HandleIndex;
                    writer.Write(index);
                }
            }

            public static void Deserialize(BinaryPetEquip flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                ushort StartLevel;
                reader.Read(out StartLevel);
                int UsableOption;
                reader.Read(out UsableOption);

                flyweight.Level = Level;
                flyweight.StartLevel = Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance.Container.SearchIndex(StartLevel);
                // The int is cast back to the option type without a range check; a value outside
                // the enum is kept as the raw number.
                flyweight.UsableOption = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)UsableOption;

                NSubFlyweight.Option.Deserialize(flyweight.Option, reader);

                // Only the indices are gathered here; EquipCodeTree resolves them later.
                int Size;
                reader.Read(out Size);
                for (int i = 0; i < Size; i++)
                {
                    ushort EquipCode;
                    reader.Read(out EquipCode);
                    flyweight.PetEquipCodeIndexList.Add(EquipCode);
                }
            }
        }

        /// <summary>
        /// Binary form of PetFeed: the Null flag, then a single int Exp.
        /// </summary>
        public class BinaryPetFeed
        {
            public bool Null;
            public int Exp;

            public static void Serialize(PetFeed flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Exp = flyweight.Exp.Value;

                writer.Write(Exp);
            }

            public static void Deserialize(BinaryPetFeed flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Exp;
                reader.Read(out Exp);

                flyweight.Exp = Exp;
            }
        }

        /// <summary>
        /// Binary form of NamePlate. The name tag is written as code text and resolved by code on
        /// read.
        /// </summary>
        public class BinaryNamePlate
        {
            public bool Null;
            public NAgent.NameTag.Flyweight NameTag;

            public static void Serialize(NamePlate flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var NameTag = flyweight.NameTag.Value;

                writer.Write(NameTag);
            }

            public static void Deserialize(BinaryNamePlate flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string NameTag;
                reader.Read(out NameTag);

                flyweight.NameTag = NAgent.NameTag.Static.Instance.Container.SearchCode(NameTag);
            }
        }

        /// <summary>
        /// Binary form of ChatBalloon. Its code is written as text and resolved by code on read.
        /// </summary>
        public class BinaryChatBalloon
        {
            public bool Null;
            public NAgent.ChatBalloon.Flyweight Code;

            public static void Serialize(ChatBalloon flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Code = flyweight.Code.Value;

                writer.Write(Code);
            }

            public static void Deserialize(BinaryChatBalloon flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string Code;
                reader.Read(out Code);

                flyweight.Code = NAgent.ChatBalloon.Static.Instance.Container.SearchCode(Code);
            }
        }

        /// <summary>
        /// Binary form of Megaphone. The text category is reduced to a byte enum, and the three
        /// timings follow as ints.
        /// </summary>
        public class BinaryMegaphone
        {
            /// <summary>
            /// Written as a byte, so the positions are the stored values: Normal 0, Hight 1,
            /// ThreeLine 2, Megaphone 3, Item 4. Reordering or inserting members changes how stored
            /// bytes read back.
            /// </summary>
            public enum ECategory
            {
                Normal,
                Hight,
                ThreeLine,
                Megaphone,
                Item
            }

            public bool Null;
            public ECategory Category;
            public int AppearTime;
            public int WalkOutTime;
            public int PlayTime;

            public static void Serialize(NItem.Item.Megaphone flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                Item.BinaryMegaphone.ECategory temp;
                // Maps the category text to the enum; for example, Megaphone becomes 3. Any other
                // text, including Normal, an empty string or text in a different case, becomes
                // Normal (0) without reporting an error.
                switch (flyweight.Category.Value)
                {
                    case "ThreeLine":
                        temp = BinaryMegaphone.ECategory.ThreeLine;
                        break;
                    case "Megaphone":
                        temp = BinaryMegaphone.ECategory.Megaphone;
                        break;
                    case "Hight":
                        temp = BinaryMegaphone.ECategory.Hight;
                        break;
                    case "Item":
                        temp = BinaryMegaphone.ECategory.Item;
                        break;
                    default:
                        temp = BinaryMegaphone.ECategory.Normal;
                        break;
                }
                var Category = (byte)temp;

                var AppearTime = flyweight.AppearTime.Value;
                var WalkOutTime = flyweight.WalkOutTime.Value;
                var PlayTime = flyweight.PlayTime.Value;

                writer.Write(Category);
                writer.Write(AppearTime);
                writer.Write(WalkOutTime);
                writer.Write(PlayTime);
            }

            public static void Deserialize(BinaryMegaphone flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                byte Category;
                reader.Read(out Category);
                int AppearTime;
                reader.Read(out AppearTime);
                int WalkOutTime;
                reader.Read(out WalkOutTime);
                int PlayTime;
                reader.Read(out PlayTime);

                // The byte is cast straight back to ECategory; a byte above 4 is kept as an
                // undefined enum value rather than rejected.
                flyweight.Category = (ECategory)Category;
                flyweight.AppearTime = AppearTime;
                flyweight.WalkOutTime = WalkOutTime;
                flyweight.PlayTime = PlayTime;
            }
        }

        /// <summary>
        /// Binary form of WeatherEffect. Direction is reduced to a byte, and the buff is stored as
        /// an index resolved on first access.
        /// </summary>
        public class BinaryWeatherEffect
        {
            /// <summary>
            /// Also stored by position: Top 0, Bottom 1, Left 2, Right 3. The member order must
            /// stay fixed for stored bytes to read back correctly.
            /// </summary>
            public enum EDirection
            {
                Top,
                Bottom,
                Left,
                Right,
            }

            public bool Null;
            public bool IsRotation;
            public int Speed;
            public int EffectTimeLength;
            public EDirection Direction;
            public bool IsBaseSound;
            public int OffsetX;
            public int OffsetY;

            public ushort buffIndex;
            NBattle.Buff.BinaryFlyweight buffCode;
            /// <summary>
            /// Resolves the buff by index on first read and caches a non-null result, the same way
            /// BinaryBuffPotion does.
            /// </summary>
            public NBattle.Buff.BinaryFlyweight BuffCode
            {
                get
                {
                    if (buffCode == null)
                    {
                        buffCode = NBattle.Buff.Static.Instance.BinaryContainer.SearchIndex(buffIndex);
                    }
                    return buffCode;
                }
            }

            public static void Serialize(WeatherEffect flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var IsRotation = flyweight.IsRotation.Value;
                var Speed = flyweight.Speed.Value;
                var EffectTimeLength = flyweight.EffectTimeLength.Value;
                var IsBaseSound = flyweight.IsBaseSound.Value;
                var OffsetX = flyweight.OffsetX.Value;
                var OffsetY = flyweight.OffsetY.Value;
                // The buff index is 0 when BuffCode is empty, and BuffCode is optional in the
                // sheet section.
                var BuffCode = flyweight.BuffCode.Flyweight == null ? (ushort)0 : (ushort)flyweight.BuffCode.Flyweight.Index.Value;

                EDirection temp;
                // Unlike the megaphone category, an unknown direction throws, which stops
                // serialization at this row. For example, Left becomes byte 2, and an empty or
                // lowercase value throws.
                switch (flyweight.Direction.Value)
                {
                    case "Top":
                        temp = BinaryWeatherEffect.EDirection.Top;
                        break;
                    case "Bottom":
                        temp = BinaryWeatherEffect.EDirection.Bottom;
                        break;
                    case "Left":
                        temp = BinaryWeatherEffect.EDirection.Left;
                        break;
                    case "Right":
                        temp = BinaryWeatherEffect.EDirection.Right;
                        break;
                    default:
                        throw new Exception("Wrong Direction : " + flyweight.Direction.Value);
                }
                var Direction = (byte)temp;

                // Direction goes after EffectTimeLength, and the buff index is written last;
                // Deserialize reads them back in this same order.
                writer.Write(IsRotation);
                writer.Write(Speed);
                writer.Write(EffectTimeLength);
                writer.Write(Direction);
                writer.Write(IsBaseSound);
                writer.Write(OffsetX);
                writer.Write(OffsetY);
                writer.Write(BuffCode);
            }

            public static void Deserialize(BinaryWeatherEffect flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool IsRotation;
                reader.Read(out IsRotation);
                int Speed;
                reader.Read(out Speed);
                int EffectTimeLength;
                reader.Read(out EffectTimeLength);
                byte Direction;
                reader.Read(out Direction);
                bool IsBaseSound;
                reader.Read(out IsBaseSound);
                int OffsetX;
                reader.Read(out OffsetX);
                int OffsetY;
                reader.Read(out OffsetY);
                ushort BuffCode;
                reader.Read(out BuffCode);

                flyweight.IsRotation = IsRotation;
                flyweight.Speed = Speed;
                flyweight.EffectTimeLength = EffectTimeLength;
                flyweight.Direction = (EDirection)Direction;
                flyweight.IsBaseSound = IsBaseSound;
                flyweight.OffsetX = OffsetX;
                flyweight.OffsetY = OffsetY;
                // Only the raw buff index is stored; the BuffCode property resolves it on first
                // access.
                flyweight.buffIndex = BuffCode;
            }
        }

        /// <summary>
        /// Binary form of KarmaScissorsCount: the Null flag, then a single int MaxCount.
        /// </summary>
        public class BinaryKarmaScissorsCount
        {
            public bool Null;
            public int MaxCount;

            public static void Serialize(KarmaScissorsCount flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var MaxCount = flyweight.MaxCount.Value;

                writer.Write(MaxCount);
            }

            public static void Deserialize(BinaryKarmaScissorsCount flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int MaxCount;
                reader.Read(out MaxCount);

                flyweight.MaxCount = MaxCount;
            }
        }

        /// <summary>
        /// Binary form of Bind: six flags written in the sheet's field order, with the last one
        /// read back into TradeForStroage.
        /// </summary>
        public class BinaryBind
        {
            public bool Null;
            public bool Character;
            public bool Bag;
            public bool Suit;
            public bool Trade;
            public bool KarmaScissors;
            public bool TradeForStroage;

            public static void Serialize(Bind flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Character = flyweight.Character.Value;
                var Bag = flyweight.Bag.Value;
                var Suit = flyweight.Suit.Value;
                var Trade = flyweight.Trade.Value;
                var KarmaScissors = flyweight.KarmaScissors.Value;
                var TradeForStorage = flyweight.TradeForStorage.Value;

                writer.Write(Character);
                writer.Write(Bag);
                writer.Write(Suit);
                writer.Write(Trade);
                writer.Write(KarmaScissors);
                writer.Write(TradeForStorage);
            }

            public static void Deserialize(BinaryBind flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool Character;
                reader.Read(out Character);
                bool Bag;
                reader.Read(out Bag);
                bool Suit;
                reader.Read(out Suit);
                bool Trade;
                reader.Read(out Trade);
                bool KarmaScissors;
                reader.Read(out KarmaScissors);
                bool TradeForStorage;
                reader.Read(out TradeForStorage);

                flyweight.Character = Character;
                flyweight.Bag = Bag;
                flyweight.Suit = Suit;
                flyweight.Trade = Trade;
                flyweight.KarmaScissors = KarmaScissors;
                flyweight.TradeForStroage = TradeForStorage;
            }
        }

        /// <summary>
        /// Binary form of PetPeriodExtension. The period is written as code text and resolved by
        /// code on read.
        /// </summary>
        public class BinaryPetPeriodExtension
        {
            public bool Null;
            public Period.Flyweight Code;

            public static void Serialize(PetPeriodExtension flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Code = flyweight.Code.Value;

                writer.Write(Code);
            }

            public static void Deserialize(BinaryPetPeriodExtension flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string Code;
                reader.Read(out Code);

                flyweight.Code = Period.Static.Instance.Container.SearchCode(Code);
            }
        }

        /// <summary>
        /// Binary form of Jewel: three codes resolved right away on read, followed by DetachCost.
        /// </summary>
        public class BinaryJewel
        {
            public bool Null;
            public JewelOption.Flyweight OptionCode;
            public JewelColor.Flyweight Color;
            public JewelGrade.Flyweight Grade;
            public int DetachCost;

            public static void Serialize(Jewel flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var OptionCode = flyweight.OptionCode.Value;
                var Color = flyweight.Color.Value;
                var Grade = flyweight.Grade.Value;
                var DetachCost = flyweight.DetachCost.Value;

                writer.Write(OptionCode);
                writer.Write(Color);
                writer.Write(Grade);
                writer.Write(DetachCost);
            }

            public static void Deserialize(BinaryJewel flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string OptionCode;
                reader.Read(out OptionCode);
                string Color;
                reader.Read(out Color);
                string Grade;
                reader.Read(out Grade);
                int DetachCost;
                reader.Read(out DetachCost);

                flyweight.OptionCode = JewelOption.Static.Instance.Container.SearchCode(OptionCode);
                flyweight.Color = JewelColor.Static.Instance.Container.SearchCode(Color);
                flyweight.Grade = JewelGrade.Static.Instance.Container.SearchCode(Grade);
                flyweight.DetachCost = DetachCost;
            }
        }

        /// <summary>
        /// Binary form of JewelCombine. The base jewel is stored as an item index and resolved
        /// lazily against this same item table.
        /// </summary>
        public class BinaryJewelCombine
        {
            public bool Null;
            public int Cost;
            public int Rate;
            ushort BaseJewelCodeIndex;
            NItem.Item.BinaryFlyweight baseJewelCode;
            public NItem.Item.BinaryFlyweight BaseJewelCode
            {
                get
                {
                    // Deferring the lookup to first access means the base jewel's row does not
                    // have to be deserialized before this one.
                    if (baseJewelCode == null)
                    {
                        baseJewelCode = NItem.Item.Static.Instance.BinaryContainer.SearchIndex(BaseJewelCodeIndex);
                    }
                    return baseJewelCode;
                }
            }
            public static void Serialize(JewelCombine flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Cost = flyweight.Cost.Value;
                var Rate = flyweight.Rate.Value;
                // The base jewel's Index is written, or 0 when the code did not link.
                var BaseJewelCodeIndex = flyweight.baseJewelCode.Flyweight == null ? (ushort)0 : flyweight.baseJewelCode.Flyweight.Index.Value;

                writer.Write(Cost);
                writer.Write(Rate);
                writer.Write(BaseJewelCodeIndex);
            }

            public static void Deserialize(BinaryJewelCombine flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Cost;
                reader.Read(out Cost);
                int Rate;
                reader.Read(out Rate);
                ushort BaseJewelCodeIndex;
                reader.Read(out BaseJewelCodeIndex);

                flyweight.Cost = Cost;
                flyweight.Rate = Rate;
                flyweight.BaseJewelCodeIndex = BaseJewelCodeIndex;
            }
        }

        /// <summary>
        /// Binary form of Cube. The cube is stored as an index and resolved through the cube
        /// IndexContainer on first read.
        /// </summary>
        public class BinaryCube
        {
            public bool Null;
            ushort cubeIndex;
            NPotential.Cube.BinaryFlyweight code;

            public NPotential.Cube.BinaryFlyweight Code
            {
                get
                {
                    if (code == null)
                    {
                        // TryGetValue leaves code null on a miss, so the lookup repeats on the
                        // next access; a hit is cached.
                        NPotential.Cube.Static.Instance.IndexContainer.TryGetValue(cubeIndex, out code);
                    }
                    return code;
                }
            }

            public static void Serialize(Cube flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Code = flyweight.Code.Flyweight == null ? (ushort)0 : flyweight.Code.Flyweight.Index.Value;

                writer.Write(Code);
            }

            public static void Deserialize(Logic.NTable.NFlyweight.NItem.Item.BinaryCube flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                ushort cubeIndex;
                reader.Read(out cubeIndex);

                flyweight.cubeIndex = cubeIndex;
            }
        }

        /// <summary>
        /// Binary form of RandomBox. The expiration code is wrapped in a BinaryReference against
        /// the random box expiration container, and Code reads the linked target through it.
        /// </summary>
        public class BinaryRandomBox
        {
            public bool Null;
            NSubFlyweight.Expiration.BinaryReference expirationRef;
            /// <summary>
            /// Returns the expiration's target cast with as, so the result is null when the target
            /// is not a random box. expirationRef is assigned only when Deserialize reads a present
            /// section, so Code requires Null to be false.
            /// </summary>
            public NRandomBox.RandomBox.Flyweight Code
            {
                get
                {
                    return expirationRef.GetAbstract() as NRandomBox.RandomBox.Flyweight;
                }
            }
            public int MinLevel;
            public int MaxLevel;
            public string Class;
            public bool invisibleProbabilityInfo;

            public static void Serialize(RandomBox flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var MinLevel = flyweight.MinLevel.Value;
                var MaxLevel = flyweight.MaxLevel.Value;
                var Class = flyweight.Class.Value;
                // The expiration's code text is written, not an index, and Deserialize rebuilds
                // the reference from that code.
                var Code = flyweight.Expiration.Code.Value;
                var invisibleProbabilityInfo = flyweight.InvisibleProbabilityInfo.Value;

                writer.Write(MinLevel);
                writer.Write(MaxLevel);
                writer.Write(Class);
                writer.Write(Code);
                writer.Write(invisibleProbabilityInfo);
            }

            public static void Deserialize(BinaryRandomBox flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int min;
                reader.Read(out min);
                int max;
                reader.Read(out max);
                // The @ prefix lets the keyword class serve as a local name; the value is the
                // Class text, possibly empty.
                string @class;
                reader.Read(out @class);
                string expirationCode;
                reader.Read(out expirationCode);
                bool isShow;
                reader.Read(out isShow);

                flyweight.MinLevel = min;
                flyweight.MaxLevel = max;
                flyweight.Class = @class;
                // The reference holds the container and the code, and GetAbstract resolves them
                // when Code is read.
                flyweight.expirationRef = new NSubFlyweight.Expiration.BinaryReference(NRandomBox.RandomBox.Static.Instance.ExpirationContainer, expirationCode);
                flyweight.invisibleProbabilityInfo = isShow;
            }
        }

        /// <summary>
        /// Binary form of PotentialStamp: the Null flag, then a single int AddCount.
        /// </summary>
        public class BinaryPotentialStamp
        {
            public bool Null;
            public int AddCount;

            public static void Serialize(PotentialStamp flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var AddCount = flyweight.AddCount.Value;

                writer.Write(AddCount);
            }

            public static void Deserialize(BinaryPotentialStamp flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int addCount;
                reader.Read(out addCount);

                flyweight.AddCount = addCount;
            }
        }

        /// <summary>
        /// Binary form of PotentialScroll. Rate is written before the grade index; the grade is
        /// resolved through the grade IndexContainer on first access.
        /// </summary>
        public class BinaryPotentialScroll
        {
            public bool Null;
            ushort gradeIndex;
            NPotential.PotentialGrade.BinaryFlyweight grade;
            public NPotential.PotentialGrade.BinaryFlyweight Grade
            {
                get
                {
                    if (grade == null)
                    {
                        // A miss leaves grade null, so the next access looks it up again; a hit is
                        // cached.
                        NPotential.PotentialGrade.Static.Instance.IndexContainer.TryGetValue(gradeIndex, out grade);
                    }
                    return grade;
                }
            }
            public int Rate;

            public static void Serialize(PotentialScroll flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Rate = flyweight.Rate.Value;
                var gradeIndex = flyweight.Grade.Flyweight == null ? (ushort)0 : flyweight.Grade.Flyweight.Index.Value;

                writer.Write(Rate);
                writer.Write(gradeIndex);
            }

            public static void Deserialize(BinaryPotentialScroll flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int rate;
                reader.Read(out rate);
                ushort gradeIndex;
                reader.Read(out gradeIndex);

                flyweight.Rate = rate;
                flyweight.gradeIndex = gradeIndex;
            }
        }

        /// <summary>
        /// Binary form of Disassemble. The code is written as text and resolved by code on read.
        /// </summary>
        public class BinaryDisassemble
        {
            public bool Null;
            public NStatic.Disassemble.Flyweight Code;

            public static void Serialize(Disassemble flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Code = flyweight.Code.Value;

                writer.Write(Code);
            }

            public static void Deserialize(BinaryDisassemble flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string Code;
                reader.Read(out Code);

                flyweight.Code = NStatic.Disassemble.Static.Instance.Container.SearchCode(Code);
            }
        }

        /// <summary>
        /// Binary form of KarmaScissors: the Null flag, then a single int SubtractionCount.
        /// </summary>
        public class BinaryKarmaScissors
        {
            public bool Null;
            public int SubtractionCount;

            public static void Serialize(KarmaScissors flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var SubtractionCount = flyweight.SubtractionCount.Value;

                writer.Write(SubtractionCount);
            }

            public static void Deserialize(Logic.NTable.NFlyweight.NItem.Item.BinaryKarmaScissors flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int SubtractionCount;
                reader.Read(out SubtractionCount);

                flyweight.SubtractionCount = SubtractionCount;
            }
        }

        /// <summary>
        /// Binary form of RebirthFlame: the Null flag, then a single int Count.
        /// </summary>
        public class BinaryRebirthFlame
        {
            public bool Null;
            public int Count;

            public static void Serialize(RebirthFlame flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Count = flyweight.Count.Value;

                writer.Write(Count);
            }

            public static void Deserialize(BinaryRebirthFlame flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Count;
                reader.Read(out Count);

                flyweight.Count = Count;
            }
        }

        /// <summary>
        /// Binary form of Teleport. Each flag is written right after it is read from the sheet, in
        /// the order Spend then MoveBetweenWorld.
        /// </summary>
        public class BinaryTeleport
        {
            public bool Null;
            public bool Spend;
            public bool MoveBetweenWorld;

            public static void Serialize(Teleport flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Spend = flyweight.Spend.Value;
                writer.Write(Spend);
                var MoveBetweenWorld = flyweight.MoveBetweenWorld.Value;
                writer.Write(MoveBetweenWorld);
            }

            public static void Deserialize(Logic.NTable.NFlyweight.NItem.Item.BinaryTeleport flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool Spend;
                reader.Read(out Spend);
                flyweight.Spend = Spend;

                bool MoveBetweenWorld;
                reader.Read(out MoveBetweenWorld);
                flyweight.MoveBetweenWorld = MoveBetweenWorld;
            }
        }

        /// <summary>
        /// Binary form of MasterPieceItem: the Null flag, then the Premium flag.
        /// </summary>
        public class BinaryMasterPieceItem
        {
            public bool Null;
            public bool Premium;

            public static void Serialize(MasterPieceItem flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Premium = flyweight.Premium.Value;

                writer.Write(Premium);
            }

            public static void Deserialize(BinaryMasterPieceItem flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool Premium;
                reader.Read(out Premium);

                flyweight.Premium = Premium;
            }
        }

        /// <summary>
        /// Binary form of Ticket: Count and Level as ints, then the ticket type as one byte.
        /// </summary>
        public class BinaryTicket
        {
            /// <summary>
            /// The values are given explicitly, so a member can be reordered in source without
            /// changing its stored byte, but an existing value must not be reused.
            /// </summary>
            public enum ETicketType
            {
                EliteDungeon = 0,
                MiniDungeon = 1,
                FriendFollow = 2,
                MulungDojo = 3,
                NetPyramid = 4,
                DailyDungeon = 5,
                Expedition = 6,
                QuestDungeon = 7,
                Event_RockPaperScissors = 8,
            }

            public bool Null;
            public int Count;
            public int Level;
            public ETicketType TicketType;

            public static void Serialize(Ticket flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                int Count = flyweight.Count.Value;
                int Level = flyweight.Level.Value;

                BinaryTicket.ETicketType temp;
                // Matches the exact text of each ticket name and picks the enum member of the same
                // name.
                switch (flyweight.TicketTypeCode.Value)
                {
                    case "EliteDungeon":
                        temp = BinaryTicket.ETicketType.EliteDungeon;
                        break;
                    case "FriendFollow":
                        temp = BinaryTicket.ETicketType.FriendFollow;
                        break;
                    case "MiniDungeon":
                        temp = BinaryTicket.ETicketType.MiniDungeon;
                        break;
                    case "MulungDojo":
                        temp = BinaryTicket.ETicketType.MulungDojo;
                        break;
                    case "NetPyramid":
                        temp = BinaryTicket.ETicketType.NetPyramid;
                        break;
                    case "DailyDungeon":
                        temp = BinaryTicket.ETicketType.DailyDungeon;
                        break;
                    case "Expedition":
                        temp = BinaryTicket.ETicketType.Expedition;
                        break;
                    case "QuestDungeon":
                        temp = BinaryTicket.ETicketType.QuestDungeon;
                        break;
                    case "Event_RockPaperScissors":
                        temp = BinaryTicket.ETicketType.Event_RockPaperScissors;
                        break;
                    // Unknown ticket names are stored as MiniDungeon. The enum values are fixed
                    // because the byte is read back as ETicketType.
                    default:
                        temp = BinaryTicket.ETicketType.MiniDungeon;
                        break;
                }
                // For example, Expedition is written as byte 6, after Count and Level.
                var TicketType = (byte)temp;

                writer.Write(Count);
                writer.Write(Level);
                writer.Write(TicketType);
            }

            public static void Deserialize(BinaryTicket flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }

                int Count;
                reader.Read(out Count);
                int Level;
                reader.Read(out Level);
                byte TicketType;
                reader.Read(out TicketType);

                flyweight.Count = Count;
                flyweight.Level = Level;
                // The byte is cast back without a range check; a value above 8 becomes an
                // undefined ETicketType.
                flyweight.TicketType = (ETicketType)TicketType;
            }
        }

        /// <summary>
        /// Binary form of LuckyDay: the Null flag, then a single int Rate.
        /// </summary>
        public class BinaryLuckyDay
        {
            public bool Null;
            public int Rate;

            public static void Serialize(LuckyDay flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                writer.Write(flyweight.Rate.Value);
            }

            public static void Deserialize(BinaryLuckyDay flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int rate;
                reader.Read(out rate);

                flyweight.Rate = rate;
            }
        }

        /// <summary>
        /// Binary form of Elixir: the Null flag, then Level, HealthPercent, ManaPercent and
        /// AutoEquip in that order.
        /// </summary>
        public class BinaryElixir
        {
            public bool Null;
            public int Level;
            public int HealthPercent;
            public int ManaPercent;
            public bool AutoEquip;

            public static void Serialize(Elixir flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Level = flyweight.Level.Value;
                var HealthPercent = flyweight.HealthPercent.Value;
                var ManaPercent = flyweight.ManaPercent.Value;
                var AutoEquip = flyweight.AutoEquip.Value;

                writer.Write(Level);
                writer.Write(HealthPercent);
                writer.Write(ManaPercent);
                writer.Write(AutoEquip);
            }

            public static void Deserialize(BinaryElixir flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int Level;
                reader.Read(out Level);
                int HealthPercent;
                reader.Read(out HealthPercent);
                int ManaPercent;
                reader.Read(out ManaPercent);
                bool AutoEquip;
                reader.Read(out AutoEquip);

                flyweight.Level = Level;
                flyweight.HealthPercent = HealthPercent;
                flyweight.ManaPercent = ManaPercent;
                flyweight.AutoEquip = AutoEquip;
            }
        }

        /// <summary>
        /// Binary form of Auction: the Null flag, then the ceiling, declining and standard prices
        /// as ints.
        /// </summary>
        public class BinaryAuction
        {
            public bool Null;
            public int CeilingPrice;
            public int DecliningPrice;
            public int StandardPrice;

            public static void Serialize(Auction flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var CeilingPrice = flyweight.CeilingPrice.Value;
                var DecliningPrice = flyweight.DecliningPrice.Value;
                var StandardPrice = flyweight.StandardPrice.Value;

                writer.Write(CeilingPrice);
                writer.Write(DecliningPrice);
                writer.Write(StandardPrice);
            }

            public static void Deserialize(BinaryAuction flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int CeilingPrice;
                reader.Read(out CeilingPrice);
                int DecliningPrice;
                reader.Read(out DecliningPrice);
                int StandardPrice;
                reader.Read(out StandardPrice);

                flyweight.CeilingPrice = CeilingPrice;
                flyweight.DecliningPrice = DecliningPrice;
                flyweight.StandardPrice = StandardPrice;
            }
        }

        /// <summary>
        /// Binary form of NicknameChange: the Null flag, then one bool.
        /// </summary>
        public class BinaryNicknameChange
        {
            public bool Null;
            public bool Value;

            public static void Serialize(NicknameChange flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var Value = flyweight.Value.Value;

                writer.Write(Value);
            }

            public static void Deserialize(BinaryNicknameChange flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool Value;
                reader.Read(out Value);

                flyweight.Value = Value;
            }
        }

        /// <summary>
        /// Binary form of Box. The package items reference is written as code text last and
        /// resolved by code on read.
        /// </summary>
        public class BinaryBox
        {
            public bool Null;
            public bool UseChoice;
            public int ChoiceCount;
            public int Level;
            public PackageItems.Flyweight PackageItems;

            public static void Serialize(Box flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                // The sheet field UseChioce feeds the binary field UseChoice; the stream position
                // is the same either way.
                var Use = flyweight.UseChioce.Value;
                var Count = flyweight.ChoiceCount.Value;
                var Level = flyweight.Level.Value;
                var PackageItems = flyweight.PackageItems.Value;

                writer.Write(Use);
                writer.Write(Count);
                writer.Write(Level);
                writer.Write(PackageItems);
            }

            public static void Deserialize(BinaryBox flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }

                bool Use;
                reader.Read(out Use);
                int Count;
                reader.Read(out Count);
                int Level;
                reader.Read(out Level);
                string PackageItems;
                reader.Read(out PackageItems);

                flyweight.UseChoice = Use;
                flyweight.ChoiceCount = Count;
                flyweight.Level = Level;
                flyweight.PackageItems = Logic.NTable.NFlyweight.NItem.PackageItems.Static.Instance.Container.SearchCode(PackageItems);
            }
        }

        /// <summary>
        /// Binary form of RandomMoney. Deserialize rebuilds the sets and computes totalPercent, min
        /// and max while reading.
        /// </summary>
        public class BinaryRandomMoney
        {
            public bool Null;
            public bool Use;
            public int totalPercent;
            public long min;
            public long max;
            public List<Set> Sets = new List<Set>();

            /// <summary>
            /// One percent and money pair on the binary side, with Money kept as a long to match
            /// the sheet's 64-bit value.
            /// </summary>
            public class Set
            {
                public int Percent;
                public long Money;
            }

            /// <summary>
            /// Writes Use, the set count, and then one int Percent and one long Money for each set,
            /// including sets that Extend.OnAfterLoad reported as invalid.
            /// </summary>
            public static void Serialize(RandomMoney flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var Use = flyweight.Use.Value;
                var Count = flyweight.Sets.Count;
                writer.Write(Use);
                writer.Write(Count);

                foreach (var item in flyweight.Sets)
                {
                    var Percent = item.Percent.Value;
                    var Money = item.Money.Value;
                    writer.Write(Percent);
                    writer.Write(Money);
                }
            }

            public static void Deserialize(BinaryRandomMoney flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }

                // Resets the totals before reading. -1 marks min and max as not yet set.
                flyweight.totalPercent = 0;
                flyweight.min = -1;
                flyweight.max = -1;

                bool Use;
                reader.Read(out Use);
                int Count;
                reader.Read(out Count);
                flyweight.Use = Use;
                for (int i = 0; i < Count; i++)
                {
                    int Percent;
                    reader.Read(out Percent);
                    long Money;
                    reader.Read(out Money);
                    BinaryRandomMoney.Set set = new BinaryRandomMoney.Set();
                    set.Percent = Percent;
                    set.Money = Money;
                    flyweight.Sets.Add(set);

                    // For example, sets with money 500, 100 and 900 and percents 30, 50 and 20
                    // give: after the first set, min and max are 500; after the second, min is
                    // 100; after the third, max is 900; totalPercent ends at 100. Unlike the
                    // load-time pass, every set is counted here, whether or not Use is true.
                    if (flyweight.min == -1)
                    {
                        flyweight.min = Money;
                    }

                    if (flyweight.max == -1)
                    {
                        flyweight.max = Money;
                    }

                    if (flyweight.min > Money)
                    {
                        flyweight.min = Money;
                    }

                    if (flyweight.max < Money)
                    {
                        flyweight.max = Money;
                    }

                    flyweight.totalPercent += Percent;
                }
            }
        }

        /// <summary>
        /// Binary form of BeautyCoupon. The expiration code becomes a BinaryReference against the
        /// beauty shop's expiration container.
        /// </summary>
        public class BinaryBeautyCoupon
        {
            public bool Null;
            NSubFlyweight.Expiration.BinaryReference expirationRef;
            /// <summary>
            /// Casts the expiration's target with as, so the result is null for a target that is
            /// not a beauty shop entry. Like BinaryRandomBox.Code, it requires a present section,
            /// since only Deserialize sets expirationRef.
            /// </summary>
            public NBeautyShop.BeautyShop.Flyweight Flyweight
            {
                get
                {
                    return expirationRef.GetAbstract() as NBeautyShop.BeautyShop.Flyweight;
                }
            }

            public static void Serialize(BeautyCoupon flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var Code = flyweight.Expiration.Code.Value;

                writer.Write(Code);
            }

            public static void Deserialize(BinaryBeautyCoupon flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                string expirationCode;
                reader.Read(out expirationCode);

                flyweight.expirationRef = new NSubFlyweight.Expiration.BinaryReference(NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer, expirationCode);
            }
        }

        /// <summary>
        /// Binary form of Coin: the Null flag, then a single int SortOrder.
        /// </summary>
        public class BinaryCoin
        {
            public bool Null;
            public int SortOrder;

            public static void Serialize(Item.Coin flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var SortOrder = flyweight.SortOrder.Value;
                writer.Write(SortOrder);
            }

            public static void Deserialize(BinaryCoin flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int SortOrder;
                reader.Read(out SortOrder);

                flyweight.SortOrder = SortOrder;
            }
        }

        /// <summary>
        /// Binary form of GrowthPotion: the Null flag, then MinLevel, MaxLevel and AddLevel as
        /// ints.
        /// </summary>
        public class BinaryGrowthPotion
        {
            public bool Null;
            public int MinLevel;
            public int MaxLevel;
            public int AddLevel;

            public static void Serialize(GrowthPotion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var MinLevel = flyweight.MinLevel.Value;
                writer.Write(MinLevel);
                var MaxLevel = flyweight.MaxLevel.Value;
                writer.Write(MaxLevel);
                var AddLevel = flyweight.AddLevel.Value;
                writer.Write(AddLevel);
            }

            public static void Deserialize(BinaryGrowthPotion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int MinLevel;
                reader.Read(out MinLevel);
                int MaxLevel;
                reader.Read(out MaxLevel);
                int AddLevel;
                reader.Read(out AddLevel);

                flyweight.MinLevel = MinLevel;
                flyweight.MaxLevel = MaxLevel;
                flyweight.AddLevel = AddLevel;
            }
        }

        /// <summary>
        /// Binary form of DirectUpgrade: the Null flag, then DirectUpgradeLevel and Permill as
        /// ints.
        /// </summary>
        public class BinaryDirectUpgrade
        {
            public bool Null;
            public int DirectUpgradeLevel;
            public int Permill;

            public static void Serialize(DirectUpgrade flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var DirectUpgradeLevel = flyweight.DirectUpgradeLevel.Value;
                writer.Write(DirectUpgradeLevel);
                var Permill = flyweight.Permill.Value;
                writer.Write(Permill);
            }

            public static void Deserialize(BinaryDirectUpgrade flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int DirectUpgradeLevel;
                reader.Read(out DirectUpgradeLevel);
                int Permill;
                reader.Read(out Permill);

                flyweight.DirectUpgradeLevel = DirectUpgradeLevel;
                flyweight.Permill = Permill;
            }
        }

        /// <summary>
        /// Binary form of Inocent: for Sub and then Add, a use flag followed by the minimum and
        /// maximum percents.
        /// </summary>
        public class BinaryInocent
        {
            public bool Null;
            public bool SubUse;
            public int SubMinPercent;
            public int SubMaxPercent;
            public bool AddUse;
            public int AddMinPercent;
            public int AddMaxPercent;

            public static void Serialize(Logic.NTable.NFlyweight.NItem.Item.Inocent flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var SubUse = flyweight.SubUse.Value;
                writer.Write(SubUse);
                var SubMinPercent = flyweight.SubMinPercent.Value;
                writer.Write(SubMinPercent);
                var SubMaxPercent = flyweight.SubMaxPercent.Value;
                writer.Write(SubMaxPercent);
                var AddUse = flyweight.AddUse.Value;
                writer.Write(AddUse);
                var AddMinPercent = flyweight.AddMinPercent.Value;
                writer.Write(AddMinPercent);
                var AddMaxPercent = flyweight.AddMaxPercent.Value;
                writer.Write(AddMaxPercent);
            }

            public static void Deserialize(BinaryInocent flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool SubUse;
                reader.Read(out SubUse);
                int SubMinPercent;
                reader.Read(out SubMinPercent);
                int SubMaxPercent;
                reader.Read(out SubMaxPercent);
                bool AddUse;
                reader.Read(out AddUse);
                int AddMinPercent;
                reader.Read(out AddMinPercent);
                int AddMaxPercent;
                reader.Read(out AddMaxPercent);

                flyweight.SubUse = SubUse;
                flyweight.SubMinPercent = SubMinPercent;
                flyweight.SubMaxPercent = SubMaxPercent;
                flyweight.AddUse = AddUse;
                flyweight.AddMinPercent = AddMinPercent;
                flyweight.AddMaxPercent = AddMaxPercent;
            }
        }

        /// <summary>
        /// Binary form of JewelPageExpansion: the Null flag, then a single int ExpansionCount.
        /// </summary>
        public class BinaryJewelPageExpansion
        {
            public bool Null;
            public int ExpansionCount;

            public static void Serialize(JewelPageExpansion flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var ExpansionCount = flyweight.ExpansionCount.Value;
                writer.Write(ExpansionCount);
            }

            public static void Deserialize(BinaryJewelPageExpansion flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int ExpansionCount;
                reader.Read(out ExpansionCount);

                flyweight.ExpansionCount = ExpansionCount;
            }
        }

        /// <summary>
        /// Binary form of StepUpgrade: AddLevel, then a count and three ints per band.
        /// </summary>
        public class BinaryStepUpgrade
        {
            public bool Null;
            public int AddLevel;
            public List<RateElement> Rate = new List<RateElement>();

            public class RateElement
            {
                public int MinLevel;
                public int MaxLevel;
                public int RatioPermill;
            }

            public static void Serialize(StepUpgrade flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var AddLevel = flyweight.AddLevel.Value;
                writer.Write(AddLevel);
                // The count is written before the bands so Deserialize knows how many triples to
                // read; for example, two bands take 4 + 2 × 3 ints after the Null flag.
                var Size = flyweight.Rate.Count;
                writer.Write(Size);
                foreach (var item in flyweight.Rate)
                {
                    var MinLevel = item.MinLevel.Value;
                    writer.Write(MinLevel);
                    var MaxLevel = item.MaxLevel.Value;
                    writer.Write(MaxLevel);
                    var RatioPermill = item.RatioPermill.Value;
                    writer.Write(RatioPermill);
                }
            }

            public static void Deserialize(BinaryStepUpgrade flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }

                int AddLevel;
                reader.Read(out AddLevel);
                int Size;
                reader.Read(out Size);
                flyweight.AddLevel = AddLevel;
                // Each band is read as MinLevel, MaxLevel, RatioPermill and appended in stream
                // order, so the band order of the sheet is kept.
                for (int i = 0; i < Size; i++)
                {
                    int MinLevel;
                    reader.Read(out MinLevel);
                    int MaxLevel;
                    reader.Read(out MaxLevel);
                    int RatioPermill;
                    reader.Read(out RatioPermill);

                    BinaryStepUpgrade.RateElement element = new BinaryStepUpgrade.RateElement();
                    element.MinLevel = MinLevel;
                    element.MaxLevel = MaxLevel;
                    element.RatioPermill = RatioPermill;
                    flyweight.Rate.Add(element);
                }
            }
        }

        /// <summary>
        /// Binary form of GoldApple: the Null flag, then two bools.
        /// </summary>
        public class BinaryGoldApple
        {
            public bool Null;
            public bool IsGoldApple;
            public bool IsCoupon;

            public static void Serialize(GoldApple flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }
                var IsGoldApple = flyweight.IsGoldApple.Value;
                writer.Write(IsGoldApple);
                var IsCoupon = flyweight.IsCoupon.Value;
                writer.Write(IsCoupon);
            }

            public static void Deserialize(BinaryGoldApple flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                bool IsGoldApple;
                reader.Read(out IsGoldApple);
                bool IsCoupon;
                reader.Read(out IsCoupon);

                flyweight.IsGoldApple = IsGoldApple;
                flyweight.IsCoupon = IsCoupon;
            }
        }

        /// <summary>
        /// Binary form of GachaCoupon: the Null flag, then GachaLevel as an int and GachaType as a
        /// string.
        /// </summary>
        public class BinaryGachaCoupon
        {
            public bool Null;
            public int GachaLevel;
            public string GachaType;

            public static void Serialize(GachaCoupon flyweight, AWriter writer)
            {
                var Null = flyweight.Null;
                writer.Write(Null);
                if (Null)
                {
                    return;
                }

                var GachaLevel = flyweight.GachaLevel.Value;
                writer.Write(GachaLevel);
                var GachaType = flyweight.GachaType.Value;
                writer.Write(GachaType);
            }

            public static void Deserialize(BinaryGachaCoupon flyweight, AReader reader)
            {
                bool Null;
                reader.Read(out Null);
                flyweight.Null = Null;
                if (flyweight.Null)
                {
                    return;
                }
                int GachaLevel;
                reader.Read(out GachaLevel);
                string GachaType;
                reader.Read(out GachaType);

                flyweight.GachaLevel = GachaLevel;
                flyweight.GachaType = GachaType;
            }
        }

        /// <summary>
        /// Compact runtime form of an item row. Every section object is allocated when the row
        /// object is created, so a section's Null flag, not a null reference, tells whether the
        /// section is present.
        /// </summary>
        public class BinaryFlyweight
        {
            public object pair;

            public string Code;
            public ushort Index;
            public int StackCount;
            public int SellPrice;
            public bool ShopSell;
            public bool HaveCheck;
            public bool Storage;
            public bool Trade;
            /// <summary>
            /// Read back from the stored int, so it follows the member order of PeriodEnableType.
            /// </summary>
            public PeriodEnableType ePeriodEnableType;
            public bool ExpirePeriodDelete;
            public bool PeriodSpend;
            /// <summary>
            /// Parsed from the stored name during Deserialize.
            /// </summary>
            public EQuickSlotPlace QuickSlotPlace;
            public bool ClearSkillPoint;
            public bool ClearDebuff;
            public BinaryEquip Equip = new BinaryEquip();
            public BinaryPotion Potion = new BinaryPotion();
            public BinaryBuffPotion BuffPotion = new BinaryBuffPotion();
            public BinaryFeverBuffPotion FeverBuffPotion = new BinaryFeverBuffPotion();
            public BinaryAutoHuntPotion AutoHuntPotion = new BinaryAutoHuntPotion();
            public BinarySkillPotion SkillPotion = new BinarySkillPotion();
            public BinaryWarp Warp = new BinaryWarp();
            public BinaryReturn Return = new BinaryReturn();
            public BinaryVehicle Vehicle = new BinaryVehicle();
            public Package.Flyweight Package;
            public NQuest.Task.BinaryFlyweight Quest;
            public BinaryPet Pet = new BinaryPet();
            public BinaryPetEquip PetEquip = new BinaryPetEquip();
            public BinaryPetFeed PetFeed = new BinaryPetFeed();
            public BinaryNamePlate NamePlate = new BinaryNamePlate();
            public BinaryChatBalloon ChatBalloon = new BinaryChatBalloon();
            public BinaryMegaphone Megaphone = new BinaryMegaphone();
            public BinaryWeatherEffect WeatherEffect = new BinaryWeatherEffect();
            public BinaryCube Cube = new BinaryCube();
            public BinaryBind Bind = new BinaryBind();
            public BinaryPetPeriodExtension PetPeriodExtension = new BinaryPetPeriodExtension();
            public BinaryJewel Jewel = new BinaryJewel();
            public BinaryJewelCombine JewelCombine = new BinaryJewelCombine();
            public BinaryRandomBox RandomBox = new BinaryRandomBox();
            public BinaryPotentialStamp PotentialStamp = new BinaryPotentialStamp();
            public BinaryPotentialScroll PotentialScroll = new BinaryPotentialScroll();
            public BinaryDisassemble Disassemble = new BinaryDisassemble();
            public BinaryKarmaScissors KarmaScissors = new BinaryKarmaScissors();
            public BinaryRebirthFlame RebirthFlame = new BinaryRebirthFlame();
            public BinaryTeleport Teleport = new BinaryTeleport();
            public BinaryMasterPieceItem MasterPieceItem = new BinaryMasterPieceItem();
            public BinaryKarmaScissorsCount KarmaScissorsCount = new BinaryKarmaScissorsCount();
            public BinaryTicket Ticket = new BinaryTicket();
            public BinaryLuckyDay LuckyDay = new BinaryLuckyDay();
            public BinaryElixir Elixir = new BinaryElixir();
            public BinaryAuction Auction = new BinaryAuction();
            public BinaryNicknameChange NicknameChange = new BinaryNicknameChange();
            public PackageItems.Flyweight PackageItems;
            public BinaryBox Box = new BinaryBox();
            public BinaryRandomMoney RandomMoney = new BinaryRandomMoney();
            public bool BuffFreezer;
            public bool AddCharSlot;
            public bool AddBagSlot;
            public bool AddStorageSlot;
            public BinaryBeautyCoupon BeautyCoupon = new BinaryBeautyCoupon();
            public BinaryCoin Coin = new BinaryCoin();
            public bool MasterPieceCostItem;
            public BinaryGrowthPotion GrowthPotion = new BinaryGrowthPotion();
            public BinaryDirectUpgrade DirectUpgrade = new BinaryDirectUpgrade();
            public BinaryInocent Inocent = new BinaryInocent();
            public BinaryJewelPageExpansion JewelPageExpansion = new BinaryJewelPageExpansion();
            public BinaryStepUpgrade StepUpgrade = new BinaryStepUpgrade();
            public BinaryGoldApple GoldApple = new BinaryGoldApple();
            public BinaryGachaCoupon GachaCoupon = new BinaryGachaCoupon();
            /// <summary>
            /// Raw indices of period items, one per element written by Serialize; nothing in this
            /// class resolves them to items.
            /// </summary>
            public List<BinaryPeriodItem> PeriodItem = new List<BinaryPeriodItem>();

            /// <summary>
            /// One stored period item index, widened from the ushort in the stream to an int.
            /// </summary>
            public class BinaryPeriodItem
            {
                public int Index;
            }

            /// <summary>
            /// Writes the row in this order: six top-level values, the period type as an int with
            /// its two flags, the quick slot name with two flags, the package and package items
            /// indices, every section in a fixed sequence, four slot flags, MasterPieceCostItem,
            /// and finally the period item indices.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer)
            {
                var StackCount = flyweight.StackCount.Value;
                var SellPrice = flyweight.SellPrice.Value;
                var ShopSell = flyweight.ShopSell.Value;
                var HaveCheck = flyweight.HaveCheck.Value;
                var Storage = flyweight.Storage.Value;
                var Trade = flyweight.Trade.Value;

                writer.Write(StackCount);
                writer.Write(SellPrice);
                writer.Write(ShopSell);
                writer.Write(HaveCheck);
                writer.Write(Storage);
                writer.Write(Trade);

                // The parsed enum is written as an int, not the PeriodEnableType text; a row whose
                // text was unknown was already set to Infinite in OnAfterLoad.
                var ePeriodEnableType = (int)flyweight.ePeriodEnableType;
                var ExpirePeriodDelete = flyweight.ExpirePeriodDelete.Value;
                var PeriodSpend = flyweight.PeriodSpend.Value;

                writer.Write(ePeriodEnableType);
                writer.Write(ExpirePeriodDelete);
                writer.Write(PeriodSpend);

                var QuickSlotPlace = flyweight.QuickSlotPlace.Value;
                var ClearSkillPoint = flyweight.ClearSkillPoint.Value;
                var ClearDebuff = flyweight.ClearDebuff.Value;

                // The quick slot place is written as its text name, which Deserialize parses back
                // into the enum.
                writer.Write(QuickSlotPlace);
                writer.Write(ClearSkillPoint);
                writer.Write(ClearDebuff);

                // Both package references are written as ushort indices, using 0 when unlinked.
                var PackageRef = flyweight.Package.Flyweight == null ? (ushort)0 : flyweight.Package.Flyweight.Index.Value;
                writer.Write(PackageRef);
                var PackageItemsRef = flyweight.PackageItems.Flyweight == null ? (ushort)0 : flyweight.PackageItems.Flyweight.Index.Value;
                writer.Write(PackageItemsRef);

                // Sections follow in this fixed order. Each one writes at least its Null flag, so
                // an absent section still takes one bool in the stream.
                BinaryEquip.Serialize(flyweight.Equip, writer);
                BinaryPotion.Serialize(flyweight.Potion, writer);
                BinaryBuffPotion.Serialize(flyweight.BuffPotion, writer);
                BinaryFeverBuffPotion.Serialize(flyweight.FeverBuffPotion, writer);
                BinaryAutoHuntPotion.Serialize(flyweight.AutoHuntPotion, writer);
                BinarySkillPotion.Serialize(flyweight.SkillPotion, writer);
                BinaryWarp.Serialize(flyweight.Warp, writer);
                BinaryReturn.Serialize(flyweight.Return, writer);
                BinaryVehicle.Serialize(flyweight.Vehicle, writer);

                BinaryPet.Serialize(flyweight.Pet, writer);
                BinaryPetEquip.Serialize(flyweight.PetEquip, writer);
                BinaryPetFeed.Serialize(flyweight.PetFeed, writer);
                BinaryNamePlate.Serialize(flyweight.NamePlate, writer);
                BinaryChatBalloon.Serialize(flyweight.ChatBalloon, writer);
                BinaryMegaphone.Serialize(flyweight.Megaphone, writer);
                BinaryWeatherEffect.Serialize(flyweight.WeatherEffect, writer);
                BinaryCube.Serialize(flyweight.Cube, writer);
                BinaryBind.Serialize(flyweight.Bind, writer);
                BinaryPetPeriodExtension.Serialize(flyweight.PetPeriodExtension, writer);
                BinaryJewel.Serialize(flyweight.Jewel, writer);
                BinaryJewelCombine.Serialize(flyweight.JewelCombine, writer);
                BinaryRandomBox.Serialize(flyweight.RandomBox, writer);
                BinaryPotentialStamp.Serialize(flyweight.PotentialStamp, writer);
                BinaryPotentialScroll.Serialize(flyweight.PotentialScroll, writer);
                BinaryDisassemble.Serialize(flyweight.Disassemble, writer);
                BinaryKarmaScissors.Serialize(flyweight.KarmaScissors, writer);
                BinaryRebirthFlame.Serialize(flyweight.RebirthFlame, writer);
                BinaryTeleport.Serialize(flyweight.Teleport, writer);
                BinaryMasterPieceItem.Serialize(flyweight.MasterPieceItem, writer);
                BinaryKarmaScissorsCount.Serialize(flyweight.KarmaScissorsCount, writer);
                BinaryTicket.Serialize(flyweight.Ticket, writer);
                BinaryLuckyDay.Serialize(flyweight.LuckyDay, writer);
                BinaryElixir.Serialize(flyweight.Elixir, writer);
                BinaryAuction.Serialize(flyweight.Auction, writer);
                BinaryNicknameChange.Serialize(flyweight.NicknameChange, writer);
                BinaryBox.Serialize(flyweight.Box, writer);
                BinaryRandomMoney.Serialize(flyweight.RandomMoney, writer);
                BinaryBeautyCoupon.Serialize(flyweight.BeautyCoupon, writer);
                BinaryCoin.Serialize(flyweight.Coin, writer);
                BinaryGrowthPotion.Serialize(flyweight.GrowthPotion, writer);
                BinaryDirectUpgrade.Serialize(flyweight.DirectUpgrade, writer);
                BinaryInocent.Serialize(flyweight.Inocent, writer);
                BinaryJewelPageExpansion.Serialize(flyweight.JewelPageExpansion, writer);
                BinaryStepUpgrade.Serialize(flyweight.StepUpgrade, writer);
                BinaryGoldApple.Serialize(flyweight.GoldApple, writer);
                BinaryGachaCoupon.Serialize(flyweight.GachaCoupon, writer);

                // These flags come after all the sections; Deserialize reads them at the same
                // point.
                bool BuffFreezer = flyweight.BuffFreezer.Value;
                writer.Write(BuffFreezer);
                bool AddCharSlot = flyweight.AddCharSlot.Value;
                writer.Write(AddCharSlot);
                bool AddBagSlot = flyweight.AddBagSlot.Value;
                writer.Write(AddBagSlot);
                bool AddStorageSlot = flyweight.AddStorageSlot.Value;
                writer.Write(AddStorageSlot);

                var MasterPieceCostItem = flyweight.MasterPieceCostItem.Value;
                writer.Write(MasterPieceCostItem);

                // The count comes first, then each element's linked item Index. Each element's
                // Code.Flyweight must be non-null here, because it is dereferenced without a
                // check.
                var PeriodItemSize = flyweight.PeriodItem.Count;
                writer.Write(PeriodItemSize);
                foreach (var element in flyweight.PeriodItem)
                {
                    writer.Write(element.Code.Flyweight.Index.Value);
                }
            }

            /// <summary>
            /// Mirrors Serialize field by field. Any reordering on one side shifts every later
            /// read, including every following section.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
            {
                int StackCount;
                reader.Read(out StackCount);
                int SellPrice;
                reader.Read(out SellPrice);
                bool ShopSell;
                reader.Read(out ShopSell);
                bool HaveCheck;
                reader.Read(out HaveCheck);
                bool Storage;
                reader.Read(out Storage);
                bool Trade;
                reader.Read(out Trade);

                flyweight.StackCount = StackCount;
                flyweight.SellPrice = SellPrice;
                flyweight.ShopSell = ShopSell;
                flyweight.HaveCheck = HaveCheck;
                flyweight.Storage = Storage;
                flyweight.Trade = Trade;


                int ePeriodEnableType;
                reader.Read(out ePeriodEnableType);
                bool ExpirePeriodDelete;
                reader.Read(out ExpirePeriodDelete);
                bool PeriodSpend;
                reader.Read(out PeriodSpend);

                // The int is cast straight back to PeriodEnableType; for example, 2 becomes
                // EventFixed.
                flyweight.ePeriodEnableType = (Item.PeriodEnableType)ePeriodEnableType;
                flyweight.ExpirePeriodDelete = ExpirePeriodDelete;
                flyweight.PeriodSpend = PeriodSpend;

                string QuickSlotPlace;
                reader.Read(out QuickSlotPlace);
                bool ClearSkillPoint;
                reader.Read(out ClearSkillPoint);
                bool ClearDebuff;
                reader.Read(out ClearDebuff);

                // Enum.Parse throws on a name not defined in EQuickSlotPlace. OnAfterLoad replaces
                // undefined names with None, so rows that passed it parse here; the cast to int
                // and back leaves the value unchanged.
                flyweight.QuickSlotPlace = (EQuickSlotPlace)(int)Enum.Parse(typeof(EQuickSlotPlace), QuickSlotPlace);
                flyweight.ClearSkillPoint = ClearSkillPoint;
                flyweight.ClearDebuff = ClearDebuff;

                ushort PackageRef;
                reader.Read(out PackageRef);
                ushort PackageItemsRef;
                reader.Read(out PackageItemsRef);

                // Both package references are resolved by index right away.
                flyweight.Package = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchIndex(PackageRef);
                flyweight.PackageItems = NItem.PackageItems.Static.Instance.Container.SearchIndex(PackageItemsRef);


                // Sections are read in the same order Serialize wrote them, each consuming its own
                // Null flag.
                BinaryEquip.Deserialize(flyweight.Equip, reader);
                BinaryPotion.Deserialize(flyweight.Potion, reader);
                BinaryBuffPotion.Deserialize(flyweight.BuffPotion, reader);
                BinaryFeverBuffPotion.Deserialize(flyweight.FeverBuffPotion, reader);
                BinaryAutoHuntPotion.Deserialize(flyweight.AutoHuntPotion, reader);
                BinarySkillPotion.Deserialize(flyweight.SkillPotion, reader);
                BinaryWarp.Deserialize(flyweight.Warp, reader);
                BinaryReturn.Deserialize(flyweight.Return, reader);
                BinaryVehicle.Deserialize(flyweight.Vehicle, reader);

                BinaryPet.Deserialize(flyweight.Pet, reader);
                BinaryPetEquip.Deserialize(flyweight.PetEquip, reader);
                BinaryPetFeed.Deserialize(flyweight.PetFeed, reader);
                BinaryNamePlate.Deserialize(flyweight.NamePlate, reader);
                BinaryChatBalloon.Deserialize(flyweight.ChatBalloon, reader);
                BinaryMegaphone.Deserialize(flyweight.Megaphone, reader);
                BinaryWeatherEffect.Deserialize(flyweight.WeatherEffect, reader);
                BinaryCube.Deserialize(flyweight.Cube, reader);
                BinaryBind.Deserialize(flyweight.Bind, reader);
                BinaryPetPeriodExtension.Deserialize(flyweight.PetPeriodExtension, reader);
                BinaryJewel.Deserialize(flyweight.Jewel, reader);
                BinaryJewelCombine.Deserialize(flyweight.JewelCombine, reader);
                BinaryRandomBox.Deserialize(flyweight.RandomBox, reader);
                BinaryPotentialStamp.Deserialize(flyweight.PotentialStamp, reader);
                BinaryPotentialScroll.Deserialize(flyweight.PotentialScroll, reader);
                BinaryDisassemble.Deserialize(flyweight.Disassemble, reader);
                BinaryKarmaScissors.Deserialize(flyweight.KarmaScissors, reader);
                BinaryRebirthFlame.Deserialize(flyweight.RebirthFlame, reader);
                BinaryTeleport.Deserialize(flyweight.Teleport, reader);
                BinaryMasterPieceItem.Deserialize(flyweight.MasterPieceItem, reader);
                BinaryKarmaScissorsCount.Deserialize(flyweight.KarmaScissorsCount, reader);
                BinaryTicket.Deserialize(flyweight.Ticket, reader);
                BinaryLuckyDay.Deserialize(flyweight.LuckyDay, reader);
                BinaryElixir.Deserialize(flyweight.Elixir, reader);
                BinaryAuction.Deserialize(flyweight.Auction, reader);
                BinaryNicknameChange.Deserialize(flyweight.NicknameChange, reader);
                BinaryBox.Deserialize(flyweight.Box, reader);
                BinaryRandomMoney.Deserialize(flyweight.RandomMoney, reader);
                BinaryBeautyCoupon.Deserialize(flyweight.BeautyCoupon, reader);
                BinaryCoin.Deserialize(flyweight.Coin, reader);
                BinaryGrowthPotion.Deserialize(flyweight.GrowthPotion, reader);
                BinaryDirectUpgrade.Deserialize(flyweight.DirectUpgrade, reader);
                BinaryInocent.Deserialize(flyweight.Inocent, reader);
                BinaryJewelPageExpansion.Deserialize(flyweight.JewelPageExpansion, reader);
                BinaryStepUpgrade.Deserialize(flyweight.StepUpgrade, reader);
                BinaryGoldApple.Deserialize(flyweight.GoldApple, reader);
                BinaryGachaCoupon.Deserialize(flyweight.GachaCoupon, reader);

                {
                    bool BuffFreezer;
                    reader.Read(out BuffFreezer);
                    flyweight.BuffFreezer = BuffFreezer;
                    bool AddCharSlot;
                    reader.Read(out AddCharSlot);
                    flyweight.AddCharSlot = AddCharSlot;
                    bool AddBagSlot;
                    reader.Read(out AddBagSlot);
                    flyweight.AddBagSlot = AddBagSlot;
                    bool AddStorageSlot;
                    reader.Read(out AddStorageSlot);
                    flyweight.AddStorageSlot = AddStorageSlot;
                }

                {
                    bool MasterPieceCostItem;
                    reader.Read(out MasterPieceCostItem);
                    flyweight.MasterPieceCostItem = MasterPieceCostItem;
                }

                {
                    // Reads the count and then one ushort per period item, keeping each as an
                    // index.
                    int PeriodItemSize;
                    reader.Read(out PeriodItemSize);
                    for (int i = 0; i < PeriodItemSize; i++)
                    {
                        ushort Index;
                        reader.Read(out Index);
                        BinaryFlyweight.BinaryPeriodItem element = new BinaryPeriodItem();
                        element.Index = Index;
                        flyweight.PeriodItem.Add(element);
                    }
                }
            }
        }

        public class Serializer : ISerializer
        {
            public Serializer() { }

            public void Serialize(AWriter writer)
            {

            }

            public void Deserialize(AReader reader)
            {

            }

            public void Link()
            {

            }

            public void Validate()
            {

            }
        }

        /// <summary>
        /// Load hooks, passed to the facade's base constructor in Static. OnAfterLoad runs for one
        /// row with its raw values; OnAfterLink and OnAfterValidate walk the whole container
        /// afterwards.
        /// </summary>
        private class Extend : IExtend
        {
            public Extend()
            {
            }

            /// <summary>
            /// Fills the parts of a row that name binding does not reach and reports bad values
            /// through ValueLoadFail. Some failures also apply a fallback, such as Infinite for the
            /// period type or None for the quick slot, so loading continues.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight item = (Flyweight)flyweight;
                // Options are loaded only for present sections, each from the same row under its
                // own prefix; for example, the Pet block reads keys that start with Pet.
                if (!item.Equip.Null)
                {
                    item.Equip.Option.Load("Equip.", row);
                }
                if (!item.Vehicle.Null)
                {
                    item.Vehicle.Option.Load("Vehicle.", row);
                }
                if (!item.Pet.Null)
                {
                    item.Pet.Option.Load("Pet.", row);
                }

                if (!item.PetEquip.Null)
                {
                    item.PetEquip.Option.Load("PetEquip.", row);

                    // Only the four stat names are accepted. Any other text, including an empty
                    // value, reports a load error and leaves UsableOption unchanged.
                    if (item.PetEquip.UsableOptionType.Value == "StatAttack")
                    {
                        item.PetEquip.UsableOption = Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatAttack;
                    }
                    else if (item.PetEquip.UsableOptionType.Value == "StatDefense")
                    {
                        item.PetEquip.UsableOption = Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatDefense;
                    }
                    else if (item.PetEquip.UsableOptionType.Value == "StatHealth")
                    {
                        item.PetEquip.UsableOption = Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatHealth;
                    }
                    else if (item.PetEquip.UsableOptionType.Value == "StatMana")
                    {
                        item.PetEquip.UsableOption = Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatMana;
                    }
                    else
                    {
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("Wrong UsableOptionType" + item.Code.Value + "/" + item.PetEquip.UsableOptionType.Value);
                    }
                }

                if (!item.PetEquip.Null)
                {
                    // Turns each listed code into a shared PetEquipCode flyweight and adds it to
                    // this item's EquipCodeTree.
                    foreach (var flyweight1 in item.PetEquip.Equip)
                    {
                        PetEquipCode.Flyweight code = PetEquipCode.Static.Instance.Container.SearchCode(flyweight1.Code.Value);
                        // An unknown code creates a new PetEquipCode flyweight and registers it
                        // through both Insert overloads, so a later row listing the same code
                        // finds and reuses it.
                        if (code == null)
                        {
                            code = new PetEquipCode.Flyweight();
                            code.Code.Value = flyweight1.Code.Value;
                            PetEquipCode.Static.Instance.Container.Insert(flyweight1.Code.Value, code);
                            PetEquipCode.Static.Instance.Container.Insert(code, false);
                        }

                        // A code listed twice in the same row is reported and skipped, so
                        // EquipCodeTree.Add never meets a duplicate key.
                        if (item.PetEquip.EquipCodeTree.ContainsKey(code))
                        {
                            Swift.Infra.NSheet.Static.Error.ValueLoadFail("PetEquip Duplicate EquipCode" + item.Code.Value + "/" + flyweight1.Code.Value);
                            continue;
                        }

                        item.PetEquip.EquipCodeTree.Add(code, code);
                    }
                }

                // Checks only when the ceiling is positive. For example, ceiling 100 with
                // declining 150 reports an error, while ceiling 0 with any declining price is
                // accepted.
                if (!item.Auction.Null && 0 < item.Auction.CeilingPrice.Value && item.Auction.CeilingPrice.Value < item.Auction.DecliningPrice.Value)
                {
                    Swift.Infra.NSheet.Static.Error.ValueLoadFail("DecliningPrice is Bigger than CeilingPrice ItemCode : " + item.Code.Value);
                }

                // A tradable item bound to bag, suit or trade may not stack. For example,
                // StackCount 5 with Bind.Suit set reports an error, while StackCount 1 passes; the
                // Character and KarmaScissors flags are not checked.
                if (item.Trade.Value)
                {
                    bool CheckBind = false;
                    CheckBind = CheckBind || item.Bind.Bag.Value;
                    CheckBind = CheckBind || item.Bind.Suit.Value;
                    CheckBind = CheckBind || item.Bind.Trade.Value;

                    if (CheckBind && 1 < item.StackCount.Value)
                    {
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("Impossible Bind Option " + item.Code.Value + " / " + item.StackCount.Value);
                    }
                }

                // Compares the text with each enum name produced by string.Format; the match is
                // exact, so infinite in lower case falls through to the error branch.
                if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.Infinite))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.Infinite;
                }
                else if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.Fixed))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.Fixed;
                }
                else if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.EventFixed))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.EventFixed;
                }
                else if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.Inventory))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.Inventory;
                }
                else if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.Suit))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.Suit;
                }
                else if (item.PeriodEnableType.Value == string.Format("{0}", Item.PeriodEnableType.FirstUse))
                {
                    item.ePeriodEnableType = Item.PeriodEnableType.FirstUse;
                }
                else
                {
                    // An unknown period type falls back to Infinite, so the later int write still
                    // stores a defined value.
                    item.ePeriodEnableType = Item.PeriodEnableType.Infinite;
                    Swift.Infra.NSheet.Static.Error.ValueLoadFail("[Error] Not Exist PeriodEnableType => " + item.Code.Value + " / " + item.PeriodEnableType.Value);
                }

                // Only one item may carry BuffFreezer. A second one reports an error but still
                // overwrites the stored index, so the last such row read wins.
                if (item.BuffFreezer.Value == true)
                {
                    if (Item.Static.Instance.BuffFreezerFlyIndex != 0)
                    {
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("[Error] Exist BuffFreezer[Index : " + Item.Static.Instance.BuffFreezerFlyIndex + "] => " + item.Code.Value + " / " + item.BuffFreezer.Value);
                    }
                    Item.Static.Instance.BuffFreezerFlyIndex = item.Index.Value;
                }

                // Enum.IsDefined with a string checks for an exact, case-sensitive member name. An
                // undefined name is reported and replaced with None so that Deserialize's
                // Enum.Parse succeeds.
                bool findQuickSlotPlaceOut = Enum.IsDefined(typeof(EQuickSlotPlace), item.QuickSlotPlace.Value);
                if (findQuickSlotPlaceOut == false)
                {
                    Swift.Infra.NSheet.Static.Error.ValueLoadFail("[Error] Not Defined QuickSlotPlace => " + item.Code.Value + " / " + item.QuickSlotPlace.Value);
                    item.QuickSlotPlace.Value = EQuickSlotPlace.None.ToString();
                }

                // Random Money Value
                if (!item.RandomMoney.Null && item.RandomMoney.Use.Value == true)
                {
                    // Resets the totals so that loading the same row again does not add to earlier
                    // sums.
                    item.RandomMoney.totalPercent = 0;
                    item.RandomMoney.min = -1;
                    item.RandomMoney.max = -1;

                    var enumer = item.RandomMoney.Sets.GetEnumerator();
                    while (enumer.MoveNext())
                    {
                        var set = enumer.Current;

                        // A set with percent 0 but nonzero money is rejected; percent 0 with money
                        // 0 is accepted and adds nothing to totalPercent.
                        if (set.Percent.Value == 0 && set.Money.Value != 0)
                        {
                            Swift.Infra.NSheet.Static.Error.ValueLoadFail("[Error] RandomMoney Set -> Percent Wrong Value => " + set.Percent.Value + " / " + set.Money.Value);
                            continue;
                        }

                        // Negative money is rejected, so a stored -1 can only mean that no set has
                        // been counted yet.
                        if (set.Money.Value < 0)
                        {
                            Swift.Infra.NSheet.Static.Error.ValueLoadFail("[Error] RandomMoney Set -> Money Wrong Value => " + set.Money.Value);
                            continue;
                        }

                        // For example, accepted sets with money 200 and 50 first set min and max
                        // to 200, then lower min to 50, giving min 50 and max 200.
                        if (item.RandomMoney.min == -1)
                        {
                            item.RandomMoney.min = set.Money.Value;
                        }

                        if (item.RandomMoney.max == -1)
                        {
                            item.RandomMoney.max = set.Money.Value;
                        }

                        if (item.RandomMoney.min > set.Money.Value)
                        {
                            item.RandomMoney.min = set.Money.Value;
                        }

                        if (item.RandomMoney.max < set.Money.Value)
                        {
                            item.RandomMoney.max = set.Money.Value;
                        }

                        item.RandomMoney.totalPercent += set.Percent.Value;
                    }
                }
            }

            /// <summary>
            /// Runs once over every loaded item after linking, finishing the parts that need other
            /// tables to be linked.
            /// </summary>
            public void OnAfterLink()
            {
                foreach (AFlyweight part in Static.Instance.Container)
                {
                    Flyweight item = (Flyweight)part;

                    // Adds the item to its pet dummy's PetItemTree; Pet.OnAfterLink ignores
                    // repeats.
                    if (!item.Pet.Null)
                    {
                        item.Pet.OnAfterLink(item);
                    }

                    if (!item.Equip.Null)
                    {
                        item.Equip.JobSet.OnAfterLink();
                    }

                    // Both expiration references link against their own table's expiration
                    // container, the same containers BinaryRandomBox and BinaryBeautyCoupon use on
                    // read.
                    if (!item.RandomBox.Null)
                    {
                        item.RandomBox.Expiration.OnAfterLink(NRandomBox.RandomBox.Static.Instance.ExpirationContainer);
                    }

                    if (!item.BeautyCoupon.Null)
                    {
                        item.BeautyCoupon.Expiration.OnAfterLink(NBeautyShop.BeautyShop.Static.Instance.ExpirationContainer);
                    }
                }
            }

            /// <summary>
            /// Cross-row checks run after validation; problems are reported rather than thrown.
            /// </summary>
            public void OnAfterValidate()
            {
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight item = (Flyweight)flyweight;

                    // Reads PetFeed through the linked feed item, so a present Pet section
                    // requires FeedItemCode to have linked to an item.
                    if (!item.Pet.Null && item.Pet.feedItemCode.Flyweight.PetFeed.Null)
                    {
                        Swift.Infra.NSheet.Static.Error.ValidateFail("Pet FeedItemCode is Wrong " + item.Pet.FeedItemCode.Code);
                    }

                    // A choice box must offer at least one choice; ChoiceCount 0 with UseChoice
                    // true is reported.
                    if (!item.Box.Null && item.Box.UseChioce.Value == true && item.Box.ChoiceCount.Value == 0)
                    {
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("Type of choice box, but choice count is zero / ItemCode : " + item.Code.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Written as an int by BinaryFlyweight, so the positions are the stored values: Infinite 0
        /// through FirstUse 5. OnAfterLoad accepts only the six names before __Max__.
        /// </summary>
        public enum PeriodEnableType
        {
            Infinite,
            Fixed,
            EventFixed,
            Inventory,
            Suit,
            FirstUse,
            __Max__
        }

        /// <summary>
        /// Stored by name, so reordering members leaves existing data readable, while renaming one
        /// makes Enum.Parse fail on the old name.
        /// </summary>
        public enum EQuickSlotPlace
        {
            None,
            Extend,
            Elixir,
            HpPotion,
            MpPotion,
            Vehicle,
            Chair
        }

        /// <summary>
        /// Facade and singleton for the item table. It holds the load hooks, the BuffFreezer index
        /// and a binary container that forwards to the client-side item table.
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Index of the single BuffFreezer item; it stays 0 until OnAfterLoad finds one.
            /// </summary>
            public int BuffFreezerFlyIndex;
            public BinaryFlyweight BuffFreezerBinaryFlyweight
            {
                get
                {
                    // Looks up the binary flyweight for the stored index through the int overload,
                    // which casts it to ushort.
                    return BinaryContainer.SearchIndex(BuffFreezerFlyIndex);
                }
            }

            /// <summary>
            /// Created when the type initializes, so Instance returns the same object to every
            /// caller.
            /// </summary>
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public CodeIndexContainer BinaryContainer { get; private set; }
            /// <summary>
            /// Binary item lookup that delegates to the client-side item table and returns each
            /// result's Logic member; a missing entry yields null.
            /// </summary>
            public class CodeIndexContainer : IItemBinaryContainer
            {
                public CodeIndexContainer() { }

                public BinaryFlyweight SearchIndex(int index)
                {
                    // The explicit cast keeps the low 16 bits in the default unchecked context;
                    // for example, 70000 becomes 4464.
                    return SearchIndex((ushort)index);
                }

                public BinaryFlyweight SearchIndex(ushort index)
                {
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight value = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(index);
                    if (value == null)
                    {
                        return null;
                    }
                    // A null check comes first, so an absent index returns null instead of reading
                    // Logic from null.
                    return value.Logic;
                }

                public BinaryFlyweight SearchCode(string code)
                {
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight value = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(code);
                    if (value == null)
                    {
                        return null;
                    }
                    return value.Logic;
                }
            }

            /// <summary>
            /// Passes a new Extend to the base so the load hooks run for this table, then creates
            /// the forwarding binary container.
            /// </summary>
            public Static() : base(new Extend())
            {
                BinaryContainer = new CodeIndexContainer();

                SetSerializer(new Item.Serializer());
            }
        }
    }
}
