namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// An item that warps the user to a world.
    /// </summary>
    class Warp : Consumable
    {
        public override string Type { get { return "Warp"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.Warp.Level; }
    }
}
