namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// A box the user opens for items.
    /// </summary>
    class Box : Consumable
    {
        public override string Type { get { return "Box"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.Box.Level; }
    }
}
