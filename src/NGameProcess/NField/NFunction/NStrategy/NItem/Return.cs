namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// An item that returns the user to town.
    /// </summary>
    class Return : Consumable
    {
        public override string Type { get { return "Return"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.Return.Level; }
    }
}
