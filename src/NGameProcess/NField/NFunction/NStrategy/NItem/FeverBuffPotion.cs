namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A potion that fills the fever gauge.
    /// </summary>
    class FeverBuffPotion : Consumable
    {
        public override string Type { get { return "FeverBuffPotion"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.FeverBuffPotion.Level; }
    }
}
