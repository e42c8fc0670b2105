namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A potion that charges auto hunt time.
    /// </summary>
    class AutoHuntPotion : Consumable
    {
        public override string Type { get { return "AutoHuntPotion"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.AutoHuntPotion.Level; }
    }
}
