/*
 * Computes a job's starting battle stats from table data. GetStartOption builds one Option from
 * the start level's options, each suit item's equip options plus its level-0 default upgrade, and
 * the options of passive skills in the skill deck. GetStartHealth and GetStartMana each rebuild
 * that option, read one integer stat and scale it by the job's rate.
 */
using TableCharacter = Logic.NTable.NFlyweight.NCharacter;
using TableItem = Logic.NTable.NFlyweight.NItem;
using TableSubLogic = Logic.NTable.NSubFlyweight;
using TableUpgrade = Logic.NTable.NFlyweight.NUpgrade;

namespace NGameProcess.NStatic.NFunction
{
    public static class Battler
    {
        public static Logic.NFeature.NProperty.NBattler.Option GetStartOption(TableCharacter.Job.Flyweight jobFly)
        {//Start Level
        int level = jobFly.StartLevel.Value;
        //Level Tree
        TableCharacter.JobLevel.BinaryFlyweight levelFly = jobFly.LevelTree[level];
        //Start Option
        Logic.NFeature.NProperty.NBattler.Option option = new Logic.NFeature.NProperty.NBattler.Option();
        // Init prepares the empty option before any Append adds values to it.
        option.Init();
            //Level
            option.Append(levelFly.Option);
            //Suit
        foreach (TableCharacter.Job.Flyweight.ItemElement itemElement in jobFly.Suit)
        {
            TableItem.Item.BinaryEquip equip = itemElement.Item.Equip;
            option.Append(equip.Option);

            //Default Upgrade
            if (equip.Upgrade.Null == false)
            {
                TableUpgrade.Default.BinaryFlyweight upgradeDefaultLevel;
                // When no level-0 default upgrade exists, only that upgrade is skipped; the
                // equip's own options were already appended above.
                if (equip.Upgrade.UpgradeRef.DefaultTree.TryGetValue(0, out upgradeDefaultLevel) == false)
                {continue;}

                option.Append(upgradeDefaultLevel.Option);
            }
        }
            //Skill Deck
        foreach (TableCharacter.Job.Flyweight.SkillElement skillElement in jobFly.SkillDeck)
        {
            // Only passive skills contribute; active skills in the deck add no starting options.
            if (skillElement.Flyweight.IsPassive == false)
            {continue;}

                option.Append(skillElement.Flyweight.Passive.Option);
        }
        return option;
        }

        public static int GetStartHealth(TableCharacter.Job.Flyweight jobFly)
        {
        Logic.NFeature.NProperty.NBattler.Option option = GetStartOption(jobFly);
        int healthInitial = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatHealth);
        // Example: a StatHealth of 10 with a StatHealthRate of 5 gives a starting health of 50.
        healthInitial *= jobFly.StatHealthRate.Value;
        return healthInitial;
        }
        public static int GetStartMana(TableCharacter.Job.Flyweight jobFly)
        {
        Logic.NFeature.NProperty.NBattler.Option option = GetStartOption(jobFly);
        int manaInitial = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.StatMana);
        // Mana is computed the same way, rebuilding the full option just to read StatMana and
        // multiply it by StatManaRate.
        manaInitial *= jobFly.StatManaRate.Value;
        return manaInitial;
        }
    }
}
