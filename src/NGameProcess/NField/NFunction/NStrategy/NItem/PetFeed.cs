namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// Food that gives a pet experience.
    /// </summary>
    class PetFeed : Consumable
    {
        public override string Type { get { return "PetFeed"; } }

        protected override EKind Kind { get { return EKind.EtcItem; } }
    }
}
