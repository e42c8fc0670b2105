namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// A ticket for entering a dungeon.
    /// </summary>
    class Ticket : Consumable
    {
        public override string Type { get { return "Ticket"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
