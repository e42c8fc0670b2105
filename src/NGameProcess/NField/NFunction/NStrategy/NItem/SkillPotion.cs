/*
 * Consume item strategy that reads its required level from SkillPotion.Level; a level of 5 shows
 * as Lv.5, while 0 or less is disabled.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A potion that gives skill points.
    /// </summary>
    class SkillPotion : Consumable
    {
        public override string Type { get { return "SkillPotion"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.SkillPotion.Level; }
    }
}
