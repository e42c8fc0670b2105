/*
 * Consume item strategy whose required level comes from the flyweight's BuffPotion.Level; the
 * consumable panel hides that level when it is 0 or less.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A potion that gives a buff.
    /// </summary>
    class BuffPotion : Consumable
    {
        public override string Type { get { return "BuffPotion"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.BuffPotion.Level; }
    }
}
