/*
 * Forces every listed data-table singleton into existence in one fixed order, then runs
 * Facade.Construct. The constructor reads the Static.Instance member of each table holder and
 * keeps each returned object in a private list. Under C# rules, reading that member makes the
 * holder's static initialization run no later than the read. The reads run top to bottom, so a
 * table whose setup uses another table only finds it ready if the other one is read earlier.
 * Facade.Construct is the last step; an exception from any read stops the sequence before it is
 * reached.
 */
using Logic.NPerform.NLogic.NChecker.NRule;
using Logic.NRegion;
using Logic.NTable.NBanner;
using Logic.NTable.NFlyweight.NAgent;
using Logic.NTable.NFlyweight.NBag;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NBattle.NResult;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NTable.NFlyweight.NBeautyShop;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NCustomize;
using Logic.NTable.NFlyweight.NCustomize.NRace;
using Logic.NTable.NFlyweight.NDrop;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NDuty;
using Logic.NTable.NFlyweight.NEvent;
using Logic.NTable.NFlyweight.NGuild;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NMasterPiece;
using Logic.NTable.NFlyweight.NMiniDungeon;
using Logic.NTable.NFlyweight.NPotential;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NRandomBox;
using Logic.NTable.NFlyweight.NReward;
using Logic.NTable.NFlyweight.NShop;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NStorage;
using Logic.NTable.NFlyweight.NWorld;
using Logic.NTable.NFlyweight.NUpgrade;
using System.Collections.Generic;
namespace Logic
{
    /// <summary>
    /// Has no behaviour beyond its constructor, so creating an instance is what triggers the table
    /// setup. Creating a second instance reads every Static.Instance again and calls
    /// Facade.Construct a second time.
    /// </summary>
    class Construct
    {
        /// <summary>
        /// Gets one entry per Static.Instance read, in call order. It is a List&lt;object&gt;
        /// because the holders share no common type here, and a repeated read would simply be
        /// stored twice.
        /// </summary>
        List<object> list = new List<object>();

        /// <summary>
        /// Every read uses a fully qualified name because several short names repeat across
        /// namespaces that are all imported above. Examples are Level under NCharacter and NGuild,
        /// Task under NDuty and NQuest, Buff under NBattle and NGuild, and PlayTime under
        /// NMiniDungeon and NEvent. With the using directives alone these names, and Static itself,
        /// would be ambiguous.
        /// </summary>
        public Construct()
        {
            // The banner table comes first and sits outside NFlyweight. Entity.OnInitBanner later
            // clears and refills this same container from a packet, so whatever the holder
            // contains after its setup is replaced on the first banner packet.
            list.Add(Logic.NTable.NBanner.Static.Instance);

            // Agent, bag and battle tables. The battle group is split: its NResult and NSkill
            // tables follow the BeautyShop entry instead of coming directly after Combo.
            list.Add(Logic.NTable.NFlyweight.NAgent.NameTag.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NAgent.ChatBalloon.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBag.Bag.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Activator.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Buff.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.FeverBuff.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Rule.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.SkillSet.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Tag.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Target.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Tribe.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.Combo.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Static.Instance);
            // Character tables, then NCustomize.NRace.Hero ahead of the other NCustomize tables.
            list.Add(Logic.NTable.NFlyweight.NCharacter.Class.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCharacter.JobLevel.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.NRace.Hero.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Cloth.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NCustomize.Shoes.Static.Instance);

            // Drop tables, read as a pair.
            list.Add(Logic.NTable.NFlyweight.NDrop.RewardItem.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDrop.RewardItemSet.Static.Instance);

            // Dummy, duty, guild, item and master-piece tables. NGuild contributes four entries
            // here and two more, GradeAuthority and AttendanceReward, further down. NItem likewise
            // has PetEquipCode appended after the upgrade group.
            list.Add(Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDummy.ServantSet.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDummy.Arrange.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDuty.Task.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDuty.Festival.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NDuty.Ring.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGuild.Level.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGuild.Guardian.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGuild.Buff.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Auction.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Item.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Package.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PackagePlace.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PackageItems.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Parts.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Period.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.LabelPeriod.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PeriodType.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PetEquipLevel.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PetLevel.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.SetEffect.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.SetItems.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.SetOption.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.Option.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PetSetOption.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.JewelOption.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.JewelGrade.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.JewelColor.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NMasterPiece.MasterPiece.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NMasterPiece.Label.Static.Instance);
            // Mini-dungeon, potential, shop and static tables; NStatic also has TutorialSkip read
            // later, after the upgrade group.
            list.Add(Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NMiniDungeon.MonsterSet.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NPotential.Cube.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NPotential.Potential.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NPotential.PotentialCost.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NShop.CashRevive.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NShop.CashPurchase.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NShop.CristalShopSortOrder.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NShop.ShopList.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NShop.GachaShop.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.Blessing.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.CharacterSlotAbility.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.Disassemble.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.LevelAbility.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.MapleGrade.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.OpenExpedition.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStatic.TrampolineType.Static.Instance);
            // Storage, quest, random-box, reward, world and upgrade tables. They are read in a
            // different order from the using directives above, which only affect name lookup and
            // not initialization order.
            list.Add(Logic.NTable.NFlyweight.NStorage.Storage.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NQuest.Reward.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NQuest.Task.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NRandomBox.RandomBox.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NRandomBox.Gacha.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NReward.Reward.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Elite.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Expedition.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Place.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.TimeSlow.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Trampoline.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Transfer.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.World.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.WorldGroup.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NUpgrade.Upgrade.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NUpgrade.Additional.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NUpgrade.Cost.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NUpgrade.Default.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NUpgrade.InitializeCost.Static.Instance);
            // Two late entries from NStatic and NItem sit after the upgrade group. Moving them
            // only changes when their holders are initialized relative to the others.
            list.Add(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NItem.PetEquipCode.Static.Instance);

            // The namespaces read from here on include several with no using directive at the top:
            // NLevelReward, NThemaDungeon, NEventCountLimit, NGoldApple and NStore. Those are
            // reachable only through their full names.
            list.Add(Logic.NTable.NFlyweight.NLevelReward.LevelReward.Static.Instance);

            // NThemaDungeon mixes top-level tables with nested NDailyDungeon and NNetPyramid
            // tables. Each nested group is read right after the top-level table of the matching
            // name: DailyDungeon then Mode, and NetPyramid then EyeItem and NetPyramidRewardItem.
            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.DailyDungeon.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.NDailyDungeon.Mode.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.Static.Instance);
            //Netpyramid 확장 소스
            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.NetPyramidRewardItem.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.MulungDojo.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NThemaDungeon.QuizDungeon.Static.Instance);

            // Event count limit, then the two gold-apple tables.
            list.Add(Logic.NTable.NFlyweight.NEventCountLimit.EventCountLimit.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NGoldApple.Group.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGoldApple.Item.Static.Instance);

            list.Add(Logic.NTable.NFlyweight.NGuild.GradeAuthority.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NGuild.AttendanceReward.Static.Instance);

            // NStore tables, separate from the NShop tables read earlier.
            list.Add(Logic.NTable.NFlyweight.NStore.Catalog.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStore.MapMove.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStore.ProductList.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NStore.Store.Static.Instance);

            // NEvent tables; PlayTime here is a different type from NMiniDungeon.PlayTime above.
            list.Add(Logic.NTable.NFlyweight.NEvent.BurningCharacter.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NEvent.WelcomeReward.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NEvent.MaeSaeng.Static.Instance);
            list.Add(Logic.NTable.NFlyweight.NEvent.PlayTime.Static.Instance);

            // The region holder is the last singleton read, and like the banner it sits outside
            // NTable.NFlyweight.
            list.Add(Logic.NRegion.Static.Instance);

            // Runs only after every read above has returned. Anything it does with these tables
            // therefore finds each holder's static initialization already complete.
            Facade.Construct();
        }
    }
}
