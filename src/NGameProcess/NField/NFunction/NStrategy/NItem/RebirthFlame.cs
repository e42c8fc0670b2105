namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// A flame that remakes an item's options.
    /// </summary>
    class RebirthFlame : Consumable
    {
        public override string Type { get { return "RebirthFlame"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
