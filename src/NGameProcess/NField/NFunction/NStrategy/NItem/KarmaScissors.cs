namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// Scissors that make an item tradable again.
    /// </summary>
    class KarmaScissors : Consumable
    {
        public override string Type { get { return "KarmaScissors"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
