namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// A megaphone for shouting to the world.
    /// </summary>
    class Megaphone : Consumable
    {
        public override string Type { get { return "Megaphone"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
