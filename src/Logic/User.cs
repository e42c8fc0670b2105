/*
 * Computes a player's battle stats from every source that grants options. The sources are level,
 * hot time, vehicle, equipped items with their potential, label and dynamic options, set bonuses,
 * passive skills, buffs, pets, jewels, skill options, developer flags, blessings and guild
 * passives. The work is lazy: OnChanged only marks the data dirty. The next read of Option or
 * Result, or a Serialize call, runs update, which rebuilds the Option totals from zero and derives
 * the stat, max health and max mana fields. Movement values come from Deserialize, and max values
 * set by DeserializeEnter last only until the next recompute.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Basis;
using Swift.Infra.IO;
using Logic.NTable;
using BinaryCombinationElement = Logic.NTable.NFlyweight.NItem.SetItems.BinaryCombinationElement;
using PetDeck = Logic.NFeature.NProperty.PetDeck;
using JewelDeck = Logic.NFeature.NProperty.JewelDeck;
using NSubFlyweight = Logic.NTable.NSubFlyweight;

namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NBattler
            {
                public class User : IBattler
                {
                    /// <summary>
                    /// Starts true so the first read computes the totals; update clears it before
                    /// building, and only OnChanged sets it again.
                    /// </summary>
                    private bool changed = true;
                    public bool Changed { get { return changed; } }
                    private NFeature.User user;
                    private Option option = new Option();
                    /// <summary>
                    /// Every read runs update first, so callers always see totals built after the
                    /// last OnChanged.
                    /// </summary>
                    public new Option Option { get { update(); return option; } }
                    private BattlerResult result = new BattlerResult();
                    public new BattlerResult Result { get { update(); return result; } }

                    /// <summary>
                    /// Infinite periods never expire, and any nonzero TermDate counts as expired.
                    /// Otherwise an item expires once server local time reaches EndTime, so a
                    /// current time equal to EndTime already counts as expired.
                    /// </summary>
                    private bool IsExpirePeriod(Item item)
                    {
                        NItem.Period targetItemPeriod = item.Period;

                        if (targetItemPeriod.IsInfinite)
                            return false;

                        if (targetItemPeriod.TermDate != 0)
                            return true;

                        DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        if (now < targetItemPeriod.EndTime)
                            return false;

                        return true;
                    }

                    /// <summary>
                    /// True when the player's level, raised by a buff bonus, is still below the
                    /// item's equip level. The bonus is the last nonzero value found under integer
                    /// option index 23 in any buff's current stack. For example, level 50 with a
                    /// bonus of 5 fails an item needing 56, because 55 &lt; 56, but passes one
                    /// needing 55.
                    /// </summary>
                    private bool IsEquipLevelHigh(Item item)
                    {
                        int additionalLevel = 0;
                        foreach (KeyValuePair<uint, NResult.Buff> iter in user.Property.BuffManager.Tree)
                        {
                            NTable.NFlyweight.NBattle.Buff.BinaryFlyweight outValue = null;

                            // Only the entry for the buff's current stack count is used; a stack
                            // count with no entry skips the buff.
                            iter.Value.Flyweight.StackTree.TryGetValue(iter.Value.StackCount, out outValue);

                            if (null == outValue)
                                continue;

                            foreach (NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process optionIter in outValue.ProcesssElements)
                            {
                                foreach (NTable.NSubFlyweight.Option.Integer integer_element in optionIter.Option.IntegerList)
                                {
                                    if (integer_element.Index != 23)
                                        continue;

                                    if (integer_element.Value == 0)
                                        continue;

                                    additionalLevel = integer_element.Value;
                                    // This leaves only the integer loop for the current process;
                                    // later processes and buffs can still overwrite the bonus.
                                    break;
                                }
                            }
                        }

                        int targetLevel = item.Base.Flyweight.Equip.Level;
                        int userLevel = user.Property.Player.Level.Level.Index.Value;

                        if (userLevel + additionalLevel < targetLevel)
                            return true;

                        return false;
                    }

                    #region ----------------< Method >----------------
                    private void update()
                    {
                        // Returns at once when nothing is dirty, so repeated reads between
                        // OnChanged calls reuse the last totals.
                        if (!changed)
                            return;
                        // The flag is cleared before building, so property reads reached from
                        // inside the build do not start another rebuild.
                        changed = false;

                        // Every total restarts from zero, and each source below is added in full
                        // on every rebuild.
                        option.Init();

                        option.Append(user.Property.Player.Level.Option);
                        option.Append(Static.HotTime.Option);

                        // Vehilce Set Item
                        if (user.Property.Suit.RideType == Suit.VehicleType.ItemSet_Vehicle
                            && user.Property.Suit.SetItemVehicle != null)
                        {
                            // Reached only when the ride type is the item-set vehicle and a set
                            // item vehicle is assigned.
                            NTable.NFlyweight.NItem.Item.BinaryFlyweight itembase
                                = user.Property.Suit.SetItemVehicle;

                            NSubFlyweight.Option vehicle_option
                                        = itembase.Vehicle.Option;

                            option.Append(vehicle_option);
                        }

                        // Slot Item
                        foreach (KeyValuePair<ulong, NFeature.NProperty.Suit.Slot> pairIter in user.Property.Suit.SlotTree)
                        {
                            // An expired, sealed or too-high-level item is skipped entirely,
                            // including its vehicle, default, potential, label and dynamic
                            // options.
                            bool isExpireItem = IsExpirePeriod(pairIter.Value.Item);
                            if (isExpireItem)
                                continue;

                            if (pairIter.Value.Item.Equip.IsSealed)
                                continue;

                            // 사용하는 레벨제한 아이템 무시
                            if (IsEquipLevelHigh(pairIter.Value.Item))
                                continue;

                            // An equipped item's vehicle stats count only when the last action
                            // stock carries a Ride extra and the ride type is a general vehicle or
                            // a chair.
                            NFeature.NProperty.NAction.NExtra.Ride ride_extra = user.Property.Action.LastStock.Extra
                                as NFeature.NProperty.NAction.NExtra.Ride;
                            if (ride_extra != null)
                            {
                                if (user.Property.Suit.RideType == Suit.VehicleType.General_Vehicle ||
                                    user.Property.Suit.RideType == Suit.VehicleType.Chair)
                                {
                                    // 탈것 장비 능력치 추가
                                    if (!pairIter.Value.Item.Base.Flyweight.Vehicle.Null)
                                    {
                                        NSubFlyweight.Option vehicle_option
                                            = pairIter.Value.Item.Base.Flyweight.Vehicle.Option;

                                        option.Append(vehicle_option);
                                    }
                                }
                            }

                            if (pairIter.Value.Item.Equip.DefaultFlyweight != null)
                            {
                                NSubFlyweight.Option _option
                                    = pairIter.Value.Item.Equip.DefaultFlyweight.Option;

                                option.Append(_option);
                            }

                            // Potential options apply only when GetValued returns true for the
                            // equip.
                            if (pairIter.Value.Item.Equip.GetValued())
                            {
                                #region > Option
                                foreach (KeyValuePair<short, int> iter in pairIter.Value.Item.Equip.PotentialOptionTree)
                                {
                                    short optionIndex = iter.Key;
                                    int optionValue = iter.Value;

                                    // The table entry's SortType picks the slot kind, and its Code
                                    // string names the enum member. Enum.Parse throws
                                    // ArgumentException when the string matches no member name.
                                    // Any sort type other than Integer, Percent or Permill adds
                                    // nothing.
                                    NTable.NFlyweight.NItem.Option.Flyweight temp = NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);

                                    #region > IntegerOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Integer)
                                    {
                                        NSubFlyweight.Option.Type.EInteger type = (NSubFlyweight.Option.Type.EInteger)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EInteger), temp.Code.Value);

                                        option.AppendInteger(type, optionValue);
                                        continue;
                                    }
                                    #endregion

                                    #region > PercentOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Percent)
                                    {
                                        NSubFlyweight.Option.Type.EPercent type = (NSubFlyweight.Option.Type.EPercent)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EPercent), temp.Code.Value);

                                        // The value is passed as raw units, as
                                        // Option.AppendPercent adds it.
                                        option.AppendPercent(type, optionValue);
                                        continue;
                                    }
                                    #endregion

                                    #region > PermillOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Permill)
                                    {
                                        NSubFlyweight.Option.Type.EPermill type = (NSubFlyweight.Option.Type.EPermill)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EPermill), temp.Code.Value);

                                        option.AppendPermill(type, optionValue);
                                        continue;
                                    }
                                    #endregion
                                }
                                #endregion
                            }

                            #region > LabelOption
                            // Label options count only while the label period's end time is later
                            // than server local time; an end time equal to now already excludes
                            // them.
                            NItem.Period timeInterval = pairIter.Value.Item.Equip.GetLabelPeriod();

                            // 옵션이 유효한가?.
                            if (timeInterval.EndTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
                            {
                                foreach (KeyValuePair<short, int> iter in pairIter.Value.Item.Equip.LabelOptionTree)
                                {
                                    short optionIndex = iter.Key;
                                    int optionValue = iter.Value;

                                    NTable.NFlyweight.NItem.Option.Flyweight temp = NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);

                                    #region > IntegerOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Integer)
                                    {
                                        NSubFlyweight.Option.Type.EInteger type = (NSubFlyweight.Option.Type.EInteger)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EInteger), temp.Code.Value);

                                        option.AppendInteger(type, optionValue);
                                        continue;
                                    }
                                    #endregion

                                    #region > PercentOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Percent)
                                    {
                                        NSubFlyweight.Option.Type.EPercent type = (NSubFlyweight.Option.Type.EPercent)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EPercent), temp.Code.Value);

                                        option.AppendPercent(type, optionValue);
                                        continue;
                                    }
                                    #endregion

                                    #region > PermillOption
                                    if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Permill)
                                    {
                                        NSubFlyweight.Option.Type.EPermill type = (NSubFlyweight.Option.Type.EPermill)
                                            Enum.Parse(typeof(NSubFlyweight.Option.Type.EPermill), temp.Code.Value);

                                        option.AppendPermill(type, optionValue);
                                        continue;
                                    }
                                    #endregion
                                }
                            }
                            #endregion

                            #region > DynamicOption
                            // Dynamic options are added for every kept item, with no valued or
                            // period check.
                            foreach (KeyValuePair<short, int> iter in pairIter.Value.Item.Equip.DynamicOptionTree)
                            {
                                short optionIndex = iter.Key;
                                int optionValue = iter.Value;

                                NTable.NFlyweight.NItem.Option.Flyweight temp = NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);

                                #region > IntegerOption
                                if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Integer)
                                {
                                    NSubFlyweight.Option.Type.EInteger type = (NSubFlyweight.Option.Type.EInteger)
                                        Enum.Parse(typeof(NSubFlyweight.Option.Type.EInteger), temp.Code.Value);

                                    option.AppendInteger(type, optionValue);
                                    continue;
                                }
                                #endregion

                                #region > PercentOption
                                if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Percent)
                                {
                                    NSubFlyweight.Option.Type.EPercent type = (NSubFlyweight.Option.Type.EPercent)
                                        Enum.Parse(typeof(NSubFlyweight.Option.Type.EPercent), temp.Code.Value);

                                    option.AppendPercent(type, optionValue);
                                    continue;
                                }
                                #endregion

                                #region > PermillOption
                                if (temp.SortType == NTable.NFlyweight.NItem.Option.Type.Permill)
                                {
                                    NSubFlyweight.Option.Type.EPermill type = (NSubFlyweight.Option.Type.EPermill)
                                        Enum.Parse(typeof(NSubFlyweight.Option.Type.EPermill), temp.Code.Value);

                                    option.AppendPermill(type, optionValue);
                                    continue;
                                }
                                #endregion
                            }
                            #endregion
                        }

                        // SetItem
                        foreach (KeyValuePair<NTable.NFlyweight.NItem.SetItems.BinaryFlyweight, NFeature.NProperty.Suit.SetItemBundle> pairIter in user.Property.Suit.SetItemsTree)
                        {
                            NTable.NFlyweight.NItem.SetItems.BinaryFlyweight lhsIterator = pairIter.Key;
                            // The chosen tier is the last Combination element whose Condition the
                            // valid count reaches, scanning in list order and stopping at the
                            // first tier not reached. With conditions 2, 4 and 6 and five valid
                            // pieces, the 4-piece tier is used, and only its option is added, not
                            // those of the lower tiers.
                            int itemValidCount = pairIter.Value.GetValidCount();

                            BinaryCombinationElement reservoir = null;
                            foreach (BinaryCombinationElement element in lhsIterator.Combination)
                            {
                                if (itemValidCount < element.Condition)
                                    break;
                                reservoir = element;
                            }

                            // When no tier is reached, or the reached tier has no set option, this
                            // set adds nothing.
                            if (null == reservoir ||
                                null == reservoir.SetOption)
                                continue;

                            option.Append(reservoir.SetOption.Option);
                        }

                        // 패시브 옵션.
                        foreach (KeyValuePair<UInt32, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> iter in user.SkillDeck.SkillTree)
                        {
                            // Only passive skills in the deck contribute options.
                            if (iter.Value.IsPassive)
                            {
                                NSubFlyweight.Option skillOption = iter.Value.Passive.Option;
                                option.Append(skillOption);
                            }
                        }

                        // 버프스택.
                        foreach (KeyValuePair<uint, NResult.Buff> iter in user.Property.BuffManager.Tree)
                        {
                            NTable.NFlyweight.NBattle.Buff.BinaryFlyweight outValue = null;
                            // This is the same current-stack lookup as in IsEquipLevelHigh; every
                            // process option of that stack is added.
                            iter.Value.Flyweight.StackTree.TryGetValue(iter.Value.StackCount, out outValue);

                            if (null == outValue)
                                continue;

                            foreach (NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process proc in outValue.ProcesssElements)
                            {
                                NSubFlyweight.Option skillOption = proc.Option;
                                option.Append(skillOption);
                            }

                            // A switch-toggle buff adds its first option while the manager's
                            // toggle is off and its second option while it is on.
                            if (outValue.SwitchToggle.Active)
                            {
                                if (user.Property.BuffManager.SwitchToggle == false)
                                    option.Append(outValue.SwitchToggle.FirstOption);
                                else
                                    option.Append(outValue.SwitchToggle.SecondOption);
                            }
                        }

                        #region > Pet
                        // Each pet slot adds the pet's base and level options, plus its equipped
                        // item's option and equip-level option when present.
                        foreach (PetDeck.Slot iter in user.PetDeck.SlotTree.Values)
                        {
                            option.Append(iter.item.Base.Flyweight.Pet.Option);
                            option.Append(iter.item.Pet.PetLevel.Option);

                            if (iter.item.Pet.EquipItemFlyweight != null)
                                option.Append(iter.item.Pet.EquipItemFlyweight.PetEquip.Option);

                            NSubFlyweight.Option petEquipLevelOption = iter.item.Pet.GetEquipItemLevelOption();
                            if (petEquipLevelOption != null)
                                option.Append(petEquipLevelOption);
                        }

                        // Pet set entries without a flyweight add nothing.
                        foreach (var iter in user.PetDeck.SetTree)
                        {
                            if (iter.Value.flyweight == null)
                                continue;

                            option.Append(iter.Value.flyweight.Option);
                        }
                        #endregion

                        #region > Jewel
                        // Only the active jewel page counts, and its empty slots are skipped.
                        if (user.JewelDeck.ActivePage != null)
                        {
                            foreach (KeyValuePair<ushort, JewelDeck.Slot> iter in user.JewelDeck.ActivePage.slotTree)
                            {
                                if (iter.Value.item == null)
                                    continue;

                                NSubFlyweight.Option jewelOption = iter.Value.item.Base.Flyweight.Jewel.OptionCode.Option;

                                option.Append(jewelOption);
                            }
                        }
                        #endregion

                        #region > SkillOption
                        foreach (NSubFlyweight.Option skillOption in user.Skill.OptionList)
                            option.Append(skillOption);
                        #endregion

                        // 개발자 옵션
                        if (user.Property.Actor.DevOptionStock.PassElite)
                            option.AppendBoolean(
                                Logic.NTable.NSubFlyweight.Option.Type.EBoolean.PassElite);

                        // Each developer flag that is on, including PassElite above, sets its
                        // boolean option; only the Init at the start of update clears these.
                        if (user.Property.Actor.DevOptionStock.SkipCooltime)
                            option.AppendBoolean(
                                Logic.NTable.NSubFlyweight.Option.Type.EBoolean.SkipCooltime);

                        if (user.Property.Actor.DevOptionStock.AutoQuestNavigation)
                            option.AppendBoolean(
                                Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestNavigation);

                        if (user.Property.Actor.DevOptionStock.AutoQuestBot)
                            option.AppendBoolean(
                                Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestBot);

                        #region > Blessing
                        {
                            // 현재 사용중인 행운의 옵션.
                            Blessing blessing = Static.Entity.Account.Blessing;
                            // Blessing data comes from the global account entity, not from the
                            // wrapped user.
                            foreach (NTable.NFlyweight.NStatic.Blessing.Flyweight outOfBindItem in blessing.List)
                                option.Append(outOfBindItem.Option);

                            // 남은 행운의 보너스 옵션.
                            foreach (NTable.NFlyweight.NStatic.Blessing.Flyweight optionCode in blessing.BonusList)
                                option.Append(optionCode.Option);
                        }
						#endregion

						#region > Guild
						// Guild buffs are read from the global Static.Entity.User rather than from
						// the user field, and only passives whose Enable value is true are added.
						if (Static.Entity.User.Property.Guilder.Guild != null)
						{
							foreach (var iter in Static.Entity.User.Property.Guilder.Guild.BuffTree)
							{
								NFeature.Guild.GuildBuff guildBuff = iter.Value;
								if (!guildBuff.guildBuff.guildPassive.Enable.Value)
									continue;
								NSubFlyweight.Option passiveOptionCode = guildBuff.guildBuff.guildPassive.Option;
								option.Append(passiveOptionCode);
							}
						}
                        #endregion

                        // Besides storing the count, update pushes it to the field suit UI's star
                        // force text when that object chain exists, so each recompute also
                        // refreshes that display.
                        result.StarforceCount = user.Property.Suit.GetStarForceCount();

                        NGameObject.NObject.Field objectGO = NGameObject.NObject.Static.Instance.Field;
                        if (objectGO != null &&
                            objectGO.Suit != null &&
                            objectGO.Suit.Control != null)
                        {
                            objectGO.Suit.Control.suit.Starforce.SetText(result.StarforceCount);
                        }

                        // Each stat is its option total times the job's rate for that stat; for
                        // example, a StatAttack total of 100 with a rate of 2 gives 200.
                        result.StatAttack = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatAttack);
                        result.StatAttack *= user.Property.Player.Job.StatAttackRate.Value;
                        result.StatDefense = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatDefense);
                        result.StatDefense *= user.Property.Player.Job.StatDefenseRate.Value;
                        result.StatHealth = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatHealth);
                        result.StatHealth *= user.Property.Player.Job.StatHealthRate.Value;
                        result.StatMana = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatMana);
                        result.StatMana *= user.Property.Player.Job.StatManaRate.Value;
                        result.StatCritical = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatCritical);
                        result.StatCritical *= user.Property.Player.Job.StatCriticalRate.Value;

                        // Max health is the MaxHealth option plus the rate-scaled StatHealth,
                        // computed in long. It is then multiplied by the percent's raw value over
                        // 10000, but only when that raw value is positive. For example, 1000 plus
                        // 200 is 1200, and a raw value of 11000 gives 1200 * 11000 / 10000 = 1320,
                        // while a raw value of 0 leaves 1200.
                        result.MaxHealth64 = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.MaxHealth);
                        result.MaxHealth64 += result.StatHealth;
                        Percent maxHealthRate = option.GetPercent(Logic.NTable.NSubFlyweight.Option.Type.EPercent.MaxHealthPercent);
                        if (0 < maxHealthRate.RawValue)
                            result.MaxHealth64 = result.MaxHealth64 * maxHealthRate.RawValue / 10000L;

                        result.MaxMana = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.MaxMana);
                        result.MaxMana += result.StatMana;
                        // Max mana always goes through the rate, which starts at Percent(100) and
                        // adds the MaxManaPercent total before Percent's multiplication. Max
                        // health, by contrast, is scaled only for a positive rate.
                        Percent maxManaRate = new Percent(100);
                        maxManaRate += option.GetPercent(Logic.NTable.NSubFlyweight.Option.Type.EPercent.MaxManaPercent);
                        result.MaxMana = result.MaxMana * maxManaRate;
                    }
                    #endregion

                    #region ----------------< Callback >----------------
                    /// <summary>
                    /// Only marks the totals dirty; the rebuild happens on the next read of Option
                    /// or Result, or on Serialize.
                    /// </summary>
                    public void OnChanged()
                    {
                        changed = true;
                    }
                    #endregion

                    public User(NFeature.User user)
                        : base()
                    {
                        changed = true;
                        // Only a reference is kept, so each update reads the user's live property,
                        // deck and skill data.
                        this.user = user;
                    }

                    #region ----------------< Serialization >----------------
                    /// <summary>
                    /// Always read from the player's level data. Setting it calls
                    /// Trace.Fail("WrongVisit") and stores nothing.
                    /// </summary>
                    public int Level
                    {
                        get { return user.Property.Player.Level.Level.Index.Value; }
                        set { Trace.Fail("WrongVisit"); }
                    }
                    public bool IsEnable
                    {
                        get
                        {
                            // The user is not enabled while navigating the world or while an
                            // immortal action is present.
                            if (user.Property.Control.NavigateWorld)
                                return false;

                            if (user.Property.Control.GetImmortal() != null)
                                return false;
                            
                            return true;
                        }
                    }
                    /// <summary>
                    /// Reads four movement ints in a fixed order. Writing through Result runs
                    /// update first, and update never touches these four fields, so they survive
                    /// later recomputes.
                    /// </summary>
                    public void Deserialize(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        bool is_need_drain;
                        is_need_drain = reader.Read(out int speed);
                        is_need_drain = reader.Read(out int jumpHeight);
                        is_need_drain = reader.Read(out int riseSpeed);
                        is_need_drain = reader.Read(out int fallSpeed);
                        // Only the result of the fall speed read reaches this assert.
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);

                        Result.Speed = speed;
                        Result.JumpHeight = jumpHeight;
                        Result.RiseSpeed = riseSpeed;
                        Result.FallSpeed = fallSpeed;
                    }
                    /// <summary>
                    /// Reads level, max health and max mana in this order. The max values written
                    /// through Result stay only until the next OnChanged, after which update
                    /// recomputes them from the options.
                    /// </summary>
                    public void DeserializeEnter(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        bool is_need_drain;
                        is_need_drain = reader.Read(out int level);
                        is_need_drain = reader.Read(out long maxHealth64);
                        is_need_drain = reader.Read(out int maxMana);
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);

                        this.Level = level;
                        Result.MaxHealth64 = maxHealth64;
                        Result.MaxMana = maxMana;
                    }
                    public void Serialize(XmlWriter xmlWriter)
                    {
                        // Forces a recompute when the data is dirty, because the writes below read
                        // the result field directly rather than through Result.
                        update();
                        using (XmlFormatter xmlFormatter = new XmlFormatter(xmlWriter, this))
                        {
                            xmlFormatter.Write("Level", Level);
                            xmlFormatter.Write("MaxHealth", result.MaxHealth64);
                            xmlFormatter.Write("MaxMana", result.MaxMana);
                            xmlFormatter.Write("Speed", result.Speed);
                            xmlFormatter.Write("JumpHeight", result.JumpHeight);
                            xmlFormatter.Write("RiseSpeed", result.RiseSpeed);
                            xmlFormatter.Write("FallSpeed", result.FallSpeed);
                            xmlFormatter.Write("StatAttack", result.StatAttack);
                            xmlFormatter.Write("StatDefense", result.StatDefense);
                            xmlFormatter.Write("StatHealth", result.StatHealth);
                            xmlFormatter.Write("StatMana", result.StatMana);
                            xmlFormatter.Write("StatCritical", result.StatCritical);
                        }
                    }
                    #endregion
                }
            } // namespace NBattler
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
