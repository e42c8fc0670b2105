namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A potion that restores health or mana.
    /// </summary>
    class Potion : Consumable
    {
        public override string Type { get { return "Potion"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.Potion.Level; }
    }
}
