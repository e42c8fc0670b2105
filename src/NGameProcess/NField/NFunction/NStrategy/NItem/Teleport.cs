namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// An item that teleports the user.
    /// </summary>
    class Teleport : Consumable
    {
        public override string Type { get { return "Teleport"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
