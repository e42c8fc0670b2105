/*
 * Declares the option kinds that records can carry, split into four value types. Each type has an
 * entry struct that pairs a position in its enum with a value. Option.Load walks these enums by
 * reflection to build field names and counts positions. Those positions are what gets stored and
 * serialized, so the member order of each enum is part of the data format. The last member of each
 * enum, __MAX__, comes after every real kind and is the value Option.GetBoolean returns when a
 * name is not found.
 */
using Swift.Infra.Basis;
namespace Logic.NTable.NSubFlyweight
{
    public partial class Option
    {
        /// <summary>
        /// One integer option. Index is the position of the kind in EInteger, and Value is the
        /// non-zero amount that Option.Load read for it.
        /// </summary>
        public struct Integer
        {
            /// <summary>
            /// A plain int rather than the enum type, so it travels through the writer as a bare
            /// position.
            /// </summary>
            public int Index;
            public int Value;
        }
        /// <summary>
        /// One percent option. Index is the position of the kind in EPercent.
        /// </summary>
        public struct Percentage
        {
            public int Index;
            /// <summary>
            /// Option.Serialize writes this value's RawValue, and Option.Deserialize rebuilds the
            /// value by setting RawValue.
            /// </summary>
            public Percent Value;
        }
        /// <summary>
        /// One permill option. Index is the position of the kind in EPermill, and the value is
        /// carried through its RawValue in the same way as Percentage.
        /// </summary>
        public struct Permillage
        {
            public int Index;
            public Permill Value;
        }
        /// <summary>
        /// A flag option with no value field. Option.Load adds an entry only when the cell reads
        /// true, so being in the list means the flag is set.
        /// </summary>
        public struct Boolean
        {
            public int Index;
        }
        /// <summary>
        /// Groups the four kind enums. None of them assigns explicit numbers, so each member's
        /// value equals its position.
        /// </summary>
        public class Type
        {
            #region Integer
            /// <summary>
            /// Integer option kinds. Load builds the column name from the member name, so "Attack"
            /// with prefix "Skill" is read from "SkillOption.Integer.Attack" and stored with Index
            /// 0.
            /// </summary>
            public enum EInteger
            {
                /// <summary>
                /// Because stored entries hold positions, adding a kind in the middle shifts every
                /// later position, and already serialized data would then point at different kinds.
                /// New kinds keep earlier positions intact only when they are placed just before
                /// __MAX__.
                /// </summary>
                Attack
                ,Defense
                ,AccuracyProbability
                ,BlockProbability
                ,DodgeProbability
                ,PenetrateProbability
                ,StatAttack
                ,StatDefense
                ,StatHealth
                ,StatMana
                ,StatCritical
                ,CriticalIncreaseProbability
                ,CriticalDecreaseProbability
                ,MagicAttack
                ,MagicDefense
                ,MaxHealth
                ,MaxMana
                ,RecoveryHealth
                ,RecoveryMana
                ,DropMoney
                ,DropItemProbability
                ,Experience
                ,Stance
                ,DecreaseEquipLevel
                ,PolingMoonDamageMinimum
                ,RisingSunDamageMinimum
                ,MasterOfTheSwordDamageMinimum
                ,ElementDarknessDamageMinimum
                ,ElementDarknessRatePercent
                ,ElementDarknessMaxStackCount
                ,ShadowBatDamageMinimum
                ,ShadowBatRatePercent
                ,ShadowBatMaxSummonCount
                ,ShadowBatMaxBounceCount
                ,TryflingWhimDamageMinimum
                ,TryflingWhimMaxCount
                ,TryflingWhimRatePercent
                ,IgnitionDotDamageMinimum
                ,InfernoRiseDamageMinimum
                ,ReeleasedSpellDamageMinimum
                ,DamageConvertManaPercent
                ,LinkMasteryDamageMinimum
                ,LightninhElementalMaxStackCount
                ,LightninhElementalRatePercent
                ,FinalAttackRatePercent
                ,FinalAttackDamageMinimum
                ,SmashSwingDamageMinimum
                ,SwiftMoveDamageMinimum
                ,InAirDamageMinimum
                ,SlowDamageMinimum
                ,SwingResearchDamageMinimum
                ,NotSmashSwingDamageMinimum
                ,CommandMasteryDamageMinimum
                ,SmashSwingLinkDamageMinimum
                ,AddSwingDamageMinimum
                ,AdvancedQuiverAttackCounterUp
                ,AdvancedQuiverHealthPercent
                ,AdvancedQuiverDotMinimum
                ,AdvancedQuiverDamageMinimum
                ,AssassinsMarkRatePercent
                ,AssassinsMarkDamageMinimum
                ,SelectMaxCount
                ,VenomDotRatePercent
                ,VenomDamageMinimum
                ,AssembleCrewServantCount
                ,AssembleCrewDamageMinimum
                ,BeholderRevengeTargetChangeTime
                ,BeholderRevengeRecoveryHpPercent
                ,DoubleLuckyDicePercent
                ,RisingRushDamageMinimum
                ,AerialBarrageDamageMinimum
                ,StunningStrikesDamageMinimum
                ,LeapTornadoDamageMinimum
                ,FaintDamageMinimum
                ,GustDiveDamageMinimum
                ,WindCircleDamageMinimum
                ,DragonFlashDamageMinimum
                ,WindFlashDamageMinimum
                ,ThunderFlashDamageMinimum
                ,DragonDiveDamageMinimum
                ,ThunderDiveDamageMinimum
                ,MagicDebrisDamageMinimum
                ,MagicDebrisCountAddDamageMinimum
                ,ThunderCircleDamageMinimum
                ,__MAX__
            }
            #endregion
            #region Percent
            /// <summary>
            /// Percent option kinds, read from columns named "{prefix}Option.Percent.{member}".
            /// </summary>
            public enum EPercent
            {
                /// <summary>
                /// Only five real kinds come before __MAX__, so the valid Index range is 0 to 4.
                /// </summary>
                MaxHealthPercent
                , MaxManaPercent
                , RecoveryHealthPercent
                , RecoveryManaPercent
                , DragonFuryCheckMPPercent
                , __MAX__
            }
            #endregion
            #region Permill
            /// <summary>
            /// Permill option kinds, read from columns named "{prefix}Option.Permill.{member}".
            /// Load keeps any non-empty cell and does not check for zero.
            /// </summary>
            public enum EPermill
            {
                /// <summary>
                /// As with the other enums, the stored Index is this member's position, so the
                /// order here must stay stable for existing data to keep its meaning.
                /// </summary>
                AttackPermill
                ,DefensePermill
                ,DamageIncreasePermill
                ,DamageDecreasePermill
                ,CriticalDamageIncreasePermill
                ,CriticalDamageDecreasePermill
                ,MagicAttackPermill
                ,MagicDefensePermill
                ,MagicDamageIncreasePermill
                ,MagicDamageDecreasePermill
                ,BossAttackPermill
                ,BossDefensePermill
                ,UserAttackPermill
                ,UserDefensePermill
                ,SpeedPermill
                ,BossAddSpeedPermill
                ,JumpHeightPermill
                ,ShadowPartnerPermill
                ,RecoveryMaxHealthPermill
                ,RecoveryMaxManaPermill
                ,HealthPotionPermill
                ,HealthPotionMinusPermill
                ,ManaPotionPermill
                ,ManaPotionMinusPermill
                ,NeedManaPermill
                ,PolingMoonDamagePermill
                ,RisingSunDamagePermill
                ,MasterOfTheSwordDamagePermill
                ,ElementDarknessDamagePermill
                ,ShadowBatDamagePermill
                ,TryflingWhimDamagePermill
                ,IgnitionDotDamagePermill
                ,InfernoRiseDamagePermill
                ,ReeleasedSpellDamagePermill
                ,LinkMasteryDamagePermill
                ,HealToDamagePermill
                ,DamageReflectionPermill
                ,DrainByPCsMaxHpPermill
                ,FinalAttackPermill
                ,SmashSwingDamagePermill
                ,SwiftMoveDamagePermill
                ,InAirDamagePermill
                ,SlowDamagePermill
                ,SwingResearchDamagePermill
                ,NotSmashSwingDamagePermill
                ,CommandMasteryDamagePermill
                ,SmashSwingLinkDamagePermill
                ,AddSwingDamagePermill
                ,CrossOverChainDamageIncPermill
                ,CrossOverChainDamageDecPermill
                ,AdvancedQuiverDotPermill
                ,AdvancedQuiverDamagePermill
                ,DrainMPByPCsMaxMpPermill
                ,AssassinsMarkDamagePermill
                ,VenomDamagePermill
                ,AssembleCrewDamagePermill
                ,RisingRushPermill
                ,AerialBarragePermill
                ,StunningStrikesPermill
                ,LeapTornadoPermill
                ,FaintDamagePermill
                ,GustDivePermill
                ,WindCircleDamagePermill
                ,DragonFlashDamagePermill
                ,WindFlashDamagePermill
                ,ThunderFlashDamagePermill
                ,DragonDiveDamagePermill
                ,ThunderDiveDamagePermill
                ,MagicDebrisDamagePermill
                ,DragonFuryMagicAttackPermill
                ,MagicDebrisCountAddDamagePermill
                ,ThunderCircleDamagePermill
                ,__MAX__
            }
            #endregion
            #region Boolean
            /// <summary>
            /// Flag option kinds, read from columns named "{prefix}Option.Boolean.{member}".
            /// Option.GetBoolean converts a member name into this type by position.
            /// </summary>
            public enum EBoolean
            {
                /// <summary>
                /// Example: GetBoolean("NotDefeat") returns the member at position 1, and an
                /// unknown name returns __MAX__.
                /// </summary>
                NotAttack
                , NotDefeat
                , NotDamage
                , NotVisibleSearch
                , NotSpendResource
                , NotSpendStamina
                , PassElite
                , SuperAttack
                , SkipCooltime
                , Faint
                , SpecialFaint
                , AutoRevive
                , MonsterAggro
                , BlockDamage
                , DodgeDamage
                , ShadowPartner
                , Temptation
                , Seal 
                , Darkness
                , AutoQuestNavigation
                , AutoQuestBot
                , Slow
                , SpecialSlow
                , PolingMoon
                , RisingSun
                , MasterOfTheSword
                , DarknessAdapting
                , BatCommunion
                , SiphonVitality1
                , SiphonVitality2
                , SiphonVitality3
                , SiphonVitality4
                , SiphonVitality5
                , TryflingWhim
                , UnquenchableBlaze
                , IgnitionDot
                , ReeleasedSpell
                , LinkAttack
                , LightninhElementalMastery  
                , LightninhElementalStack1
                , LightninhElementalStack2
                , LightninhElementalStack3
                , LightninhElementalStack4
                , LightninhElementalStack5
                , HealToDamage
                , AttackSpeed
                , AdrenalineBoost
                , Freezing
                , SmashSwing
                , SmashSwingLink
                , NotSmashSwingDamageUp
                , FinalBlow
                , SwiftMove
                , AdvancedFinalAttack
                , InAir
                , SwingResearch
                , SwingResearch2
                , BeyondLink1
                , BeyondLink2
                , BeyondLink3
                , CommandMastery
                , AeroSwing
                , AddSwing
                , Finisher
                , CrossOverChain
                , AdvancedQuiver
                , AdvancedQuiverHealth
                , AdvancedQuiverDot
                , AdvancedQuiverDamage
                , AssassinsMark
                , Teleport_Upgrade1
                , Teleport_Upgrade2
                , Teleport_Upgrade3
                , Teleport_Upgrade4
                , Teleport_Upgrade5
                , SelectMaxCount
                , VenomDotRate
                , VenomDamage
                , VenomNotDamageHp1
                , AssembleCrew
                , BeholderRevenge
                , LuckyDice
                , DoubleLuckyDice
                , NormalAttackKey
                , RisingRush
                , AerialBarrage
                , StunningStrikes
                , LeapTornado
                , NotCollideAttack
                , FaintDamage
                , GustDive
                , StaggeringStrikes1
                , StaggeringStrikes2
                , StaggeringStrikes3
                , StaggeringStrikes4
                , StaggeringStrikes5
                , StaggeringStrikes6
                , StaggeringStrikes7
                , StaggeringStrikes8
                , StaggeringStrikes9
                , StaggeringStrikes10
                , WindCircle
                , DragonFlash
                , WindFlash
                , ThunderFlash
                , DragonDive
                , ThunderDive
                , MagicDebris
                , MagicDebrisCountAddDamage
                , CreateMagicDebris
                , ThunderCircle
                , __MAX__
            }
            #endregion
        }
    }
}
