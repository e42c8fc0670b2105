namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// An item that gives a vehicle.
    /// </summary>
    class Vehicle : Consumable
    {
        public override string Type { get { return "Vehicle"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
