namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    using Logic.NTable.NFlyweight.NItem;

    /// <summary>
    /// An elixir that restores a share of health and mana.
    /// </summary>
    class Elixir : Consumable
    {
        public override string Type { get { return "Elixir"; } }

        protected override EKind Kind { get { return EKind.ConsumeItem; } }

        protected override int Level(Item.BinaryFlyweight flyweight) { return flyweight.Elixir.Level; }
    }
}
